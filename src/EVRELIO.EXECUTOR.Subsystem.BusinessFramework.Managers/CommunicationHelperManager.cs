/*
 * Polls a serial link through CommunicationAgent every 30 ms and decodes each received frame by
 * its first byte into variable updates on WELDATECVariableManager. It also answers device requests
 * with reply frames and tracks whether the link is alive. The timer callback reads all pending
 * messages, updates the connection state from whether anything arrived, and passes each message to
 * SerialRecvMsg. Replies from SerialRecvPswdMsg, SerialRecvValueRequestMsg and
 * SerialRecvCompleteMsg are written back through the same agent. logDataFromPC and the four
 * value-change flags are shared between incoming frames and outgoing replies. Initialize must run
 * before Dispose, since only Initialize creates the timer.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Timers;
using EVRELIO.EXECUTOR.Communication;
using EVRELIO.EXECUTOR.Communication.Structs;
using EVRELIO.EXECUTOR.PL.Controls;
using EVRELIO.EXECUTOR.Utility;
using EVRELIO.EXECUTOR.Utility.Constants;
using EVRELIO.WELDATEC.Common.CommunicationEncoding;
using System;
using System.Collections.Generic;
using System.Linq;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers
{
    /// <summary>
    /// Single shared instance, reached through Instance. Connection state is published through
    /// INotifyPropertyChanged so bindings can follow IsConnected.
    /// </summary>
    public class CommunicationHelperManager : INotifyPropertyChanged
    {
        #region Private Member
        private SerialPort serialPort;
        /// <summary>
        /// Timer ticks counted while disconnected. At 2000 ticks, nominally 60 seconds at 30 ms
        /// each, the reconnect prompt is shown and the count restarts.
        /// </summary>
        private int recvCountConnect = 0;
        /// <summary>
        /// Polling timer, created and started only in Initialize.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// 32-bit value taken big-endian from 0x7D frames. It is echoed back little-endian in the
        /// next 0xAB reply and reset to 0 by GetUpdatedLogDataFromStart.
        /// </summary>
        private int logDataFromPC = 0;
        private bool m_ConnState;
        /// <summary>
        /// Consecutive polls that returned no messages. It is reset to 0 by any poll that returns
        /// data.
        /// </summary>
        private int NoResonpseCountForDisConnect = 0;
        /// <summary>
        /// Armed when a heartbeat reports status 0. The network error is then shown once on the
        /// next nonzero status, and the flag is disarmed until status returns to 0.
        /// </summary>
        private bool _isFirstNetworkErrorAlarm = false;
        /// <summary>
        /// Reentrancy guard for timer_Elapsed: 1 while a tick is being processed, 0 otherwise.
        /// </summary>
        private int timerBusy = 0;
        #endregion
        #region INotifyPropertyChanged implemntation - Is Connected

        /// <summary>
        /// This event is raised when PropertyChanged set is called
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsConnected
        {
            get { return this.m_ConnState; }
            set
            {
                // PropertyChanged is raised only on a real change, so repeated sets from every
                // timer tick do not flood listeners.
                if (this.m_ConnState != value)
                {
                    this.m_ConnState = value;
                    OnPropertyChanged("IsConnected");
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationHelperManager"/> class.
        /// </summary>
        private CommunicationHelperManager()
        {
        }
        #endregion
        #region OnPropertyChanged
        /// <summary>
        /// This function is called to raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName">PropertName associated with the event.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Without subscribers the event is not raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region Instance
        private static CommunicationHelperManager moInstance;

        /// Gets the singleton instance for the CommunicationHelperManager class.
        public static CommunicationHelperManager Instance
        {
            get
            {
                // Created lazily on first access. The constructor is private, so this is the only
                // way to get an instance.
                if (moInstance == null)
                    moInstance = new CommunicationHelperManager();

                return moInstance;
            }
        }
        #endregion
        #region Initialize

        /// This function starts the timer and opens the communication port
        public void Initialize()
        {
            ///* Initialize Timer. */
            timer = new System.Timers.Timer(30);
            // The handler is attached before Start, so the first tick already reaches
            // timer_Elapsed. The timer keeps firing every 30 ms even if the port below is not
            // opened.
            timer.Elapsed += timer_Elapsed;
            timer.Start();

            // The port is opened only when a port name and a nonzero baud rate are configured.
            // Otherwise the user is warned, and no open is attempted until Initialize runs again.
            if (CommunicationAgent.Instance.CommunicationInfo.CommPortName != string.Empty && CommunicationAgent.Instance.CommunicationInfo.CommPortName != ""
                && CommunicationAgent.Instance.CommunicationInfo.CommBaudRate != 0)
                CommunicationAgent.Instance.Open();
            else
                ShowCommunicationSettingWarning();
        }

        /// Kept apart from Initialize, which then names no WPF type: a host without WPF can open the link.
        private static void ShowCommunicationSettingWarning()
        {
            // Modal warning owned by the application's main window, with a single YES button as
            // default.
            ExecutorMessageBox.ShowMessage(LocalizationManager.GetString("LID_String_0"),
                LocalizationManager.GetString("LID_Prop_CommunicationSetting"),
                LocalizationManager.GetString("LID_Alert_ReConfigCommSetting"),
                MessageBoxButtons.YES,
                MessageBoxImage.Warning,System.Windows.Application.Current.MainWindow,DefaultMessageBoxButton.Button1);
        }


        #endregion

        #region Timer Event

        /// This event is fired on every Timer interval
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Atomically sets the guard from 0 to 1. If a previous tick still holds it, this tick
            // is dropped rather than run in parallel on another thread-pool thread.
            if (System.Threading.Interlocked.CompareExchange(ref timerBusy, 1, 0) != 0)
                return;
            // The finally block releases the guard even when reading or decoding throws, so later
            // ticks are not locked out.
            try
            {
            ///* Get the Recieved Data. */
            List<string> list = CommunicationAgent.Instance.Read();

            ///* Check Connection Status. */
            if (list.Count() == 0)
            {
                // 16 consecutive empty polls, about 480 ms at 30 ms, mark the link lost.
                this.NoResonpseCountForDisConnect++;
                // This branch fires only on the transition from connected to disconnected, so the
                // error box appears once per loss and not on every later tick.
                if (this.NoResonpseCountForDisConnect >= 16 && this.IsConnected == true)
                {
                    this.IsConnected = false;
                    MessageManager.Instance.ShowMessageBoxForError(MessageManager.Instance.CommunicationErrorEntity);
                }
            }
            else
            {
                // Any message at all counts as proof the link is alive.
                this.IsConnected = true;
                this.NoResonpseCountForDisConnect = 0;
            }

            ///* Send Connection Message. */
            if (IsConnected == false)
            {
                // Counting runs only while disconnected, so the reconnect prompt repeats every
                // 2000 ticks until data arrives again.
                recvCountConnect++;
                if (recvCountConnect >= 2000)
                {
                    recvCountConnect = 0;
                    MessageManager.Instance.ShowMessageBoxForReconnect(MessageManager.Instance.ReconnectEntity);
                }
            }
            else
            {
                recvCountConnect = 0;
            }

            ///* Process each command in data. */
            foreach (string cmd in list)
                SerialRecvMsg(cmd);
            }
            finally
            {
                // Releases the reentrancy guard for the next tick.
                System.Threading.Interlocked.Exchange(ref timerBusy, 0);
            }
        }

        /// <summary>
        /// Get the available com port status
        /// </summary>
        /// <returns>true if com port available</returns>
        public bool CheckComportAvailable()
        {
            string commPort = CommunicationAgent.Instance.CommunicationInfo.CommPortName;
            // The check uses an exact, case-sensitive match against the names the OS currently
            // reports.
            return SerialPort.GetPortNames().Contains(commPort);
        }

        #endregion
        #region Received Data

        /// <summary>
        /// This function is called to process the communication data.
        /// </summary>
        /// <param name="message"></param>
        private void SerialRecvMsg(string message)
        {

            int i, j, k;

            // The buffer is sized to one byte per character, so every handler below indexes data
            // and message with the same offsets.
            byte[] data = new byte[message.Length];
            ApplicationEncoding.GetBytes(message, 0, message.Length, data, 0);

            if (data.Length == 0)
                return;

            // The first byte selects the frame type. An unknown type falls through the switch and
            // is ignored.
            byte cmd = data[0];

            switch (cmd)
            {
                /************************
                       String Command
                ************************/
                case 0x31:
                    {
                        // Layout: command, address, then text ending at the first NUL. For
                        // example, "1", 0x05, "ABC", NUL gives endIndex 5, size 3 and text "ABC".
                        if (data.Length < 2)
                            break;
                        byte address = data[1];
                        // The first NUL anywhere in the message is used. If it sits at index 0 or
                        // 1, size becomes negative and the frame is dropped at the check below.
                        int endIndex = message.IndexOf("\0");
                        int size = endIndex - 2;
                        // Without a NUL, up to 50 characters are taken. The Math.Min below clips
                        // this to what the message actually holds after the two header bytes.
                        if (-1 == endIndex) size = 50;
                        size = Math.Min(size, message.Length - 2);
                        if (size < 0)
                            break;
                        string value = message.Substring(2, size);
                        //pad extra  space if value size is lesser than 50
                        value = value.PadRight(50, '\0');
                        // The raw address byte is used as the variable index, with no +1
                        // adjustment.
                        WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DINT_INTVARS, address, value);
                        break;
                    }

                /***********************
                    Time Data
                ***********************/
                case 0x34:
                    {
                        // Layout: command, address, first field in bytes 2-4, second field in
                        // bytes 5-7 (each 24-bit big-endian), sign in byte 8, result in byte 9.
                        if (data.Length < 10)
                            break;
                        byte address = data[1];
                        
                        string value = string.Empty;
                        // A sign byte of 0x02 prefixes the whole text with "-".
                        if (data[8] == 0x02)
                        {
                            value += "-";
                        }

                        int hour = 0;
                        hour = data[2];
                        hour <<= 8;
                        hour |= data[3];
                        hour <<= 8;
                        hour |= data[4];
                        // Only zero is zero-padded. For example, bytes 00 00 0C and 00 00 1E give
                        // "12:30", 0 and 5 give "00:5", and 0 and 0 give "00:00".
                        value += hour == 0 ? hour.ToString("00") : hour.ToString();
                        value += ":";

                        int min = 0;
                        min = data[5];
                        min <<= 8;
                        min |= data[6];
                        min <<= 8;
                        min |= data[7];
                        value += min == 0 ? min.ToString("00") : min.ToString();

                        byte result = data[9];

                        // A nonzero result shows an error box, but the value is still stored
                        // below.
                        if (result != 0)
                            MessageManager.Instance.ShowMessageBoxForError(MessageManager.Instance.SerialCommunicationErrorEntity);
                        // Unlike the string frames, the time variable index is the address plus 1.
                        WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DTIME_TIMEVARS, address + 1, value);
                        break;
                    }

                /********************
                        Error Data
                ********************/
                case 0x50:
                    {
                        // Needs bytes up to index 1252, because the bit field is read backwards
                        // from the last of them.
                        if (data.Length < 1253)
                            break;
                        byte result = data[1];
                        byte reserved = data[2];   // not used
                        int errCode = 0;
                        bool matchedFlag = false;
                        //size of error has been considered as 100 . need to modify for supporting error code more than 800.                     
                        for (k = 0; k < 100; k++)
                        {
                            byte ss = data[1252 - k];
                            for (j = 0; j < 8; j++)
                            {
                                if ((ss & (1 << j)) != 0)
                                {
                                    errCode = k * 8 + j + 1;
                                    matchedFlag = true;
                                    break;
                                }
                            }

                            if (matchedFlag)
                            {
                                // Only the lowest set code is stored, and the return ends
                                // processing of this message. A field with no bit set leaves the
                                // error variable untouched.
                                WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DERROR_VARS, 1, errCode.ToString());
                                return;
                            }
                        }
                        break;
                    }
                /*********************
                    HeartBeat Data
                *********************/
                case 0x52:
                    {
                        // Layout: inputs in bytes 3-4, outputs in 5-6, lamps in 7-38, connection
                        // bits in 39-46, interlock in 47-49, ladder in 51-53, status in 54.
                        if (data.Length < 55)
                            break;
                        List<bool> list_inputStatus = new List<bool>(Enumerable.Repeat(false, 16));
                        List<bool> list_outputStatus = new List<bool>(Enumerable.Repeat(false, 16));
                        List<bool> list_touchLampStatus = new List<bool>(Enumerable.Repeat(false, 256));
                        List<bool> list_connectionStatus = new List<bool>(Enumerable.Repeat(false, 8 * 8));

                        byte result = data[1];
                        byte reserved1 = data[2];   // not used

                        ///* Get Input Status. */
                        for (i = 0; i < 32; i++)
                        {
                            if (i < 2)
                            {
                                byte inputHiStatus = data[3 + i];   // input0 ~ 7. Upto input 8 ~ 15;
                                byte outputHiStatus = data[5 + i];   // output0 ~ 7. upto output 8 ~ 15

                                for (k = 0; k < 8; k++)
                                {
                                    int index = 8 * i + k;

                                    // Bit k of byte i is item 8*i+k. For example, data[3] = 0x05
                                    // sets inputs 1 and 3 (1-based) to "true".
                                    list_inputStatus[index] = (inputHiStatus & (1 << k)) != 0 ? true :  /* input is enabled  */ false;
                                    list_outputStatus[index] = (outputHiStatus & (1 << k)) != 0 ? true :  /* output is enabled  */ false;

                                    // Status is stored as lowercase "true" or "false" at a 1-based
                                    // index.
                                    WELDATECVariableManager.Instance.SetValue(TPCommonConstant.BIN_STATUS, index + 1, list_inputStatus[index].ToString().ToLower());
                                    WELDATECVariableManager.Instance.SetValue(TPCommonConstant.BOUT_STATUS, index + 1, list_outputStatus[index].ToString().ToLower());
                                }
                            }

                            // lamp status
                            byte lampStatus = data[7 + i];
                            for (j = 0; j < 8; j++)
                            {
                                int index = 8 * i + j;
                                list_touchLampStatus[index] = (lampStatus & (1 << j)) != 0 ? true : /* lamp is enabled  */ false;
                                WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DLAMP_STATUS, index + 1, list_touchLampStatus[index].ToString().ToLower());
                            }

                            // connection status [connect Server]
                            if (i < 8)
                            {
                                byte connectInfoStatus = data[39 + i];
                                for (k = 0; k < 8; k++)
                                {
                                    int index = 8 * i + k;
                                    list_connectionStatus[index] = (connectInfoStatus & (1 << k)) != 0 ? true : /* upper PLC is connected  */ false;
                                    WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DNET_STATUS, index + 1, list_connectionStatus[index].ToString().ToLower());
                                }
                            }
                        }
                        ///* Tag Nax. */
                        string interlock = string.Empty;
                        // Interlock bytes are joined in descending index order and ladder bytes in
                        // ascending order, each padded to four digits. data[49..47] = 1, 2, 3
                        // gives "0001.0002.0003".
                        interlock += data[49].ToString("0000");
                        interlock += ".";
                        interlock += data[48].ToString("0000");
                        interlock += ".";
                        interlock += data[47].ToString("0000");

                        string ladder = string.Empty;
                        ladder += data[51].ToString("0000");
                        ladder += ".";
                        ladder += data[52].ToString("0000");
                        ladder += ".";
                        ladder += data[53].ToString("0000");

                        ///* Get Touch Index. */
                        byte currStat = data[54];
                        // Both tags are stored together in one variable, separated by a comma.
                        WELDATECVariableManager.Instance.SetValue(TPCommonConstant.WTAG_NAME, 1, interlock + "," + ladder);
                        // Status 0 re-arms the alarm. A nonzero status while armed shows the
                        // network error once and disarms it, so repeated bad heartbeats do not
                        // repeat the box.
                        if (currStat == 0x00)
                            this._isFirstNetworkErrorAlarm = true;

                        if (currStat != 0x00 && this._isFirstNetworkErrorAlarm)
                        {
                            MessageManager.Instance.ShowMessageBoxForError(MessageManager.Instance.NetworkErrorEntity);
                            this._isFirstNetworkErrorAlarm = false;
                        }
                        break;
                    }

                /*************************************
                    Single String Command (50 Bytes)
                *************************************/
                case 0x57:
                    {
                        // Exactly 50 characters after the command byte are stored as they are,
                        // without NUL trimming or padding.
                        if (message.Length < 51)
                            break;

                        string value = message.Substring(1, 50);
                        WELDATECVariableManager.Instance.SetValue(TPCommonConstant.SINT_INTVARS, 1, value);
                        break;
                    }
                /**************************************
                 Arrays of 1 string element (50 Bytes)
                **************************************/
                case 0x59:
                    {
                        // Same parsing as the 0x31 frame, but the result goes to the LIST_INT
                        // collection.
                        if (data.Length < 2)
                            break;
                        int address = data[1];
                        int endIndex = message.IndexOf("\0");
                        int size = endIndex - 2;
                        if (-1 == endIndex) size = 50;
                        size = Math.Min(size, message.Length - 2);
                        if (size < 0)
                            break;
                        string value = message.Substring(2, size);

                        value = value.PadRight(50, '\0');
                        WELDATECVariableManager.Instance.SetValue(TPCommonConstant.LIST_INT, address, value);
                        break;
                    }
                /***********************************
                        Password Check
                ***********************************/
                case 0x7B:
                    SerialRecvPswdMsg();
                    break;
                /***********************************
                        Value Request
                ***********************************/
                case 0x7C:
                    // The five characters after the command byte are the request flags handed to
                    // SerialRecvValueRequestMsg.
                    if (message.Length < 6)
                        break;
                    SerialRecvValueRequestMsg(message.Substring(1, 5));
                    break;
                /***************************************
                        Download Complete Information
                ***************************************/
                case 0x7D:

                    {
                        if (message.Length < 6)
                            break;
                        byte[] bytes = new byte[4];
                        ApplicationEncoding.GetBytes(message, 1, 4, bytes, 0);
                        int value;
                        // Bytes 1-4 form a big-endian 32-bit value. For example, 00 00 01 00 gives
                        // 256.
                        value = data[1];
                        value <<= 8;
                        value |= data[2];
                        value <<= 8;
                        value |= data[3];
                        value <<= 8;
                        value |= data[4];
                        // Kept so that the next 0xAB reply can report this value back.
                        this.logDataFromPC = value;
                        int logCount = message.Length;
                        // The text runs from index 5 to the second-to-last character, since the
                        // last byte is the storage result. For a 20-character message, that is
                        // characters 5 through 18.
                        logCount -= 6;
                        //Read the log data
                        string result = message.Substring(5, logCount);
                        
                        ExecutorUIController.Instance.SaveExecutorSiOSDLogDataToFile(result);

                        byte storageResult = data[message.Length - 1];
                        // Each completed download is acknowledged with the 0xAD frame.
                        SerialRecvCompleteMsg();
                        break;
                    }
                case 0x7E:
                    {
                        // Byte 1 flags groups of integer values and byte 2 flags groups of decimal
                        // values. Each set bit brings 8 values of 3 bytes each.
                        if (data.Length < 3)
                            break;
                        byte result = data[1];

                        byte result1 = data[2];

                        List<int> valueChanged1 = new List<int>(Enumerable.Repeat(0, 8 * 8));
                        List<int> valueChanged2 = new List<int>(Enumerable.Repeat(0, 8 * 8));

                        int counter = 0;
                        int counter2 = 0;
                        int valueIndex = 0;
                        int valueIndex2 = 0;
                        IEnumerable<int> value1 = GetIndexes(result);
                        // The frame is dropped unless every flagged group is fully present: 3
                        // header bytes plus 24 bytes per set bit across both flags.
                        if (data.Length < 3 + (value1.Count() + GetIndexes(result1).Count) * 8 * 3)
                            break;

                        // Groups follow ascending bit order. Flag 0x05 selects groups 0 and 2:
                        // bytes 3-26 fill DINT variables 1-8, and bytes 27-50 fill variables
                        // 17-24.
                        for (i = 0; i < value1.Count(); i++)
                        {
                            counter2 = i * 8 * 3;
                            for (j = 0; j < 8; j++)
                            {
                                counter = 3 + counter2 + 3 * j;

                                valueIndex = value1.ElementAt(i) * 8 + j;

                                byte[] bytes = new byte[3];
                                ApplicationEncoding.GetBytes(message, counter, 3, bytes, 0);
                                valueChanged1[valueIndex] = data[counter];
                                valueChanged1[valueIndex] <<= 8;
                                valueChanged1[valueIndex] |= data[counter + 1];
                                valueChanged1[valueIndex] <<= 8;
                                valueChanged1[valueIndex] |= data[counter + 2];
                                WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DINT_INTVARS, valueIndex + 1, valueChanged1[valueIndex].ToString());
                            }
                        }
                        counter = 0;
                        // The decimal groups start right after the last integer group.
                        int startIndexForData = 3 + (value1.Count() * 8 * 3);
                        counter2 = 0;
                        IEnumerable<int> value2 = GetIndexes(result1);
                        for (k = 0; k < value2.Count(); k++)
                        {
                            counter2 = k * 8 * 3;
                            for (j = 0; j < 8; j++)
                            {
                                counter = startIndexForData + counter2 + 3 * j;

                                valueIndex2 = value2.ElementAt(k) * 8 + j;

                                byte[] bytes = new byte[3];
                                ApplicationEncoding.GetBytes(message, counter, 3, bytes, 0);
                                valueChanged2[valueIndex2] = data[counter];
                                valueChanged2[valueIndex2] <<= 8;
                                valueChanged2[valueIndex2] |= data[counter + 1];
                                valueChanged2[valueIndex2] <<= 8;
                                valueChanged2[valueIndex2] |= data[counter + 2];
                                // Each raw value is scaled by one tenth and shown with two
                                // decimals. For example, 00 04 D2 = 1234 becomes "123.40".
                                string value = (Convert.ToDecimal(valueChanged2[valueIndex2]) / 10M).ToString("0.00");
                                WELDATECVariableManager.Instance.SetValue(TPCommonConstant.DDINT_INTVARS, valueIndex2 + 1, value);
                            }
                        }

                        break;
                    }
                /***********************
                        Com Error
                ***********************/
                case 0xFF:
                    ///* Notify that Error has Occurred. */
                    MessageManager.Instance.ShowMessageBoxForError(MessageManager.Instance.ControllerTypeErrorEntity);
                    break;
            }
        }


        /// <summary>
        /// Outs the bit indexes.
        /// </summary>
        /// <param name="flagFromPC">The flag from pc.</param>
        /// <returns></returns>
        private List<int> GetIndexes(byte flagFromPC)
        {
            List<int> requestedIndexes = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                if ((flagFromPC & (1 << i)) != 0)
                {
                    requestedIndexes.Add(i);
                }
            }
            return requestedIndexes;
        }
        #endregion
        #region Password send
        /// <summary>
        /// This method is called to send the password to the device
        /// </summary>
        private void SerialRecvPswdMsg()
        {
            int i;
            int cnt;
            int j;
            // Reply layout: 0xAB, 32 lock bytes, 4 change flags, 4 log bytes and 5 zero bytes,
            // which is exactly 46 bytes.
            byte[] data = new byte[46];

            cnt = 0;
            data[cnt] = 0xab;
            cnt++;

            ///* Password Data - Button Lock. */
            byte temp1 = 0;
            var KeyLockList = WELDATECVariableManager.Instance.TP_INList;

            // Bit j of lock byte i reflects TP_INList entry 8*i+j equal to ONE, so the list must
            // hold at least 256 entries.
            for (i = 0; i < 32; i++)
            {
                temp1 = 0;
                for (j = 0; j < 8; j++)
                {
                    
                    if (TPCommonConstant.ONE == KeyLockList[8 * i + j].Value)
                    {
                        temp1 |= (byte)(1 << j);
                    }

                }
                data[cnt] = temp1;
                cnt++;
            }

            ///* Password Data - VALUE Change Flag. */
            data[cnt] = WELDATECVariableManager.Instance.TP_INT_ValueChangeFlag;
            cnt++;

            ///* Password Data - VALUE Change Flag. */
            data[cnt] = WELDATECVariableManager.Instance.TP_DECIMAL_ValueChangeFlag;
            cnt++;

            ///* Password Data - VALUE Change Flag. */
            data[cnt] = WELDATECVariableManager.Instance.TP_BARCODE_ValueChangeFlag;
            cnt++;

            ///* Password Data - VALUE Change Flag. */
            data[cnt] = WELDATECVariableManager.Instance.TP_DATETIME_ValueChangeFlag;
            cnt++;

            // The value is sent little-endian, the reverse of the big-endian order in which the
            // 0x7D frame delivered it.
            data[cnt] = (byte)(logDataFromPC);
            cnt++;
            data[cnt] = (byte)(logDataFromPC >> 8);
            cnt++;
            data[cnt] = (byte)(logDataFromPC >> 16);
            cnt++;
            data[cnt] = (byte)(logDataFromPC >> 24);
            cnt++;

            data[cnt] = 0;
            cnt++;
            data[cnt] = 0;
            cnt++;
            data[cnt] = 0;
            cnt++;
            data[cnt] = 0;
            cnt++;
            data[cnt] = 0;
            cnt++;

            ///* Send Password. */
            CommunicationAgent.Instance.Write(data, ((ushort)(cnt)));
        }
      /// <summary>
      /// Returns the lowest set bit position, for example 2 for 0x0C. Input 0 also returns 0, so
      /// callers pass only nonzero flags.
      /// </summary>
      private int GetBitIndex(byte selectedBits)
        {
            int bitIndex = 0;
            for (int position = 0; position < 8; position++)
            {
                if ((selectedBits & (1 << position)) != 0)
                {
                   bitIndex = position;
                   break;
                }
            }
            return bitIndex;
        }
      /// <summary>
      /// Replies with 0xAC, an echo of the five request flags, and the values of one requested
      /// page. Only the first nonzero flag in the order integer, decimal, barcode, date-time is
      /// served per request.
      /// </summary>
      private void SerialRecvValueRequestMsg(string data)
        {
            // A decimal page needs 6 + 32 × 7 = 230 bytes, the largest fixed layout that fits in
            // 236.
            byte[] datatest = new byte[236];
            int counter1 = 0;
            

            byte[] bytes = ApplicationEncoding.GetBytes(data);

            byte int_value_flag = bytes[0];
            byte decimal_value_flag = bytes[1];
            byte barcode_value_flag = bytes[2];
            byte date_time_value_flag = bytes[3];
            byte button_lock = bytes[4];


            datatest[counter1] = 0xac;
            counter1++;
            datatest[counter1] = int_value_flag;
            counter1++;
            datatest[counter1] = decimal_value_flag;
            counter1++;
            datatest[counter1] = barcode_value_flag;
            counter1++;
            datatest[counter1] = date_time_value_flag;
            counter1++;
            datatest[counter1] = button_lock;
            counter1++;
            if (int_value_flag != 0)
            {
                // Each integer page holds 32 variables. Flag 0x06 gives page 1, so variables 32-63
                // are sent as 3 bytes each: 6 + 96 = 102 bytes in all.
                int variableOffset = 32;

                //convert the 8-bit flag to get individual indexes that are affected
                int index = this.GetBitIndex(int_value_flag);

                var intList = WELDATECVariableManager.Instance.TP_INTList;

                // Loop through 32 variables (per Page) ,0*32-31, 1*32-63
                for (int i = 0; i < variableOffset; i++)
                {
                    int varsIndex = (index * variableOffset) + i; /* 0 * 32 ~ 8*32 = 256 */


                    int sendValue = 0;
                    // Indexes 64 and above, empty values and unparsable values are all sent as 0.
                    if (varsIndex < 64 && string.Empty != intList[varsIndex].Value && !int.TryParse(intList[varsIndex].Value, out sendValue))
                    {
                        sendValue = 0;
                    }

                    // Only the low 24 bits go out, big-endian.
                    datatest[counter1] = (byte)(sendValue >> 16);
                    counter1++;
                    datatest[counter1] = (byte)(sendValue >> 8);
                    counter1++;
                    datatest[counter1] = (byte)(sendValue);
                    counter1++;
                }

                // The served bit is cleared from the request's flag: 0x06 becomes 0x04. The stored
                // flag is overwritten with this result.
                WELDATECVariableManager.Instance.TP_INT_ValueChangeFlag = (byte)(int_value_flag ^ (1 << index));

            }
            else if (decimal_value_flag != 0)
            {
                var decimalList = WELDATECVariableManager.Instance.TP_DECIMALList;

                int variableOffset = 32;

                //convert the 8-bit flag to get individual indexes that are affected
                int index = GetBitIndex(decimal_value_flag);

                // Loop through 32 variables (per Page)
                for (int i = 0; i < variableOffset; i++)
                {
                    int varsIndex = (index * variableOffset) + i; /* 0 * 32 ~ 2*32 = 64 */

                    double sendValue = 0;
                    if (varsIndex < 64 && string.Empty != decimalList[varsIndex].Value && !double.TryParse(decimalList[varsIndex].Value, out sendValue))
                    {
                        sendValue = 0;
                    }

                    // -12.345 is sent as whole part 12 (00 00 0C), fraction 34500 (00 86 C4, the
                    // fraction × 100000 rounded) and sign byte 0x02. Positive values and zero get
                    // sign 0x01.
                    int intValue = Convert.ToInt32(Math.Truncate(sendValue));
                    int signOperator = sendValue < 0 ? 1 : 0;
                    intValue = Math.Abs(intValue);
                    var value = sendValue - Math.Truncate(sendValue);
                    int decimalValue = Convert.ToInt32(Math.Abs(value * 100000));
                    datatest[counter1] = (byte)(intValue >> 16);
                    counter1++;
                    datatest[counter1] = (byte)(intValue >> 8);
                    counter1++;
                    datatest[counter1] = (byte)intValue;
                    counter1++;
                    datatest[counter1] = (byte)(decimalValue >> 16);
                    counter1++;
                    datatest[counter1] = (byte)(decimalValue >> 8);
                    counter1++;
                    datatest[counter1] = (byte)decimalValue;
                    counter1++;
                    if (signOperator != 0)
                    {
                        datatest[counter1] = (byte)0x02;
                        counter1++;
                    }
                    else
                    {
                        datatest[counter1] = (byte)0x01;
                        counter1++;
                    }

                }

                WELDATECVariableManager.Instance.TP_DECIMAL_ValueChangeFlag = (byte)(decimal_value_flag ^ (1 << index));
            }
            else if (barcode_value_flag != 0)
            {
                var barCodeList = WELDATECVariableManager.Instance.TP_BARCODEList;
                // Entries per page are the list count divided by 8, with at least 1. Each takes a
                // zero-filled 50-byte block, so at most four fit after the 6-byte header.
                int variableOffset = Math.Max(1, barCodeList.Count() / 8);

                //convert the 8-bit flag to get individual indexes that are affected
                int index = GetBitIndex(barcode_value_flag);

                for (int j = 0; j < variableOffset; j++)
                {
                    int offset = index * variableOffset + j;

                    byte[] barcode = new byte[50];
                    byte[] sendValues = ApplicationEncoding.GetBytes(barCodeList[offset].Value);

                    // A value that encodes to more than 50 bytes makes Array.Copy throw. Shorter
                    // values are followed by zero bytes.
                    Array.Copy(sendValues, 0, barcode, 0, sendValues.Length);

                    Array.Copy(barcode, 0, datatest, counter1, barcode.Length);
                    counter1 = counter1 + barcode.Length;
                }

                WELDATECVariableManager.Instance.TP_BARCODE_ValueChangeFlag = (byte)(barcode_value_flag ^ (1 << index));
            }
            else if (date_time_value_flag != 0)
            {
                var DateTimeCollection = WELDATECVariableManager.Instance.TP_TIME_DATEList;
                // Same paging as the barcode list, but each entry takes a 9-byte block.
                int variableOffset = Math.Max(1, DateTimeCollection.Count() / 8);

                //convert the 8-bit flag to get individual indexes that are affected
                int index = GetBitIndex(date_time_value_flag);

                for (int j = 0; j < variableOffset; j++)
                {
                    int offset = index * variableOffset + j;

                    byte[] date_time = new byte[9];
                    byte[] sendValues = ApplicationEncoding.GetBytes(DateTimeCollection[offset].Value);

                    Array.Copy(sendValues, 0, date_time, 0, sendValues.Length);

                    Array.Copy(date_time, 0, datatest, counter1, date_time.Length);
                    counter1 = counter1 + date_time.Length;
                }

                WELDATECVariableManager.Instance.TP_DATETIME_ValueChangeFlag = (byte)(date_time_value_flag ^ (1 << index));
            }
            // Only the bytes filled so far are sent. If no flag was set, the reply is just the
            // 6-byte header.
            CommunicationAgent.Instance.Write(datatest, (ushort)counter1);
        }
        #endregion
        #region Download Complete

        /// <summary>
        /// This method is called to acknowledge the completed download
        /// </summary>
        private void SerialRecvCompleteMsg()
        {
            // Two-byte acknowledgement: 0xAD followed by 0x00.
            byte[] datasend = new byte[2];

            int counter = 0;
            datasend[counter] = 0xad;
            counter++;

            
            datasend[counter] = 0x00;
            counter++;

            CommunicationAgent.Instance.Write(datasend, Convert.ToUInt16(counter));
        }
        #endregion
        #region Download
        /// <summary>
        /// This function downloads the files from the device
        /// </summary>
        /// <param name="ipAddress">string containing the ip address</param>
        /// <param name="portNumber">string containing the port number</param>
        /// <returns>MemoryStream containing the downloaded files</returns>
        public Stream DownloadCompiledScreenFiles(string ipAddress, string portNumber, string data)
        {
            // Passes the request straight to NetworkProjectDownload and returns its stream to the
            // caller.
            return NetworkProjectDownload.DownloadCompiledScreenFiles(ipAddress, portNumber, data);
        }


        public Stream DownloadProjectConfigurationFile(string ipAddress, string portNumber)
        {
            return NetworkProjectDownload.DownloadProjectConfigurationFile(ipAddress, portNumber);
        }
        #endregion
        #region Disposing Resources

        /// <summary>
        /// This function Disposes Resources
        /// </summary>
        public void Dispose()
        {
            ///* Stop and Dispose Timer. */
            timer.Stop();
            // Must follow Initialize, since the timer is only created there.
            timer.Dispose();

            ///* Close Communication Port. */
            CommunicationAgent.Instance.Close();

            // Setting this last raises PropertyChanged if the link was marked connected.
            this.IsConnected = false;
        }
        #endregion
        #region Update CommunicationTypeInfo

        /// <summary>
        /// This function updates the communication info .
        /// </summary>
        /// <param name="CommunicationInfo">CommunicationInfo class object.</param>
        public void UpdateCommunicationTypeInfo(CommunicationTypeInfo communicationInfo)
        {
            // A new object is built from the three fields, so later edits to the argument do not
            // reach the agent. The port is not reopened here; Initialize reads the new settings.
            CommunicationAgent.Instance.CommunicationInfo = new CommunicationTypeInfo()
            {
                CommType = communicationInfo.CommType,
                CommPortName = communicationInfo.CommPortName,
                CommBaudRate = communicationInfo.CommBaudRate
            };
        }
        #endregion

        public void GetUpdatedLogDataFromStart()
        {
            // The reset comes before the send, so the unsolicited 0xAB reply reports a log
            // position of 0.
            logDataFromPC = 0;
            SerialRecvPswdMsg();
        }
    }
}
