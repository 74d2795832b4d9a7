// Example: the runtime program's part of run mode. It downloads the project that the designer's download
// service offers to start automatically, unpacks it where the executor reads it, loads its variables, the
// backed-up values and its messages, opens the serial link to the controller and shows the project's first
// screen with its run-mode galneras. Everything before the screen touches no WPF type and runs under Mono too.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EVRELIO.EXECUTOR.Communication;
using EVRELIO.EXECUTOR.Communication.Structs;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ScreenCompilation;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RunModeExample
{
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            string screenId = LoadProject();
            if (screenId == null)
            {
                return 1;
            }
            if (Type.GetType("Mono.Runtime") != null)
            {
                Console.WriteLine("Screen {0} is not shown: it needs WPF, which Mono lacks.", screenId);
                return 0;
            }
            ShowScreen(long.Parse(screenId));
            return 0;
        }

        /// <summary>
        /// Downloads and unpacks the project, loads it in the executor and opens the link; returns the id of
        /// the first screen, or null when there is nothing to show.
        /// </summary>
        private static string LoadProject()
        {
            string address = ConfigurationManager.AppSettings["ProjectHostAddress"];
            string port = ConfigurationManager.AppSettings["ProjectPort"];
            CommunicationHelperManager link = CommunicationHelperManager.Instance;
            ProjectsConfiguration projects;
            using (Stream configuration = link.DownloadProjectConfigurationFile(address, port))
            {
                projects = (ProjectsConfiguration)new XmlSerializer(typeof(ProjectsConfiguration)).Deserialize(configuration);
            }
            if (projects.AutoStartProjectId == 0)
            {
                Console.WriteLine("The designer at {0}:{1} sets no project to start automatically.", address, port);
                return null;
            }
            string projectId = projects.AutoStartProjectId.ToString();
            NetworkProjectDownload.UnpackCompiledScreenFiles(link.DownloadCompiledScreenFiles(address, port, JsonConvert.SerializeObject(new[] { projectId })), projectId);
            Console.WriteLine("Project {0} unpacked to {1}", projectId, ExecutorFilePathBuilder.CompiledScreensFolderFullPath);

            ExecutorApplicationSettings.Instance.ExecutionMode = ConfigurationManager.AppSettings["ExecutionMode"];
            WELDATECVariableManager.Instance.Init();
            WELDATECVariableManager.Instance.LoadWELDATECBackupVariables();
            MessageManager.Instance.LoadMessageCollection();
            Console.WriteLine("{0} TP_IN variables, {1} messages", WELDATECVariableManager.Instance.TP_IN.Count, MessageManager.Instance.MessageCollection.Messages.Count);

            link.UpdateCommunicationTypeInfo(new CommunicationTypeInfo
            {
                CommPortName = ConfigurationManager.AppSettings["CommPortName"],
                CommBaudRate = int.Parse(ConfigurationManager.AppSettings["CommBaudRate"])
            });
            link.Initialize();
            Console.WriteLine("Serial link opened on {0}", ConfigurationManager.AppSettings["CommPortName"]);

            JArray screens = JArray.Parse(File.ReadAllText(Path.Combine(ExecutorFilePathBuilder.CompiledScreensFolderFullPath, "ScreensConfiguration.json")));
            return screens.Count == 0 ? null : (string)screens[0]["id"];
        }

        /// <summary>
        /// Shows the screen on a canvas the size of the project: each compiled galnera made in run mode by its
        /// code, given its compiled style and variables, and its write requests handed to the variables.
        /// </summary>
        private static void ShowScreen(long screenId)
        {
            string folder = Path.Combine(ExecutorFilePathBuilder.CompiledScreensFolderFullPath, screenId.ToString());
            var layers = JsonConvert.DeserializeObject<List<SerializableCompilationLayer>>(File.ReadAllText(Path.Combine(folder, "DisplaySequence.json")));
            var styles = JsonConvert.DeserializeObject<StyleMappingJSON>(File.ReadAllText(Path.Combine(folder, "StyleMapping.json")));
            var variables = JsonConvert.DeserializeObject<VariableMappingJSON>(File.ReadAllText(Path.Combine(folder, "VariableMapping.json")));
            var canvas = new Canvas { Width = styles.ProjectWidth, Height = styles.ProjectHeight };
            foreach (SerializableCompilationLayer layer in layers)
            {
                foreach (SerializableDisplaySeqEntity entity in layer.ControlsDisplaySequence)
                {
                    Place(entity, screenId, styles, variables, canvas);
                }
            }
            var application = new Application();
            application.Run(new Window { Title = "Run mode: screen " + screenId, Content = new Viewbox { Child = canvas } });
            CommunicationHelperManager.Instance.Dispose();
        }

        private static void Place(SerializableDisplaySeqEntity entity, long screenId, StyleMappingJSON styles, VariableMappingJSON variables, Canvas canvas)
        {
            long id = long.Parse(entity.ScreenElementID);
            var galnera = GalneraManager.Instance.GetGalnera(entity.GalneraCode, false) as IRunGalnera;
            if (galnera != null)
            {
                galnera.SetScreenID(screenId);
                galnera.SetScreenElementID(id);
                galnera.SetCompiledStyleParamString(styles.StyleMappingCollection[id], canvas.Height, canvas.Width);
                string variable;
                if (variables.VariableMappingCollection.TryGetValue(id, out variable))
                {
                    galnera.SetCompiledVariableParamString(variable);
                }
                galnera.SetDeserializedParameterToRunGalnera();
                galnera.VariableValueUpdateRequestEvent += WELDATECVariableManager.Instance.ValueUpdateRequestEventHandler;
                canvas.Children.Add((UIElement)galnera);
            }
            foreach (SerializableDisplaySeqEntity child in entity.Contents ?? new List<SerializableDisplaySeqEntity>())
            {
                Place(child, screenId, styles, variables, canvas);
            }
        }
    }
}
