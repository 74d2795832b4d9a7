/*
 * Pushes a table of values into a named shared memory area used by another application and reads
 * back that application's answer. The constructor builds two 32-row collections bound to the
 * grids, binds the status text, and tries to map the memory and open the request and
 * acknowledgement events. If that mapping failed, the click handler retries it. A request goes out
 * only when byte 0 of the view is non-zero. The read-only rows are then copied in, the request
 * event is set and the thread waits up to ACK_TIMEOUT for the acknowledgement. Finally the write-only rows are
 * copied back into their bound rows.
 */
namespace SpecialMemoryClient
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window, INotifyPropertyChanged
  {
        #region Constants
        /// <summary>
        /// Milliseconds a request waits for the acknowledgement event.
        /// </summary>
        const UInt32 ACK_TIMEOUT = 5000;

        /// <summary>
        /// Result of wait for single object when the event is signalled.
        /// </summary>
        const Int32 WAIT_OBJECT_0 = 0;

        /// <summary>
        /// Constant for global event of wait for single object access.
        /// </summary>
        const uint EVENT_ALL_ACCESS = 0x1F0003;

        /// <summary>
        /// Special memory name
        /// </summary>
        private const string SPECIAL_MEMORY_NAME = "Global\\IASS_EMDP_Special_Memory";

        /// <summary>
        /// EMDP special variable internal request name
        /// </summary>
        private const string SPL_REQ_EVENT_NAME = @"Global\IASS_EMDP_Spl_Req_Event";

        /// <summary>
        /// EMDP special variable internal ack name
        /// </summary>
        private const string SPL_ACK_EVENT_NAME = @"Global\IASS_EMDP_Spl_Ack_Event";

        /// <summary>
        /// EMDP total special variables that are readonly
        /// </summary>
        public const int TOTAL_SPL_READ_VARIABLES = 32;

        /// <summary>
        /// EMDP total special varialbes which EMDP application can write to and read
        /// </summary>
        public const int TOTAL_SPL_WRITE_VARIABLES = 32;

        /// <summary>
        /// Starting generic name index for EMDP write only variables
        /// </summary>
        public const int EMDP_WRITE_ONLY_GENERIC_NAME_START_INDEX = 33;

        /// <summary>
        /// EMDP size of the special memory
        /// </summary>
        private const int SPECIAL_MEMORY_SIZE = 577;

        /// <summary>
        /// EMDP special variable offset(flag) in memory
        /// </summary>
        private const int EMDP_READ_ONLY_FLAG_START_OFFSET = 1;

        /// <summary>
        /// EMDP special variable offset(integer) in memory
        /// </summary>
        private const int EMDP_READ_ONLY_INT_START_OFFSET = 65;

        /// <summary>
        /// EMDP special variable offset(real) in memory
        /// </summary>
        private const int EMDP_READ_ONLY_REAL_START_OFFSET = 321;

        /// <summary>
        /// EMDP special variable offset(flag) in memory
        /// </summary>
        private const int EMDP_WRITE_ONLY_FLAG_START_OFFSET = /*33*/TOTAL_SPL_READ_VARIABLES + 1;

        /// <summary>
        /// EMDP special variable offset(integer) in memory
        /// </summary>
        private const int EMDP_WRITE_ONLY_INT_START_OFFSET = /*193*/EMDP_READ_ONLY_INT_START_OFFSET + 128;

        /// <summary>
        /// EMDP special variable offset(real) in memory
        /// </summary>
        private const int EMDP_WRITE_ONLY_REAL_START_OFFSET = /*449*/EMDP_READ_ONLY_REAL_START_OFFSET + 128;

        #endregion // Constants

        #region Private member variables

        /// <summary>
        /// EMDP read only shared variable collection
        /// </summary>
        private ObservableCollection<SharedVariable> _EMDPReadOnlySharedVariables;

        /// <summary>
        /// EMDP shared variables collection
        /// </summary>
        private ObservableCollection<SharedVariable> _EMDPWriteOnlySharedVariables;

    #endregion

        #region Dll Imports

        /// <summary>
        /// Dll Import for open file mapping
        /// </summary>
        /// <param name="dwDesiredAccess">Read/write/full rights mask</param>
        /// <param name="bInheritHandle">BInherit</param>
        /// <param name="lpName">Key</param>
        /// <returns>File handle</returns>
        [DllImport("kernel32.dll", SetLastError = true)]
    static extern IntPtr OpenFileMapping(FileRights dwDesiredAccess, bool bInheritHandle, string lpName);

    /// <summary>
    /// Dll Import for map view of file
    /// </summary>
    /// <param name="hFileMappingObject">File handle</param>
    /// <param name="dwDesiredAccess">Read/write/full rights mask</param>
    /// <param name="dwFileOffsetHigh">HigFileOffset</param>
    /// <param name="dwFileOffsetLow">LowFileOffset</param> 
    /// <param name="dwNumberOfBytesToMap">No of btes to map</param>
    /// <returns>File location</returns>
    [DllImport("kernel32.dll", SetLastError = true)]
    static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, FileRights dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

    /// <summary>
    /// Dll Import for unmap
    /// </summary>
    /// <param name="map">File location</param>
    /// <returns>True if unmapped succesfully</returns>
    [DllImport("Kernel32.dll")]
    static extern bool UnmapViewOfFile(IntPtr map);

    /// <summary>
    /// Dll Import for close handle
    /// </summary>
    /// <param name="hObject">File location</param>
    /// <returns>Success/Failure</returns>
    [DllImport("kernel32.dll")]
    static extern Int32 CloseHandle(IntPtr hObject);

        /// <summary>
        /// Dll Import for wait for single object
        /// </summary>
        /// <param name="handle">Wait event handle</param>
        /// <param name="milliseconds">Wait for HMI response if it is already writing to memory</param>
        /// <returns>Event has been signalled</returns>
        [DllImport("kernel32", SetLastError = true, ExactSpelling = true)]
        internal static extern Int32 WaitForSingleObject(IntPtr handle, uint milliseconds);

        /// <summary>
        /// Dll Import for SetEvent
        /// </summary>
        /// <param name="hEvent">Event handle</param>
        /// <returns>True if Event set success</returns>
        [DllImport("kernel32.dll")]
        static extern bool SetEvent(IntPtr hEvent);

        /// <summary>
        /// Dll Import for ResetEvent
        /// </summary>
        /// <param name="hEvent">Event handle</param>
        /// <returns>True if reset success</returns>
        [DllImport("kernel32.dll")]
        static extern bool ResetEvent(IntPtr hEvent);

        /// <summary>
        /// Dll Import for open event
        /// </summary>
        /// <param name="dwDesiredAccess">Event desired access</param>
        /// <param name="bInheritHandle">File handle inherit</param>
        /// <param name="lpName">Event Name</param>
        /// <returns>Returns the event handle</returns>
        [DllImport("Kernel32.dll", SetLastError=true)]
        static extern IntPtr OpenEvent(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, string lpName);
        
        #endregion PInvokes

        #region Properties
        /// <summary>
        /// Special variable State
        /// </summary>
        private string _ActiveState = string.Empty;
        /// <summary>
        /// Bound to the status text block and only ever set to "Active" or "Inactive", by
        /// BindActiveState and IsSharedMemoryActive.
        /// </summary>
        public string ActiveState
        {
            get { return _ActiveState; }
            set
            {
                this.NotifyPropertyChanged(ref _ActiveState, value, "ActiveState");
            }
        }
        #endregion // Properties

        #region Private member variables

        /// <summary>
        /// Whether shared memory for sending request to EMDP is opened or not
        /// </summary>
        private bool _IsSharedMemoryOpened = false;

        /// <summary>
        /// Raised by NotifyPropertyChanged; the ActiveState binding on tblkStatus listens to it to
        /// refresh its text.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Special memory base location pointer
        /// </summary>
        private IntPtr _SpecialMemoryBaseLocPointer = IntPtr.Zero;

        /// <summary>
        /// Request Event Handle
        /// </summary>
        private IntPtr _HRequestEvent = IntPtr.Zero;

        /// <summary>
        /// Ack Event Handle
        /// </summary>
        private IntPtr _HAckEvent = IntPtr.Zero;

        #endregion // Private member variables

        #region Constructors

        /// <summary>
        /// Constructor for main window 
        /// </summary>
        public MainWindow()
        {
            // Must run before Init, which sets ItemsSource and a binding on controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.Init();
    }

        #endregion

        #region Init

        /// <summary>
        /// Do all initialization
        /// </summary>
        private void Init()
        {
            // The collections and grids are filled before the memory is mapped, so both grids show
            // 32 zeroed rows each even when mapping fails.
            BindActiveState();
            InitEMDPReadOnlySharedVariables();
            InitEMDPWriteOnlySharedVariables();
            InitSpecialMemory();
    }

        private void BindActiveState()
        {
            // Starts as Inactive and changes only when IsSharedMemoryActive reads byte 0 during a
            // click.
            ActiveState = "Inactive";
            Binding contentBinding = new Binding("ActiveState");

            // The source is set explicitly, so the binding resolves against this window rather
            // than against any inherited DataContext.
            contentBinding.Source = this;
            tblkStatus.SetBinding(TextBlock.TextProperty, contentBinding);
        }

        private void InitEMDPReadOnlySharedVariables()
        {
            // A new collection is built here, and the grid is bound to it below.
            _EMDPReadOnlySharedVariables = new ObservableCollection<SharedVariable>();
            // Generic names run 1 to 32, and a row's position (name minus 1) selects its slots
            // when copying. Row 0 fills flag byte 1, the int at 65 and the real at 321, and row 5
            // fills byte 6, the int at 65 + 5*4 = 85 and the real at 341.
            for (int counter = 1; counter <= MainWindow.TOTAL_SPL_READ_VARIABLES; counter++)
            {
                SharedVariable variable = new SharedVariable { GenericName = counter, FlagVal = 0, IntVal = 0, RealVal = 0 };
                _EMDPReadOnlySharedVariables.Add(variable);
            }
            dgEMDPReadOnlySharedVariables.ItemsSource = _EMDPReadOnlySharedVariables;
        }

        private void InitEMDPWriteOnlySharedVariables()
        {
            _EMDPWriteOnlySharedVariables = new ObservableCollection<SharedVariable>();
            // Generic names run 33 to 64 (32 + 32), matching the write-only slots that
            // ReadEMDPWriteOnlySplVarFromSharedMemory fills by position 0 to 31.
            int endingCount = MainWindow.TOTAL_SPL_READ_VARIABLES + MainWindow.TOTAL_SPL_WRITE_VARIABLES;
            for (int counter = MainWindow.EMDP_WRITE_ONLY_GENERIC_NAME_START_INDEX; counter <= endingCount; counter++)
            {
                SharedVariable variable = new SharedVariable { GenericName = counter, FlagVal = 0, IntVal = 0, RealVal = 0 };
                _EMDPWriteOnlySharedVariables.Add(variable);
            }
            dgEMDPWriteOnlySharedVariables.ItemsSource = _EMDPWriteOnlySharedVariables;
        }

        private void InitSpecialMemory()
        {
            // Only opens an existing mapping. If the other application has not created it, this
            // returns zero and nothing is marked opened, so the click handler tries again on the
            // next press.
            IntPtr pMemoryMap = MainWindow.OpenFileMapping(FileRights.ReadWrite, false, MainWindow.SPECIAL_MEMORY_NAME);
            if (pMemoryMap != IntPtr.Zero)
            {
                // A size of 0 maps the whole mapping from offset 0, so every offset constant is
                // relative to this base pointer.
                _SpecialMemoryBaseLocPointer = MainWindow.MapViewOfFile(pMemoryMap, FileRights.ReadWrite, 0, 0, 0);
                if (_SpecialMemoryBaseLocPointer != IntPtr.Zero)
                {
                    // Both events are opened by name in the global namespace, so, like the
                    // mapping, they must already have been created by the other application.
                    _HRequestEvent = MainWindow.OpenEvent(EVENT_ALL_ACCESS, false, MainWindow.SPL_REQ_EVENT_NAME);
                    _HAckEvent = MainWindow.OpenEvent(EVENT_ALL_ACCESS, false, MainWindow.SPL_ACK_EVENT_NAME);
                    // Set only here. Once it is true, the click handler never calls
                    // InitSpecialMemory again.
                    _IsSharedMemoryOpened = _HRequestEvent != IntPtr.Zero && _HAckEvent != IntPtr.Zero;
                    if (!_IsSharedMemoryOpened)
                    {
                        if (_HRequestEvent != IntPtr.Zero) MainWindow.CloseHandle(_HRequestEvent);
                        if (_HAckEvent != IntPtr.Zero) MainWindow.CloseHandle(_HAckEvent);
                        _HRequestEvent = IntPtr.Zero;
                        _HAckEvent = IntPtr.Zero;
                        MainWindow.UnmapViewOfFile(_SpecialMemoryBaseLocPointer);
                        _SpecialMemoryBaseLocPointer = IntPtr.Zero;
                    }
                }
                if (!_IsSharedMemoryOpened)
                {
                    MainWindow.CloseHandle(pMemoryMap);
                }
            }
        }
        /// <summary>
        /// Writes each read-only column as one contiguous block in collection order: 32 flag bytes
        /// at 1..32, 32 ints at 65..192 and 32 floats at 321..448. The row order must therefore
        /// stay 1 to 32.
        /// </summary>
        private void WriteEMDPReadOnlySplVarInSharedMemory()
        {
            //Copy Flag value
            byte[] flagVals = _EMDPReadOnlySharedVariables.Select(x => x.FlagVal).ToArray();
            Marshal.Copy(flagVals, 0, _SpecialMemoryBaseLocPointer + MainWindow.EMDP_READ_ONLY_FLAG_START_OFFSET, flagVals.Length);

            //Copy Int value
            int[] intVals = _EMDPReadOnlySharedVariables.Select(x => x.IntVal).ToArray();
            // Marshal.Copy counts elements, not bytes, so 32 ints fill 128 bytes and end at 192,
            // just before the write-only ints at 193.
            Marshal.Copy(intVals, 0, _SpecialMemoryBaseLocPointer + MainWindow.EMDP_READ_ONLY_INT_START_OFFSET, intVals.Length);

            //Copy real value
            float[] realVals = _EMDPReadOnlySharedVariables.Select(x => x.RealVal).ToArray();
            // Floats are copied as 4-byte singles, so 32 of them fill 321..448, ending just before
            // the write-only reals at 449.
            Marshal.Copy(realVals, 0, _SpecialMemoryBaseLocPointer + MainWindow.EMDP_READ_ONLY_REAL_START_OFFSET, realVals.Length);
        }

        /// <summary>
        /// Reads the three write-only blocks at 33..64, 193..320 and 449..576 into arrays, then
        /// assigns them to rows by position. Each setter raises a change only when the value
        /// differs, and that refreshes the bound grid cells.
        /// </summary>
        private void ReadEMDPWriteOnlySplVarFromSharedMemory()
        {
            //Copy Flag value
            byte[] flagVals = new byte[MainWindow.TOTAL_SPL_WRITE_VARIABLES];
            // Starts at 33, the byte after the last read-only flag at 32.
            Marshal.Copy(_SpecialMemoryBaseLocPointer + MainWindow.EMDP_WRITE_ONLY_FLAG_START_OFFSET, flagVals, 0, flagVals.Length);

            //Copy Int value
            int[] intVals = new int[MainWindow.TOTAL_SPL_WRITE_VARIABLES];
            Marshal.Copy(_SpecialMemoryBaseLocPointer + MainWindow.EMDP_WRITE_ONLY_INT_START_OFFSET, intVals, 0, intVals.Length);

            //Copy real value
            float[] realVals = new float[MainWindow.TOTAL_SPL_WRITE_VARIABLES];
            Marshal.Copy(_SpecialMemoryBaseLocPointer + MainWindow.EMDP_WRITE_ONLY_REAL_START_OFFSET, realVals, 0, realVals.Length);

            // Index 0 here is generic name 33, the first row built by
            // InitEMDPWriteOnlySharedVariables.
            for (int counter = 0; counter < MainWindow.TOTAL_SPL_WRITE_VARIABLES; counter++)
            {
                _EMDPWriteOnlySharedVariables[counter].FlagVal = flagVals[counter];
                _EMDPWriteOnlySharedVariables[counter].IntVal = intVals[counter];
                _EMDPWriteOnlySharedVariables[counter].RealVal = realVals[counter];
            }
        }

        /// <summary>
        /// Reads byte 0 of the view, which lies outside both variable ranges, as the other
        /// application's active flag; any non-zero value counts as active. It also sets ActiveState
        /// on every call, so the status text refreshes with each click.
        /// </summary>
        private bool IsSharedMemoryActive()
        {
            bool isEmdpApplicationActive = false;
            byte flagVal = Marshal.ReadByte(_SpecialMemoryBaseLocPointer);
            if (flagVal != 0)
            {
                isEmdpApplicationActive = true;
                ActiveState = "Active";
            }
            else
            {
                isEmdpApplicationActive = false;
                ActiveState = "Inactive";
            }

            return isEmdpApplicationActive;
        }

        #endregion // Init

        #region Event handlers

        private void btnSendRequest_Click(object sender, RoutedEventArgs e)
        {
            // Retries the mapping on each click until it succeeds, so this tool can be started
            // before the other application.
            if (!_IsSharedMemoryOpened)
            {
                this.InitSpecialMemory();
            }

            if (_IsSharedMemoryOpened)
            {
                bool isEmpdActive = this.IsSharedMemoryActive();
                if (isEmpdActive)
                {
                    // The order matters. Values must be in memory before the request is signalled,
                    // and the read-back must wait for the acknowledgement, or it would see the
                    // previous contents.
                    WriteEMDPReadOnlySplVarInSharedMemory();
                    SetEvent(_HRequestEvent);
                    // The wait ends when the acknowledgement event is signalled or after
                    // ACK_TIMEOUT milliseconds, so an application that never acknowledges cannot
                    // hang the click handler.
                    if (WaitForSingleObject(_HAckEvent, ACK_TIMEOUT) != WAIT_OBJECT_0)
                    {
                        MessageBox.Show("EMDP application did not acknowledge the request. Request cannot be processed!!");
                        return;
                    }
                    ReadEMDPWriteOnlySplVarFromSharedMemory();
                    MessageBox.Show("Request has been processed!!");
                }
                else
                {
                    // Byte 0 was zero, so nothing is written or signalled and the shared memory is
                    // left as it was.
                    MessageBox.Show("EMDP application doesn't have a project open in Run mode. Request cannot be processed!!");
                }
            }
            else
            {
                // Reached when the mapping, the view or the events still cannot be opened after
                // the retry above.
                MessageBox.Show("EMDP application shared memory for writing is not initialized. Request cannot be processed!!");
            }
        }

        #endregion

        /// <summary>
        /// Assigns the field and raises PropertyChanged only when the value changes under
        /// object.Equals, so setting the same string again raises nothing.
        /// </summary>
        public void NotifyPropertyChanged<T>(ref T field, T value, string propertyName)
        {
            if (!object.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }  

        /// <summary>
        /// Access rights for the file mapping
        /// </summary>
        private enum FileRights : uint
        {
            /// <summary>
            /// These values are passed as the access mask to OpenFileMapping and MapViewOfFile.
            /// ReadWrite is 4 | 2, read and write combined.
            /// </summary>
            Read = 4,
            Write = 2,
            ReadWrite = 6
        }
    }
}
