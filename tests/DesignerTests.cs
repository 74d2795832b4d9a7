/*
 * Gives each test a fresh project under its own temporary root, then checks two designer rules.
 * The first is which screen supplies another screen's background layer once a master screen is
 * set. The second is how the project width changes when its unit of size changes. The singleton
 * project and variable managers are emptied again in Dispose before the folder is deleted.
 */
using System;
using System.IO;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class DesignerTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, which Dispose deletes with everything in it.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "designer-" + Guid.NewGuid().ToString("N"));
        readonly ProjectManager _projects = ProjectManager.Instance;
        readonly Project _project;

        public DesignerTests()
        {
            // The stylesheet the variable manager loads ships beside the main code.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "NamespaceName", "PLSchemaPath");
            WELDATECApplicationSettings.RootFolder = _root;
            string stylesheet = WELDATECApplicationSettings.GetPLConfigFilePath("NamespaceName", "PLSchemaPath");
            Directory.CreateDirectory(Path.GetDirectoryName(stylesheet));
            // File.Copy throws if the shipped stylesheet is missing from the build output. In that
            // case the test fails in the constructor.
            File.Copy(shipped, stylesheet);
            // ProjectManager is a singleton, so any project left by an earlier test is unloaded
            // before the configuration is read again.
            _projects.UnloadProject();
            _projects.LoadProjectConfiguration();
            _project = _projects.GetNewProjectInfo();
            _project.ProjectName = "Line";
            // The new project becomes the one the screen manager works against. The first test
            // relies on that when it sets MasterScreenId on it.
            _projects.CreateNewProject(_project);
        }

        public void Dispose()
        {
            _projects.UnloadProject();
            // The variable manager is disposed before the folder goes, so the next test starts
            // with it empty.
            WELDATECVariableManager.Instance.Dispose();
            Directory.Delete(_root, true);
        }

        [Fact]
        public void ScreensOnTheMasterBackgroundTakeTheirBackgroundFromTheMasterScreen()
        {
            ScreenManager screens = ScreenManager.Instance;
            Screen master = screens.GetNewScreenInfo();
            Screen shared = screens.GetNewScreenInfo();
            shared.ShouldUseMasterBackground = true;
            Screen own = screens.GetNewScreenInfo();

            // While the project names no master screen, a screen flagged to use the master
            // background still owns its own layer. Once master is named, the flagged screen
            // resolves to master. The unflagged screen keeps its own ID either way.
            Assert.Equal(shared.ScreenId, screens.GetBackgroundLayerOwnerScreenID(shared));
            _project.MasterScreenId = master.ScreenId;
            Assert.Equal(master.ScreenId, screens.GetBackgroundLayerOwnerScreenID(shared));
            Assert.Equal(own.ScreenId, screens.GetBackgroundLayerOwnerScreenID(own));
        }

        [Fact]
        public void TheDesignerGridHasCellsForTheUnitsAProjectIsGivenIn()
        {
            // The grid overlay draws quarter-inch cells for WorkPlacementImage and cells of its own for Monitor;
            // the project shows a size in inches in Mm when that unit is picked and leaves a Monitor size as it is.
            var project = new Project { ProjectWidthInInches = 10 };
            // A new project starts in WorkPlacementImage units. Switching to Monitor leaves 10
            // unchanged. Switching to Mm gives 10 × 25.4 = 254, compared to three decimal places.
            Assert.Equal(ProjectPhysicalSize.WorkPlacementImage, project.ProjectPhysicalSize);
            project.ProjectPhysicalSize = ProjectPhysicalSize.Monitor;
            Assert.Equal(10, project.ProjectWidthInInches);
            project.ProjectPhysicalSize = ProjectPhysicalSize.Mm;
            Assert.Equal(254, project.ProjectWidthInInches, 3);
        }
    }
}
