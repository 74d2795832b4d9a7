/*
 * Runs the executor's serial link end to end. Variable mapping files are written under the
 * temporary root, and the variable manager loads them. A socat pseudo-terminal pair joins the
 * CommunicationAgent to the test. The test then plays the controller with raw bytes in both
 * directions. One test covers incoming frames updating variables and silence dropping the link.
 * The others cover changed screen values going out as pages when the controller asks for them.
 * socat must be on the path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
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
    // The controller is stood in for by the test, writing its frames into one end of a socat pseudo-terminal pair
    // while the executor's CommunicationAgent holds the other end.
    [Collection("WELDATECApplicationSettings")]
    public class ExecutorCommunicationTests : TemporaryRootTests
    {
        /// <summary>
        /// Code page 28591 maps each byte 0–255 to the character of the same number. Bytes and
        /// strings therefore convert one to one.
        /// </summary>
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        Process _socat;
        FileStream _controllerIn, _controllerOut;

        public ExecutorCommunicationTests()
            : base("executor")
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
        }

        public override void Dispose()
        {
            // Only a test that called StartLink has a link to tear down. The manager is disposed
            // before socat is killed and before the test closes its own ends.
            if (_socat != null)
            {
                CommunicationHelperManager.Instance.Dispose();
                _socat.Kill();
                _socat.WaitForExit(2000);
                _controllerIn?.Close();
                _controllerOut?.Close();
            }
            base.Dispose();
        }

        [Fact]
        public void ControllerFramesUpdateTheVariablesAndSilenceMarksTheLinkDisconnected()
        {
            // The mapping files must exist before StartLink, because Init reads them there.
            WriteVariables(ClassType.Sio_COUNTER, 2);
            WriteVariables(ClassType.Sio_TIME_DATE, 2);
            WriteVariables(ClassType.Sio_INPUT, 1);
            WriteVariables(ClassType.Sio_FLAG, 3);
            WriteVariables(ClassType.Sio_BARCODE_MASTER, 1);
            StartLink();
            var variables = WELDATECVariableManager.Instance;

            // By the asserts below, this 52-byte frame lands in Sio_COUNTER[2]. The variable takes
            // the 50 bytes after the first two, with "1234" and its NUL padding kept as they are.
            byte[] value = new byte[52];
            value[0] = 0x31; value[1] = 2;
            Latin1.GetBytes("1234").CopyTo(value, 2);
            // By the asserts, the time frame yields "-12:5" in Sio_TIME_DATE[2]. In the heartbeat,
            // bytes 49, 48 and 47 (1, 2, 3) become "0001.0002.0003". Bytes 51–53 (4, 5, 6) become
            // "0004.0005.0006".
            byte[] time = { 0x34, 1, 0, 0, 12, 0, 0, 5, 0x02, 0 };
            byte[] heartbeat = new byte[55];
            heartbeat[0] = 0x52; heartbeat[3] = 0x01; heartbeat[7] = 0x04;
            heartbeat[47] = 3; heartbeat[48] = 2; heartbeat[49] = 1; heartbeat[51] = 4; heartbeat[52] = 5; heartbeat[53] = 6;
            // All three frames go out in one write, so the agent has to split the byte stream into
            // frames itself.
            byte[] frames = value.Concat(time).Concat(heartbeat).ToArray();
            Send(frames);

            // The barcode comes from the last frame, so the test waits on it before checking the
            // values from the earlier frames.
            Assert.True(WaitFor(() => variables.Sio_BARCODE_MASTER[1].Value == "0001.0002.0003,0004.0005.0006"));
            Assert.True(CommunicationHelperManager.Instance.IsConnected);
            Assert.Equal("1234".PadRight(50, '\0'), variables.Sio_COUNTER[2].Value);
            Assert.Equal("-12:5", variables.Sio_TIME_DATE[2].Value);
            Assert.Equal("true", variables.Sio_INPUT[1].Value);
            Assert.Equal(new[] { "false", "false", "true" }, variables.Sio_FLAGList.Select(v => v.Value));

            // no frame for 16 polls of 30 ms
            Assert.True(WaitFor(() => !CommunicationHelperManager.Instance.IsConnected));
        }

        [Fact]
        public void ValueSetOnAScreenIsSentWhenTheControllerAsksForItsPage()
        {
            WriteVariables(ClassType.TP_IN, 256);
            WriteVariables(ClassType.TP_INT, 32);
            StartLink();
            ExecutorApplicationSettings.Instance.ExecutionMode = null;   // a controller is attached
            var variables = WELDATECVariableManager.Instance;
            // The change flags are cleared, so only the two changes made below count toward the
            // replies.
            variables.TP_INT_ValueChangeFlag = variables.TP_DECIMAL_ValueChangeFlag = variables.TP_BARCODE_ValueChangeFlag = variables.TP_DATETIME_ValueChangeFlag = 0;
            variables.SetValue(nameof(ClassType.TP_IN), 9, "1");
            // TP_IN 9 is set directly, while TP_INT 3 goes through the same update-request handler
            // a screen uses.
            variables.ValueUpdateRequestEventHandler(nameof(ClassType.TP_INT), 3, "1234", true);

            // password request: answered with the key locks and the pages changed
            Send(new byte[] { 0x7B });
            // The expected 46-byte reply is all zero apart from the three bytes set here.
            byte[] password = new byte[46];
            password[0] = 0xAB; password[2] = 0x01; password[33] = 0x01;
            Assert.Equal(password, Receive(46));

            // request of the first integer page: 32 values of 3 bytes
            Send(new byte[] { 0x7C, 0x01, 0, 0, 0, 0 });
            // The reply is a 6-byte header and 32 values of 3 bytes each. TP_INT 3 is the third
            // value, at offset 6 + 2 × 3. 1234 is 0x04D2, held big-endian in that value's last two
            // bytes.
            byte[] page = new byte[6 + 32 * 3];
            page[0] = 0xAC; page[1] = 0x01; page[6 + 2 * 3 + 1] = 0x04; page[6 + 2 * 3 + 2] = 0xD2;
            Assert.Equal(page, Receive(page.Length));
            // Sending the page clears the integer change flag.
            Assert.Equal(0, variables.TP_INT_ValueChangeFlag);
        }

        [Fact]
        public void NegativeDecimalAboveMinusOneIsSentWithTheMinusSign()
        {
            WriteVariables(ClassType.TP_DECIMAL, 32);
            StartLink();
            ExecutorApplicationSettings.Instance.ExecutionMode = null;   // a controller is attached
            WELDATECVariableManager.Instance.ValueUpdateRequestEventHandler(nameof(ClassType.TP_DECIMAL), 3, "-0.5", true);

            // request of the first decimal page: 32 values of integer part, fraction (5 digits) and sign (2 = minus)
            Send(new byte[] { 0x7C, 0, 0x01, 0, 0, 0 });
            byte[] page = Receive(6 + 32 * 7);
            // -0.5 gives integer part 0 in three bytes. Its fraction is 0.50000, which is 50000 =
            // 0x00C350 in three bytes. Sign byte 2 follows. These are the 7 bytes of value 3 at
            // offset 6 + 2 × 7.
            Assert.Equal(new byte[] { 0, 0, 0, 0x00, 0xC3, 0x50, 0x02 }, page.Skip(6 + 2 * 7).Take(7));
        }

        [Fact]
        public void BarcodeAndTimeOfAProjectWithFewerThanEightAreSentOnePerPage()
        {
            WriteVariables(ClassType.TP_BARCODE, 4);
            WriteVariables(ClassType.TP_TIME_DATE, 2);
            StartLink();
            ExecutorApplicationSettings.Instance.ExecutionMode = null;   // a controller is attached
            var variables = WELDATECVariableManager.Instance;
            variables.TP_BARCODE_ValueChangeFlag = variables.TP_DATETIME_ValueChangeFlag = 0;
            variables.ValueUpdateRequestEventHandler(nameof(ClassType.TP_BARCODE), 3, "ABC", true);
            variables.ValueUpdateRequestEventHandler(nameof(ClassType.TP_TIME_DATE), 2, "123456789", true);
            // Each index sets one bit, 1 << (index − 1): barcode 3 gives 0x04 and time 2 gives
            // 0x02. The same bit in request byte 3 or 4 asks for that value. The reply is a 6-byte
            // header and one 50-byte barcode or one 9-byte time.
            Assert.Equal(0x04, variables.TP_BARCODE_ValueChangeFlag);
            Assert.Equal(0x02, variables.TP_DATETIME_ValueChangeFlag);

            Send(new byte[] { 0x7C, 0, 0, 0x04, 0, 0 });
            Assert.Equal("ABC", Latin1.GetString(Receive(6 + 50), 6, 50).TrimEnd('\0'));
            Send(new byte[] { 0x7C, 0, 0, 0, 0x02, 0 });
            Assert.Equal("123456789", Latin1.GetString(Receive(6 + 9), 6, 9));
        }

        void WriteVariables(ClassType classType, int count)
        {
            // The mapping class is the type named after classType in TP_IN's namespace. Its file
            // path comes from the static ExecutorFilePathBuilder method "Get" + classType +
            // "FilePath". A class type with no such type or method fails here with an exception.
            // Indexes run from 1 to count.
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
            // socat makes two linked raw pseudo-terminals with echo off and links them at the two
            // paths. The test waits up to 5 s for both links to appear.
            _socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + executorEnd + " pty,raw,echo=0,link=" + controllerEnd) { UseShellExecute = false });
            Assert.True(WaitFor(() => File.Exists(executorEnd) && File.Exists(controllerEnd)));
            // A buffer size of 1 turns off FileStream buffering, so each Send reaches the terminal
            // at once. The separate read and write streams let both directions be used
            // independently.
            _controllerIn = new FileStream(controllerEnd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _controllerOut = new FileStream(controllerEnd, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            CommunicationHelperManager.Instance.UpdateCommunicationTypeInfo(new CommunicationTypeInfo { CommPortName = executorEnd, CommBaudRate = 9600 });
            // The port name is given to the manager before Initialize opens it.
            CommunicationHelperManager.Instance.Initialize();
        }

        void Send(byte[] frame)
        {
            _controllerOut.Write(frame, 0, frame.Length);
            _controllerOut.Flush();
        }

        byte[] Receive(int count)
        {
            byte[] buffer = new byte[count];
            // Read may return fewer bytes than asked for, so the loop keeps reading until count
            // bytes have arrived. It runs as a task, so a missing reply fails the test after the
            // 5-second wait instead of blocking it.
            var read = Task.Run(() => { for (int total = 0; total < count; total += _controllerIn.Read(buffer, total, count - total)) { } });
            Assert.True(WaitFor(() => read.IsCompleted));
            return buffer;
        }

        static bool WaitFor(Func<bool> condition)
        {
            // The condition is polled every 20 ms for up to 5 s. It is checked once more at the
            // end, so a condition that became true during the last sleep still passes.
            for (var watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 5000; Thread.Sleep(20))
                if (condition())
                    return true;
            return condition();
        }
    }
}
