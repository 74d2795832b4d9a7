/*
 * Creates a project in the designer, compiles its screens, and loads the result in the executor,
 * once through the download service and once through FileTransferService directly.
 * CompileNewProject builds the project from the shipped variable counts, with one named variable,
 * one message and one exported screen, and records the screen's id for later asserts.
 * Executor-side managers then unpack and read the downloaded files. Dispose closes the host,
 * unloads the project and disposes the designer's variables, because all of these are shared
 * singletons.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVRELIO.EXECUTOR.Communication;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Xunit;
using DesignerMessages = EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager.MessageManager;
using DesignerVariables = EVRELIO.WELDATEC.BririRio.WELDATECVariable.WELDATECVariableManager;
using Screen = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen;

namespace EVRELIO.Tests
{
    /// <summary>
    /// A project made and compiled in the designer, served by its download service and loaded by the executor
    /// (the runtime program's part that examples/RunModeExample does).
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class RunModeTests : TemporaryRootTests
    {
        /// <summary>
        /// Set by CompileNewProject, and read by the asserts on the compiled screen's folder and
        /// configuration.
        /// </summary>
        long _screenId;

        public RunModeTests()
            : base("runmode")
        {
            // Every test here logs through the platform logger, so an adapter is installed before
            // any manager runs.
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
        }

        public override void Dispose()
        {
            // Tests that never opened the service still close the host here.
            ProjectDownloadWSHCommunicationHandler.Instance.CloseWebServiceHost();
            ProjectManager.Instance.UnloadProject();
            DesignerVariables.Instance.Dispose();
            base.Dispose();
        }

        [Fact]
        public void AProjectCompiledInTheDesignerLoadsInTheExecutorOnceDownloadedFromTheService()
        {
            string projectId = CompileNewProject();
            string port = OpenDownloadServiceOnFreePort();

            // The zip downloaded for this single project is unpacked into the executor's
            // compiled-screens folder.
            NetworkProjectDownload.UnpackCompiledScreenFiles(CommunicationHelperManager.Instance.DownloadCompiledScreenFiles("127.0.0.1", port, "[\"" + projectId + "\"]"), projectId);
            // The executor's WELDATECVariableManager, not the designer's manager under the
            // DesignerVariables alias, reads the unpacked files.
            WELDATECVariableManager.Instance.Init();
            MessageManager.Instance.LoadMessageCollection();

            // The first variable in the designer's TP_IN collection is reached in the executor as
            // TP_IN index 1.
            Assert.Equal("Pump", WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(nameof(ClassType.TP_IN), 1).UserDefinedName);
            Assert.Equal("Door open", MessageManager.Instance.MessageCollection.Messages.Single(m => m.Index == 3).Message);
            string screens = ExecutorFilePathBuilder.CompiledScreensFolderFullPath;
            // The screens configuration lists the compiled screen by its numeric id.
            Assert.Contains("\"id\":" + _screenId, File.ReadAllText(Path.Combine(screens, "ScreensConfiguration.json")));
            // The screen's own folder, named by its id, holds exactly these three files.
            Assert.Equal(new[] { "DisplaySequence.json", "StyleMapping.json", "VariableMapping.json" },
                Directory.GetFiles(Path.Combine(screens, _screenId.ToString())).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void TheExecutorStartsWithoutBackupFolderDateTimesStartAsFrameBytesAndTheShippedCountsAnswerThePassword()
        {
            string projectId = CompileNewProject();
            // FileTransferService produces the same zip without opening the download service.
            NetworkProjectDownload.UnpackCompiledScreenFiles(new FileTransferService().DownloadCompiledScreenFiles(new List<string> { projectId }), projectId);
            WELDATECVariableManager variables = WELDATECVariableManager.Instance;
            variables.Init();

            // First start: the backup file is created with its folder, by either entry.
            string backup = ExecutorFilePathBuilder.GetWELDATEC_BACKUP_VARIABLESFilePath();
            // Loading with no backup file present creates it, folder included.
            variables.LoadWELDATECBackupVariables();
            Assert.True(File.Exists(backup));
            // With the folder removed, the create call has to make the folder as well.
            Directory.Delete(Path.GetDirectoryName(backup), true);
            variables.CreateWELDATECVariableBackupFile();
            Assert.True(File.Exists(backup));

            // A date-time starts as the 9 bytes that its frame page carries.
            Assert.Equal(new byte[] { 0xFF, 0, 0, 0, 0, 0, 0, 0, 0 },
                CommunicationEncoding.ApplicationEncoding.GetBytes(variables.GetVariableValueBaseonClassAndIndex(nameof(ClassType.TP_TIME_DATE), 1)));

            // The password answer reads the key locks of 256 TP_IN variables, which a new project has.
            CommunicationHelperManager.Instance.GetUpdatedLogDataFromStart();

            // Clearing the used variables clears the date-time ones too.
            var used = new UsedVariables();
            // A date-time mapping is added and then cleared, so the clear must reach the date-time
            // collection.
            used.UsedTP_TIME_DATE.AddVariableMapping(1, new SerializableWELDATECVariable { WELDATECVariableIndex = 1 });
            used.ClearUsedVariables();
            Assert.Empty(used.UsedTP_TIME_DATE.TP_TIME_DATECollection);
        }

        // A new project from the shipped variable counts, with a named variable, a message and a screen
        // to show, compiled; returns its id.
        string CompileNewProject()
        {
            // The project needs the stylesheet, and the variable counts copied next, before any
            // project can be made.
            CopyShippedStylesheet();
            string counts = WELDATECApplicationSettings.GetPLConfigFilePath("Variables", "DefaultVariableCount.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(counts));
            // The counts come from the Config folder beside the test binaries and go to the
            // configuration path under the temporary root.
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Config", "Variables", "DefaultVariableCount.xml"), counts);
            ProjectManager.Instance.LoadProjectConfiguration();
            Project project = ProjectManager.Instance.GetNewProjectInfo();
            ProjectManager.Instance.CreateNewProject(project);

            // Named in the designer so the executor can be checked for the same name after
            // download.
            DesignerVariables.Instance.TP_IN.BooleanVariableCollection[0].UserDefinedName = "Pump";
            // The message's Index of 3 is how the executor test finds it again.
            DesignerMessages.Instance.AddMessage(new MessageEntity { Title = "Door", Message = "Door open", Level = MessageLevel.Critical, VariableClassType = ClassType.Sio_INPUT, Index = 3 });
            DesignerMessages.Instance.SaveMessageCollection(project.ProjectId);
            Screen screen = ScreenManager.Instance.GetNewScreenInfo();
            screen.Name = "Main";
            screen.ShouldExportToExecutor = true;
            // A screen needs ShouldExportToExecutor set and a display index to be exported.
            screen.DisplayIndexInExecutor = 1;
            ScreenManager.Instance.CreateNewScreen(screen, project.ProjectId);
            // The screen's id is read only after CreateNewScreen.
            _screenId = screen.ScreenId;

            // All of the project's screens are compiled together, and compilation must report
            // success.
            Assert.True(ScreenCompilationManager.Instance.Compile(ScreenManager.Instance.GetScreens().ToList()));
            return project.ProjectId.ToString();
        }
    }
}
