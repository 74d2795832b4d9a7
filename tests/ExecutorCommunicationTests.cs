using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EVRELIO.EXECUTOR.Communication;
using EVRELIO.EXECUTOR.Communication.Structs;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Newtonsoft.Json;
using Xunit;

namespace EVRELIO.Tests
{
    // The controller is stood in for by the test, reading the executor's frames from one end of a socat pseudo-terminal
    // pair while the executor's CommunicationAgent holds the other end.
    [Collection("WELDATECApplicationSettings")]
    public class ExecutorCommunicationTests : TemporaryRootTests
    {
        Process _socat;
        FileStream _controllerIn;

        public ExecutorCommunicationTests()
            : base("executor")
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
        }

        public override void Dispose()
        {
            if (_socat != null)
            {
                CommunicationAgent.Instance.Close();
                _socat.Kill();
                _socat.WaitForExit(2000);
                _controllerIn?.Close();
            }
            base.Dispose();
        }

        [Fact]
        public void ValueSetOnAScreenIsReportedInTheAnswerToTheController()
        {
            WriteVariables(ClassType.TP_IN, 256);
            WriteVariables(ClassType.TP_INT, 32);
            StartLink();
            ExecutorApplicationSettings.Instance.ExecutionMode = null;   // a controller is attached
            var variables = WELDATECVariableManager.Instance;
            variables.TP_INT_ValueChangeFlag = variables.TP_DECIMAL_ValueChangeFlag = variables.TP_BARCODE_ValueChangeFlag = variables.TP_DATETIME_ValueChangeFlag = 0;
            variables.SetValue(nameof(ClassType.TP_IN), 9, "1");
            variables.ValueUpdateRequestEventHandler(nameof(ClassType.TP_INT), 3, "1234", true);

            // The answer the controller's password request gets: the key locks and the pages changed.
            CommunicationHelperManager.Instance.GetUpdatedLogDataFromStart();
            byte[] password = new byte[46];
            password[0] = 0xAB; password[2] = 0x01; password[33] = 0x01;
            Assert.Equal(password, Receive(46));
        }

        void WriteVariables(ClassType classType, int count)
        {
            var mapping = (UsedVariableMapping)Activator.CreateInstance(typeof(TP_IN).Assembly.GetType(typeof(TP_IN).Namespace + "." + classType));
            for (int i = 1; i <= count; i++)
                mapping.AddVariableMapping(i, new SerializableWELDATECVariable { WELDATECVariableIndex = i, WELDATECVariableClassType = classType });
            string path = (string)typeof(ExecutorFilePathBuilder).GetMethod("Get" + classType + "FilePath").Invoke(null, null);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(mapping));
        }

        // Loads the variables, starts the pseudo-terminal pair and opens the executor's end through its manager.
        void StartLink()
        {
            WELDATECVariableManager.Instance.Init();
            string executorEnd = Path.Combine(_root, "executor"), controllerEnd = Path.Combine(_root, "controller");
            _socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + executorEnd + " pty,raw,echo=0,link=" + controllerEnd) { UseShellExecute = false });
            Assert.True(WaitFor(() => File.Exists(executorEnd) && File.Exists(controllerEnd)));
            _controllerIn = new FileStream(controllerEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            CommunicationHelperManager.Instance.UpdateCommunicationTypeInfo(new CommunicationTypeInfo { CommPortName = executorEnd, CommBaudRate = 9600 });
            // Initialize cannot be compiled under Mono, which lacks WPF (it names Application.Current for its warning),
            // so neither it nor the timer it starts runs here: its serial part is done here.
            CommunicationAgent.Instance.Open();
        }

        byte[] Receive(int count)
        {
            byte[] buffer = new byte[count];
            var read = Task.Run(() => { for (int total = 0; total < count; total += _controllerIn.Read(buffer, total, count - total)) { } });
            Assert.True(WaitFor(() => read.IsCompleted));
            return buffer;
        }

        static bool WaitFor(Func<bool> condition)
        {
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 5000; Thread.Sleep(20))
                if (condition())
                    return true;
            return condition();
        }
    }
}
