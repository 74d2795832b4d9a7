using System;
using System.IO;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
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
            File.Copy(shipped, stylesheet);
            _projects.UnloadProject();
            _projects.LoadProjectConfiguration();
            _project = _projects.GetNewProjectInfo();
            _project.ProjectName = "Line";
            _projects.CreateNewProject(_project);
        }

        public void Dispose()
        {
            _projects.UnloadProject();
            WELDATECVariableManager.Instance.Dispose();
            Directory.Delete(_root, true);
        }

        [Fact]
        public void VariableNamesAreCheckedAndSavedWithTheProject()
        {
            WELDATECVariableManager variables = WELDATECVariableManager.Instance;
            variables.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 2, Sio_TIMER = 1 });

            Assert.True("Pump_1".IsValidUserDefinedName());
            Assert.False("1st_pump".IsValidUserDefinedName());
            Assert.False("Pump 1".IsValidUserDefinedName());
            Assert.False("Pump-1".IsValidUserDefinedName());
            variables.TP_IN.BooleanVariableCollection[1].UserDefinedName = "Pump_1";
            variables.Sio_TIMER.IntegerVariableCollection[0].UserDefinedName = "Cycle";
            _projects.SaveProject(_project.ProjectId);

            variables.Dispose();
            WELDATECVariableManager.Instance.LoadWELDATECVariables(_project.ProjectId);
            Assert.Equal("Pump_1", WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection[1].UserDefinedName);
            Assert.Equal("Cycle", WELDATECVariableManager.Instance.Sio_TIMER.IntegerVariableCollection[0].UserDefinedName);
        }

        [Fact]
        public void ScreensOnTheMasterBackgroundTakeTheirBackgroundFromTheMasterScreen()
        {
            ScreenManager screens = ScreenManager.Instance;
            Screen master = screens.GetNewScreenInfo();
            Screen shared = screens.GetNewScreenInfo();
            shared.ShouldUseMasterBackground = true;
            Screen own = screens.GetNewScreenInfo();

            Assert.Equal(shared.ScreenId, screens.GetBackgroundLayerOwnerScreenID(shared));
            _project.MasterScreenId = master.ScreenId;
            Assert.Equal(master.ScreenId, screens.GetBackgroundLayerOwnerScreenID(shared));
            Assert.Equal(own.ScreenId, screens.GetBackgroundLayerOwnerScreenID(own));
        }

        [Fact]
        public void TheDesignerGridHasCellsForTheUnitsAProjectIsGivenIn()
        {
            // The grid overlay draws quarter-inch cells for WorkPlacementImage and cells of its own for Monitor;
            // the project turns a size given in Mm into inches and leaves a Monitor size as it is.
            var project = new Project { ProjectWidthInInches = 254 };
            Assert.Equal(ProjectPhysicalSize.WorkPlacementImage, project.ProjectPhysicalSize);
            project.ProjectPhysicalSize = ProjectPhysicalSize.Monitor;
            Assert.Equal(254, project.ProjectWidthInInches);
            project.ProjectPhysicalSize = ProjectPhysicalSize.Mm;
            Assert.Equal(10, project.ProjectWidthInInches, 3);
        }
    }
}
