/*
 * Tests of project, screen and message management through the subsystem singletons on a fresh
 * root. The constructor copies the stylesheet, unloads any open project and loads the project
 * configuration; Dispose unloads again. The tests create, list, edit and delete projects, save and
 * reload screens, and save and reload messages. Each check that reads the configuration from disk
 * first calls LoadProjectConfiguration or reopens the project, so the assertions prove the data
 * was persisted.
 */
using System;
using System.IO;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class SubSystemTests : TemporaryRootTests
    {
        /// <summary>
        /// This is the same process-wide singleton the other test classes use; the unload calls
        /// keep their projects apart.
        /// </summary>
        readonly ProjectManager _projects = ProjectManager.Instance;

        public SubSystemTests()
            : base("subsystem")
        {
            CopyShippedStylesheet();
            _projects.UnloadProject();
            _projects.LoadProjectConfiguration();
        }

        public override void Dispose()
        {
            _projects.UnloadProject();
            base.Dispose();
        }

        /// <summary>
        /// This only fills in a new project's info; nothing is created until CreateNewProject or
        /// CreateNewExportedProject is called.
        /// </summary>
        Project NewProject(string name)
        {
            Project project = _projects.GetNewProjectInfo();
            project.ProjectName = name;
            return project;
        }

        [Fact]
        public void ProjectIsCreatedListedEditedAndDeletedAndTheConfigurationReloads()
        {
            Project line = NewProject("Line");
            _projects.CreateNewProject(line);
            Project other = NewProject("Other");
            _projects.CreateNewExportedProject(other);

            // The current project stays Line, so creating Other as an exported project does not
            // switch to it.
            Assert.Equal(line.ProjectId, _projects.CurrentProjectId);
            Assert.True(Directory.Exists(WELDATECApplicationSettings.GetProjectScreensFolderPath(line.ProjectId.ToString())));
            Assert.Equal(new[] { "Line", "Other" }, _projects.GetProjects().Select(p => p.ProjectName).OrderBy(n => n));
            // The id passed in is excluded from the name check: "Line" clashes for Other's id but
            // not for Line's own.
            Assert.True(_projects.ProjectNameExist("Line", other.ProjectId));
            Assert.False(_projects.ProjectNameExist("Line", line.ProjectId));

            // The edit is made on a clone, so the change can reach the configuration only through
            // EditProject.
            Project edited = (Project)other.Clone();
            edited.ProjectName = "Renamed";
            edited.ProjectDescription = "second line";
            _projects.EditProject(edited);
            // Reloading from disk shows that the edit was saved, not just changed in memory.
            _projects.LoadProjectConfiguration();
            Assert.Equal("Renamed", _projects.GetProject(other.ProjectId).ProjectName);
            Assert.Equal("second line", _projects.GetProject(other.ProjectId).ProjectDescription);

            // The test expects deleting Line, the current project, to fail and to leave it listed
            // after the reload.
            Assert.False(_projects.DeleteProject("Line", line.ProjectId));
            Assert.True(_projects.DeleteProject("Renamed", other.ProjectId));
            _projects.LoadProjectConfiguration();
            Assert.Null(_projects.GetProject(other.ProjectId));
            Assert.NotNull(_projects.GetProject(line.ProjectId));
        }

        [Fact]
        public void ScreensOfAProjectComeBackAfterReloadAndAreMarkedUncompiled()
        {
            Project project = NewProject("Line");
            _projects.CreateNewProject(project);
            ScreenManager screens = ScreenManager.Instance;
            Screen main = screens.GetNewScreenInfo();
            main.Name = "Main";
            // IsCompiled is set before creation; the flag is expected to survive the reload until
            // MarkAllScreensUncompiled clears it.
            main.IsCompiled = true;
            screens.CreateNewScreen(main, project.ProjectId);
            Screen alarms = screens.GetNewScreenInfo();
            alarms.Name = "Alarms";
            alarms.IsCompiled = true;
            screens.CreateNewScreen(alarms, project.ProjectId);

            // As with projects, the screen's own id is excluded from the name check.
            Assert.True(screens.ScreenNameExist("Main", alarms.ScreenId));
            Assert.False(screens.ScreenNameExist("Main", main.ScreenId));

            _projects.UnloadProject();
            // Unload and reopen make the screens come from the project's files.
            _projects.OpenProject(project.ProjectId);
            Assert.Equal(new[] { "Alarms", "Main" }, screens.GetScreens().Select(s => s.Name).OrderBy(n => n));
            Assert.Equal("Main", screens.GetScreen(main.ScreenId).Name);
            Assert.True(screens.GetScreen(main.ScreenId).IsCompiled);

            screens.MarkAllScreensUncompiled(project.ProjectId);
            Assert.All(screens.GetProjectScreenConfiguration(project.ProjectId).ScreenCollection.Values, s => Assert.False(s.IsCompiled));
        }

        [Fact]
        public void SavedMessagesReloadWithTheDefaultsOnce()
        {
            MessageManager messages = MessageManager.Instance;
            // Project 42 has no saved messages yet, so only the defaults are loaded: the test
            // expects 5.
            messages.LoadMessageCollection(42);
            int defaults = messages.CollectionOfMessages.Messages.Count;
            var kept = new MessageEntity { Title = "Pump", Message = "Overload", Level = MessageLevel.Error, MessageType = "Project" };
            var dropped = new MessageEntity { Title = "Fan", Message = "Stopped", Level = MessageLevel.Warning, MessageType = "Project" };
            messages.AddMessage(kept);
            messages.AddMessage(dropped);
            // The deleted message is not part of what gets saved.
            messages.DeleteMessage(dropped);
            messages.SaveMessageCollection(42);

            // Reloading must add the defaults only once: 5 defaults plus the one kept message
            // gives 6, not 11.
            messages.LoadMessageCollection(42);

            Assert.Equal(5, defaults);
            Assert.Equal(defaults + 1, messages.CollectionOfMessages.Messages.Count);
            MessageEntity reloaded = Assert.Single(messages.CollectionOfMessages.Messages, m => m.MessageType == "Project");
            Assert.Equal("Overload", reloaded.Message);
            Assert.Equal(MessageLevel.Error, reloaded.Level);
        }
    }
}
