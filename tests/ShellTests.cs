/*
 * Tests of the non-WPF helpers behind the shell. They cover the port manager's config rewriting
 * and port and address checks, timespan conversion, name validation, screen compilation, and
 * project open and create. Several tests change process-wide singletons (the project manager,
 * variable manager and message manager) and reset them in finally blocks, so that later tests in
 * the collection start clean.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.Common;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// The shell's start data and the non-WPF classes its jobs end in (the windows themselves need WPF).
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class ShellTests : TemporaryRootTests
    {
        /// <summary>
        /// The folder holding the shipped configuration files, which are copied under the temporary
        /// root when needed.
        /// </summary>
        readonly string _shipped = AppDomain.CurrentDomain.BaseDirectory;

        public ShellTests()
            : base("shell")
        {
        }

        [Fact]
        public void PortManagerRewritesTheProjectEntryAndPortOfTheConfigFile()
        {
            // The config file sits beside the port manager's assembly, outside the temporary root.
            string config = typeof(PortManager).Assembly.Location + ".config";
            // The original text is restored in finally, because this test rewrites a file that
            // outlives the temporary root.
            string original = File.ReadAllText(config);
            try
            {
                PortManager.GetInstance().WriteConfigValue("line7.prj", 5001);
                Assert.Equal("line7.prj", PortManager.GetInstance().ReadConfigValue());
                Assert.Contains("<add key=\"ProjectPort\" value=\"5001\" />", File.ReadAllText(config));

                // Without the project entry nothing is written.
                string withoutEntry = "<configuration><appSettings><add key=\"ProjectPort\" value=\"7\" /></appSettings></configuration>";
                File.WriteAllText(config, withoutEntry);
                // The test expects the write to throw and the file to stay byte-for-byte
                // unchanged.
                Assert.Throws<InvalidOperationException>(() => PortManager.GetInstance().WriteConfigValue("x", 1));
                Assert.Equal(withoutEntry, File.ReadAllText(config));
            }
            finally
            {
                File.WriteAllText(config, original);
            }
        }

        [Fact]
        public void PortManagerSeesPortsInUseAndChecksAddresses()
        {
            PortManager ports = PortManager.GetInstance();
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            // Port 0 lets the operating system choose a free port, so the test never collides with
            // a fixed one.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                ushort tcpPort = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
                ushort udpPort = (ushort)((IPEndPoint)udp.Client.LocalEndPoint).Port;
                Assert.False(ports.IsTcpListenerPortFree(properties, tcpPort));
                Assert.False(ports.IsUdpListenerPortFree(properties, udpPort));
                using (var client = new TcpClient())
                {
                    // Connecting gives the client its own local port; that port, now part of a
                    // live connection, must also be reported as not free.
                    client.Connect(IPAddress.Loopback, tcpPort);
                    Assert.False(ports.IsTcpPortFree(properties, (ushort)((IPEndPoint)client.Client.LocalEndPoint).Port));
                }
            }
            listener.Stop();
            Assert.True(ports.IsValidIpAddress("192.168.0.10"));
            // Three octets are rejected, and so is 256, which is above the largest octet value of
            // 255.
            Assert.False(ports.IsValidIpAddress("192.168.0"));
            Assert.False(ports.IsValidIpAddress("192.168.0.256"));
        }

        [Fact]
        public void DockLayoutHelperConvertsTimespansBetweenUnits()
        {
            // Two hours are 2 × 3600 = 7200 seconds, and 1500 ms / 1000 = 1.5 seconds.
            Assert.Equal(7200, DockLayoutHelper.ConvertTimespan(2, TimespanUnit.Hours, TimespanUnit.Seconds));
            Assert.Equal(1.5, DockLayoutHelper.ConvertTimespan(1500, TimespanUnit.Millisecond, TimespanUnit.Seconds));
            // 30 minutes / 60 = 0.5 hours; when both units are the same, the value comes back
            // unchanged.
            Assert.Equal(0.5, DockLayoutHelper.ConvertTimespan(30, TimespanUnit.Minutes, TimespanUnit.Hours));
            Assert.Equal(42, DockLayoutHelper.ConvertTimespan(42, TimespanUnit.Minutes, TimespanUnit.Minutes));
            // Truncation goes toward zero: -1.2349 gives -1.234, whereas rounding would give
            // -1.235.
            Assert.Equal(-1.234, DockLayoutHelper.TruncateToMillis(-1.2349));
        }

        [Fact]
        public void CompilingAScreenWritesItsRunModeFilesAndTheExecutorsScreenOrder()
        {
            // Project id 7 selects the compiled screens folder named "7".
            ProjectManager.Instance.CurrentProjectId = 7;
            // Display indexes 2, 1 and 0 are set so the executor's order differs from the id
            // order.
            Screen first = NewScreen(1, "First", 2), second = NewScreen(2, "Second", 1), hidden = NewScreen(3, "Hidden", 0);
            hidden.ShouldExportToExecutor = false;
            var configuration = new ScreensConfiguration();
            foreach (Screen screen in new[] { first, second, hidden })
            {
                configuration.ScreenCollection[screen.ScreenId] = screen;
            }
            // The compilation manager reads the screens through this singleton, which the finally
            // block resets to null and project 0.
            ProjectManager.Instance.ScreenConfiguration = configuration;
            try
            {
                Assert.True(ScreenCompilationManager.Instance.CompileScreen(first, true));
                Assert.True(ScreenCompilationManager.Instance.CompileScreen(second, true));
                Assert.True(ScreenCompilationManager.Instance.CompileScreen(hidden, true));
                string compiled = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath("7");
                Assert.True(first.IsCompiled);
                // There is one display-sequence entry per layer: NewScreen gives each screen two
                // layers, both empty of controls.
                Assert.Equal("[{\"ControlsDisplaySequence\":[]},{\"ControlsDisplaySequence\":[]}]", File.ReadAllText(Path.Combine(compiled, "1", "DisplaySequence.json")));
                Assert.Contains("\"StyleMappingCollection\":{}", File.ReadAllText(Path.Combine(compiled, "1", "StyleMapping.json")));
                Assert.Equal("{\"varMapping\":{}}", File.ReadAllText(Path.Combine(compiled, "1", "VariableMapping.json")));

                ScreenCompilationManager.Instance.CreateCompileScreenConfiguration();
                // Hidden is left out because it is not exported. Second (displayIndex 1) comes
                // before First (displayIndex 2), so the file is ordered by display index, not by
                // id.
                Assert.Equal("[{\"id\":2,\"name\":\"Second\",\"displayIndex\":1},{\"id\":1,\"name\":\"First\",\"displayIndex\":2}]",
                    File.ReadAllText(Path.Combine(compiled, "ScreensConfiguration.json")));
            }
            finally
            {
                ProjectManager.Instance.ScreenConfiguration = null;
                ProjectManager.Instance.CurrentProjectId = 0;
            }
        }

        [Fact]
        public void NamesAreCheckedAsFolderAndVariableNames()
        {
            Assert.True(StringExtensions.IsValidTaskName("Line 7"));
            Assert.False(StringExtensions.IsValidTaskName(" "));
            Assert.False(StringExtensions.IsValidTaskName("Line:7"));
            // A reserved device name still counts as reserved with an extension, while a longer
            // name that only starts like one does not.
            Assert.True(StringExtensions.IsResevedFolderName("com1.txt"));
            Assert.False(StringExtensions.IsResevedFolderName("console"));
            Assert.True("Pump_2".IsValidUserDefinedName());
            // User-defined names may not start with a digit or contain a space; an underscore is
            // accepted.
            Assert.False("2Pump".IsValidUserDefinedName());
            Assert.False("Pump 2".IsValidUserDefinedName());
        }

        [Fact]
        public void OpeningAProjectLoadsItsVariablesAndMessagesBeforeTheWorkspaceReadsThem()
        {
            CopyShippedStylesheet();
            ProjectManager projects = ProjectManager.Instance;
            projects.LoadProjectConfiguration();
            Project line = projects.GetNewProjectInfo();
            projects.CreateNewProject(line);
            // This creates one input variable, so index 0 exists to carry the name "Pump".
            WELDATECVariableManager.Instance.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 1 });
            WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection[0].UserDefinedName = "Pump";
            MessageManager.Instance.AddMessage(new MessageEntity { Title = "Pump", MessageType = "Project" });
            // The messages are saved under the project id before the project itself is saved.
            MessageManager.Instance.SaveMessageCollection(line.ProjectId);
            projects.SaveProject(line.ProjectId);
            // The project is unloaded, the variables disposed, and the empty collection for
            // project 0 loaded. Only the files are left, so the assertions hold only if
            // OpenProject reloads both variables and messages.
            projects.UnloadProject();
            WELDATECVariableManager.Instance.Dispose();
            MessageManager.Instance.LoadMessageCollection(0);
            try
            {
                // ValidateLicense: RefreshProjectState opens the project, then LoadWorkspace first reads the used variables.
                projects.OpenProject(line.ProjectId);
                // The workspace reads the used variables first, so they must already be loaded by
                // OpenProject.
                ScreenCompilationManager.Instance.UpdateUsedVariables();
                Assert.Equal("Pump", WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection[0].UserDefinedName);
                Assert.Single(MessageManager.Instance.CollectionOfMessages.Messages, m => m.MessageType == "Project");
            }
            finally
            {
                projects.UnloadProject();
                WELDATECVariableManager.Instance.Dispose();
            }
        }

        [Fact]
        public void ANewProjectStartsFromTheDefaultMessagesAndVariableCountsNotFromThoseOfTheProjectBefore()
        {
            CopyShippedStylesheet();
            string counts = WELDATECApplicationSettings.GetPLConfigFilePath("Variables", "DefaultVariableCount.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(counts));
            // The shipped default-count file is placed under the root, where the project manager
            // reads it when a project is created.
            File.Copy(Path.Combine(_shipped, "Config", "Variables", "DefaultVariableCount.xml"), counts);
            ProjectManager.Instance.LoadProjectConfiguration();
            // This project message belongs to no project yet; creating and unloading a project
            // must not carry it over.
            MessageManager.Instance.AddMessage(new MessageEntity { Title = "Pump", MessageType = "Project" });
            Project project = ProjectManager.Instance.GetNewProjectInfo();
            ProjectManager.Instance.CreateNewProject(project);
            ProjectManager.Instance.UnloadProject();
            Assert.DoesNotContain(MessageManager.Instance.CollectionOfMessages.Messages, m => m.MessageType == "Project");
            try
            {
                // The variable editor of the new project lists the shipped number of variables of each set.
                ProjectManager.Instance.OpenProject(project.ProjectId);
                // The count comes from the shipped default file, not from any earlier project's
                // variables.
                Assert.Equal(256, WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection.Count);
            }
            finally
            {
                ProjectManager.Instance.UnloadProject();
                WELDATECVariableManager.Instance.Dispose();
            }
        }

        /// <summary>
        /// Two layers, the second with ZIndex 1, give each compiled screen two display-sequence
        /// entries.
        /// </summary>
        static Screen NewScreen(long id, string name, int displayIndex)
        {
            return new Screen
            {
                ScreenId = id,
                Name = name,
                ShouldExportToExecutor = true,
                DisplayIndexInExecutor = displayIndex,
                ScreenLayers = new ObservableCollection<Layer> { new Layer(), new Layer { ZIndex = 1 } }
            };
        }
    }
}
