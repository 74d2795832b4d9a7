using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ScreenCompilation;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Controller
{
    /// <summary>
    /// Compiles the open project's screens into its compiled-screens folder, which the run mode reads:
    /// per screen a folder named by its id holding the display sequence of each layer
    /// (DisplaySequence.json), the compiled style mapping (StyleMapping.json) and variable mapping
    /// (VariableMapping.json) of every galnera; beside them the screens the executor shows, in their
    /// display order (ScreensConfiguration.json), the variables they use, one file per variable class
    /// (Variables/&lt;class&gt;.json), and the project's messages (MessageCollection.xml): the folder the
    /// download service serves and the executor reads once it is unpacked.
    /// A screen that does not compile keeps no compiled output.
    /// </summary>
    public class ScreenCompilationManager
    {
        private static ScreenCompilationManager _instance;

        private readonly UsedVariables _usedVariables = new UsedVariables();

        private ScreenCompilationManager()
        {
        }

        public static ScreenCompilationManager Instance
        {
            get { return _instance ?? (_instance = new ScreenCompilationManager()); }
        }

        private static string CompiledScreensFolder
        {
            get { return WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(ProjectManager.Instance.CurrentProjectId.ToString()); }
        }

        /// <summary>
        /// Compiles every screen, writing the compilation log; true when all compiled.
        /// </summary>
        public bool Compile(List<Screen> screens)
        {
            PreCompilationOperations();
            bool compiled = true;
            foreach (Screen screen in screens)
            {
                compiled &= CompileScreen(screen, true);
            }
            PostCompilationOperations();
            return compiled;
        }

        public bool CompileScreen(Screen screen, bool generateErrorLog)
        {
            var layers = new List<SerializableCompilationLayer>();
            var styleMapping = new StyleMappingJSON();
            var variableMapping = new VariableMappingJSON();
            bool compiled = true;
            // The previous output goes before the galneras compile: they copy their images into the screen's folder.
            string screenFolder = Path.Combine(CompiledScreensFolder, screen.ScreenId.ToString());
            if (Directory.Exists(screenFolder))
            {
                Directory.Delete(screenFolder, true);
            }
            foreach (Layer layer in screen.ScreenLayers ?? new System.Collections.ObjectModel.ObservableCollection<Layer>())
            {
                var compilationLayer = new SerializableCompilationLayer();
                foreach (IEditGalnera galnera in layer.ScreenElements.OfType<IEditGalnera>())
                {
                    compiled &= galnera.Compile(screen, generateErrorLog, true);
                    compilationLayer.Add(galnera);
                    AddMappings(galnera, styleMapping, variableMapping);
                }
                layers.Add(compilationLayer);
            }
            if (compiled)
            {
                Directory.CreateDirectory(screenFolder);
                File.WriteAllText(Path.Combine(screenFolder, "DisplaySequence.json"), JsonConvert.SerializeObject(layers));
                File.WriteAllText(Path.Combine(screenFolder, "StyleMapping.json"), JsonConvert.SerializeObject(styleMapping));
                File.WriteAllText(Path.Combine(screenFolder, "VariableMapping.json"), JsonConvert.SerializeObject(variableMapping));
            }
            else if (Directory.Exists(screenFolder))
            {
                Directory.Delete(screenFolder, true);
            }
            screen.IsCompiled = compiled;
            return compiled;
        }

        /// <summary>
        /// Writes which compiled screens the executor shows and in what order (the screens marked for
        /// export, by display index), the variables they use, each class's part of the used variables in
        /// its own file, and a copy of the project's saved messages.
        /// </summary>
        public void CreateCompileScreenConfiguration()
        {
            string variablesFolder = Path.Combine(CompiledScreensFolder, "Variables");
            Directory.CreateDirectory(variablesFolder);
            var screens = ScreenManager.Instance.GetScreens().Where(s => s.ShouldExportToExecutor && s.IsCompiled).OrderBy(s => s.DisplayIndexInExecutor)
                .Select(s => new { id = s.ScreenId, name = s.Name, displayIndex = s.DisplayIndexInExecutor });
            File.WriteAllText(Path.Combine(CompiledScreensFolder, "ScreensConfiguration.json"), JsonConvert.SerializeObject(screens));
            foreach (JProperty usedClass in JObject.FromObject(_usedVariables).Properties())
            {
                File.WriteAllText(Path.Combine(variablesFolder, usedClass.Name.Substring("Used".Length) + ".json"), usedClass.Value.ToString(Formatting.None));
            }
            string messages = WELDATECApplicationSettings.GetMessageCollectionFileName(ProjectManager.Instance.CurrentProjectId.ToString());
            if (File.Exists(messages))
            {
                File.Copy(messages, Path.Combine(CompiledScreensFolder, "MessageCollection.xml"), true);
            }
        }

        public void PreCompilationOperations()
        {
            IfFaceCompilationLog.Instance.ClearAll();
        }

        public void PostCompilationOperations()
        {
            UpdateUsedVariables();
            CreateCompileScreenConfiguration();
        }

        /// <summary>
        /// Reads the used variables again from the project's variables.
        /// </summary>
        public void UpdateUsedVariables()
        {
            _usedVariables.ClearUsedVariables();
            _usedVariables.UpdateUsedVariablesfromWELDATECVariables();
        }

        private static void AddMappings(IEditGalnera galnera, StyleMappingJSON styleMapping, VariableMappingJSON variableMapping)
        {
            styleMapping.AddStyleMapping(galnera, galnera.GetCompiledStyleMapping());
            string variables = galnera.GetCompiledVariableMapping();
            if (variables != null)
            {
                variableMapping.AddVariableMapping(galnera, variables);
            }
            if (galnera is IContainerGalnera)
            {
                foreach (IEditGalnera child in galnera.GetContentViscons().OfType<IEditGalnera>())
                {
                    AddMappings(child, styleMapping, variableMapping);
                }
            }
        }
    }
}
