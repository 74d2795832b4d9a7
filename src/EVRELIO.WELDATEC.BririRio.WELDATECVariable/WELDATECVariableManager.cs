/*
 * Holds seventeen sets of named project variables in one shared instance and moves them between
 * memory and per-project files. Each set is a BooleanVariables, IntegerVariables or
 * StringVariables collection. A caller gets the manager through Instance and then fills the sets
 * in one of two ways: CreateWELDATECVaraibles starts every set empty and grows it to the counts in a
 * DefaultVariableCount, while LoadWELDATECVariables reads each set from its file or starts it empty.
 * The per-set Create methods can later grow or trim a single set to a new count. SaveWELDATECVariables
 * writes every set together with a small summary holding its item count, and Dispose clears every
 * set and the shared instance.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.Serializer;
using System;
using System.IO;
using System.Xml.Xsl;

namespace EVRELIO.WELDATEC.BririRio.WELDATECVariable
{
    /// <summary>
    /// Exposes each variable set twice: through a read/write property and through the private field
    /// behind it. The Create, Load, Save and Dispose methods all work on the fields, so a set
    /// assigned through a property is the one they later resize, overwrite, write out or clear.
    /// </summary>
    public class WELDATECVariableManager : ICleanup, IDisposable
    {
        /// <summary>
        /// The single shared manager that Instance hands out. It stays null until the first
        /// Instance access and is set back to null by Dispose, so the next access builds a fresh
        /// manager.
        /// </summary>
        private static WELDATECVariableManager _instance;

        /// <summary>
        /// Set once by Dispose(true). Later Dispose calls see it and skip the clearing step, so
        /// disposing twice does no further work.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Every set field below stays null until CreateWELDATECVaraibles or LoadWELDATECVariables assigns
        /// it. The per-set Create and Save methods read its collection directly, so one of those
        /// two calls has to come first.
        /// </summary>
        private BooleanVariables _tPin;

        private IntegerVariables _tPInt;

        /// <summary>
        /// Held as strings with a Size rather than as numbers. The Create method gives each new
        /// item the Length it is passed.
        /// </summary>
        private StringVariables _tPdecimal;

        private StringVariables _tPbarcode;

        private StringVariables _tpTimedate;

        /// <summary>
        /// The Sio_ sets follow the same pattern as the TP_ sets. Each has its own Create, Save and
        /// Load method and its own file names from WELDATECApplicationSettings.
        /// </summary>
        private BooleanVariables _sioInput;

        private BooleanVariables _sioOutput;

        private BooleanVariables _sioEther;

        private BooleanVariables _sioFlag;

        private IntegerVariables _sioTimer;

        private IntegerVariables _sioCounter;

        private StringVariables _sioSerial;

        private StringVariables _sioBarcode;

        private StringVariables _sioBarcodeLog;

        private StringVariables _sioTimedate;

        private StringVariables _sioBarcodeMaster;

        private StringVariables _sioMatchNo;

        /// <summary>
        /// Filled from the configured path when the manager is built, because the constructor calls
        /// LoadSchema. It lives as long as this instance.
        /// </summary>
        private XslCompiledTransform _cs = new XslCompiledTransform();

        /// <summary>
        /// Private, so the only way to get a manager is the Instance property. The stylesheet load
        /// runs here, so any exception it throws reaches the caller of Instance and leaves
        /// _instance null.
        /// </summary>
        private WELDATECVariableManager()
        {
            // Runs before any set exists, so every set field is still null when construction
            // finishes.
            LoadSchema();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static WELDATECVariableManager Instance
        {
            get
            {
                // The manager is built lazily, on the first read of Instance. Every later read
                // returns that same object until Dispose clears _instance, and the read after that
                // builds a new one with null sets and a freshly loaded stylesheet.
                if (_instance == null)
                {
                    _instance = new WELDATECVariableManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the t pin.
        /// </summary>
        /// <value>The t pin.</value>
        public BooleanVariables TP_IN
        {
            get { return _tPin; }
            // Replaces the whole set object, not its contents. The Create, Save and Dispose
            // methods act on whatever object was assigned last.
            set { _tPin = value; }
        }

        /// <summary>
        /// Gets or sets the t p int.
        /// </summary>
        /// <value>The t p int.</value>
        public IntegerVariables TP_INT
        {
            get { return _tPInt; }
            set { _tPInt = value; }
        }

        /// <summary>
        /// Gets or sets the t p decimal.
        /// </summary>
        /// <value>The t p decimal.</value>
        public StringVariables TP_DECIMAL
        {
            get { return _tPdecimal; }
            set { _tPdecimal = value; }
        }

        /// <summary>
        /// Gets or sets the t p barcode.
        /// </summary>
        /// <value>The t p barcode.</value>
        public StringVariables TP_BARCODE
        {
            get { return _tPbarcode; }
            set { _tPbarcode = value; }
        }

        /// <summary>
        /// Gets or sets the t p time date.
        /// </summary>
        /// <value>The t p time date.</value>
        public StringVariables TP_TIME_DATE
        {
            get { return _tpTimedate; }
            set { _tpTimedate = value; }
        }

        /// <summary>
        /// Gets or sets the sio input.
        /// </summary>
        /// <value>The sio input.</value>
        public BooleanVariables Sio_INPUT
        {
            get { return _sioInput; }
            // Swapping a set here also changes what the next SaveSioINPUTVariables writes, because
            // that method serializes the field this setter assigns.
            set { _sioInput = value; }
        }

        /// <summary>
        /// Gets or sets the sio output.
        /// </summary>
        /// <value>The sio output.</value>
        public BooleanVariables Sio_OUTPUT
        {
            get { return _sioOutput; }
            set { _sioOutput = value; }
        }

        /// <summary>
        /// Gets or sets the sio ether.
        /// </summary>
        /// <value>The sio ether.</value>
        public BooleanVariables Sio_ETHER
        {
            get { return _sioEther; }
            set { _sioEther = value; }
        }

        /// <summary>
        /// Gets or sets the sio flag.
        /// </summary>
        /// <value>The sio flag.</value>
        public BooleanVariables Sio_FLAG
        {
            get { return _sioFlag; }
            set { _sioFlag = value; }
        }

        /// <summary>
        /// Gets or sets the sio timer.
        /// </summary>
        /// <value>The sio timer.</value>
        public IntegerVariables Sio_TIMER
        {
            get { return _sioTimer; }
            set { _sioTimer = value; }
        }

        /// <summary>
        /// Gets or sets the sio counter.
        /// </summary>
        /// <value>The sio counter.</value>
        public IntegerVariables Sio_COUNTER
        {
            get { return _sioCounter; }
            set { _sioCounter = value; }
        }

        /// <summary>
        /// Gets or sets the sio serial.
        /// </summary>
        /// <value>The sio serial.</value>
        public StringVariables Sio_SERIAL
        {
            get { return _sioSerial; }
            set { _sioSerial = value; }
        }

        /// <summary>
        /// Gets or sets the sio barcode.
        /// </summary>
        /// <value>The sio barcode.</value>
        public StringVariables Sio_BARCODE
        {
            get { return _sioBarcode; }
            set { _sioBarcode = value; }
        }

        /// <summary>
        /// Gets or sets the sio barcode log.
        /// </summary>
        /// <value>The sio barcode log.</value>
        public StringVariables Sio_BARCODELOG
        {
            get { return _sioBarcodeLog; }
            set { _sioBarcodeLog = value; }
        }

        /// <summary>
        /// Gets or sets the sio time date.
        /// </summary>
        /// <value>The sio time date.</value>
        public StringVariables Sio_TIME_DATE
        {
            get { return _sioTimedate; }
            set { _sioTimedate = value; }
        }

        /// <summary>
        /// Gets or sets the sio barcode master.
        /// </summary>
        /// <value>The sio barcode master.</value>
        public StringVariables Sio_BARCODE_MASTER
        {
            get { return _sioBarcodeMaster; }
            set { _sioBarcodeMaster = value; }
        }

        /// <summary>
        /// Gets or sets the sio match no.
        /// </summary>
        /// <value>The sio match no.</value>
        public StringVariables Sio_MATCH_NO
        {
            get { return _sioMatchNo; }
            set { _sioMatchNo = value; }
        }

        /// <summary>
        /// Loads the schema.
        /// </summary>
        private void LoadSchema()
        {
            // Asks the settings layer for a file path under the "NamespaceName" and "PLSchemaPath"
            // keys. Only the returned path is used here; how it is resolved is up to
            // WELDATECApplicationSettings.
            string plConfigFilePath = WELDATECApplicationSettings.GetPLConfigFilePath("NamespaceName", "PLSchemaPath");
            // XslCompiledTransform.Load reads and compiles the stylesheet at that path. It throws
            // if the file is missing or is not a valid stylesheet, and the exception leaves the
            // constructor unhandled.
            _cs.Load(plConfigFilePath);
        }

        /// <summary>
        /// Creates the variables from the default counts.
        /// </summary>
        /// <param name="defaultVariablesCount">The default variables count.</param>
        private void CreateDefaultVariables(DefaultVariableCount defaultVariablesCount)
        {
            // The cast to object forces a plain reference test against null, so any == operator
            // defined on DefaultVariableCount is bypassed. With a null argument every set keeps
            // whatever it already holds; when called from CreateWELDATECVaraibles, that means all
            // seventeen stay empty.
            if ((object)defaultVariablesCount != null)
            {
                // Each call resizes one set to the count read from the argument. The sets do not
                // depend on one another, so the order of the calls only decides which set is
                // filled first.
                CreateTPINVariables(defaultVariablesCount.TP_IN);
                CreateTPINTVariables(defaultVariablesCount.TP_INT);
                // String sets take a second value, the Size given to each newly created item. For
                // example, TP_DECIMAL = 4 with TP_DECIMAL_SIZE = 10 yields four items, each with
                // Size 10.
                CreateTPDECIMALVariables(defaultVariablesCount.TP_DECIMAL, defaultVariablesCount.TP_DECIMAL_SIZE);
                CreateTPBARCODEVariables(defaultVariablesCount.TP_BARCODE, defaultVariablesCount.TP_BARCODE_SIZE);
                CreateTPTIMEDATEVariables(defaultVariablesCount.TP_TIME_DATE, defaultVariablesCount.TP_TIME_DATE_SIZE);
                CreateSioINPUTVariables(defaultVariablesCount.Sio_INPUT);
                CreateSioOUTPUTVariables(defaultVariablesCount.Sio_OUTPUT);
                CreateSioETHERVariables(defaultVariablesCount.Sio_ETHER);
                CreateSioFLAGVariables(defaultVariablesCount.Sio_FLAG);
                CreateSioTIMERVariables(defaultVariablesCount.Sio_TIMER);
                CreateSioCOUNTERVariables(defaultVariablesCount.Sio_COUNTER);
                // The Sio string sets take their item count and item Size from the matching pair
                // of DefaultVariableCount members, in the same way as the TP string sets above.
                CreateSioSERIALVariables(defaultVariablesCount.Sio_SERIAL, defaultVariablesCount.Sio_SERIAL_SIZE);
                CreateSioBARCODEVariables(defaultVariablesCount.Sio_BARCODE, defaultVariablesCount.Sio_BARCODE_SIZE);
                CreateSioBARCODELOGVariables(defaultVariablesCount.Sio_BARCODELOG, defaultVariablesCount.Sio_BARCODELOG_SIZE);
                CreateSioTIMEDATEVariables(defaultVariablesCount.Sio_TIME_DATE, defaultVariablesCount.Sio_TIME_DATE_SIZE);
                CreateSioBARCODEMASTERVariables(defaultVariablesCount.Sio_BARCODE_MASTER, defaultVariablesCount.Sio_BARCODE_MASTER_SIZE);
                CreateSioMATCHNOVariables(defaultVariablesCount.Sio_MATCH_NO, defaultVariablesCount.Sio_MATCH_NO_SIZE);
            }
        }

        /// <summary>
        /// Creates the WELDATEC varaibles.
        /// </summary>
        /// <param name="defaultVariablesCount">The default variables count.</param>
        public void CreateWELDATECVaraibles(DefaultVariableCount defaultVariablesCount)
        {
            // Every set is replaced by a new empty object before the defaults are applied. Items
            // from an earlier Create or Load are dropped rather than merged, so each per-set
            // Create call below only has to grow from zero.
            _tPin = new BooleanVariables();
            _tPInt = new IntegerVariables();
            _tPdecimal = new StringVariables();
            _tPbarcode = new StringVariables();
            _tpTimedate = new StringVariables();
            _sioInput = new BooleanVariables();
            _sioOutput = new BooleanVariables();
            _sioEther = new BooleanVariables();
            _sioFlag = new BooleanVariables();
            _sioTimer = new IntegerVariables();
            _sioCounter = new IntegerVariables();
            _sioSerial = new StringVariables();
            _sioBarcode = new StringVariables();
            _sioBarcodeLog = new StringVariables();
            _sioTimedate = new StringVariables();
            _sioBarcodeMaster = new StringVariables();
            _sioMatchNo = new StringVariables();
            // Runs after all seventeen fields are non-null, which the per-set Create methods need
            // because they read Count on each collection.
            CreateDefaultVariables(defaultVariablesCount);
        }

        /// <summary>
        /// Loads the WELDATEC variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void LoadWELDATECVariables(long projectId)
        {
            // Each Load call replaces one field on its own. A project that has files for only some
            // sets ends up with those sets read from disk and the rest empty. The count summaries
            // that Save writes are not read here.
            LoadTPINVariables(projectId);
            LoadTPINTVariables(projectId);
            LoadTPDECIMALVariables(projectId);
            LoadTPBARCODEVariables(projectId);
            LoadTPTIMEDATEVariables(projectId);
            LoadSioINPUTVariables(projectId);
            LoadSioOUTPUTVariables(projectId);
            LoadSioETHERVariables(projectId);
            LoadSioFLAGVariables(projectId);
            LoadSioTIMERVariables(projectId);
            LoadSioCOUNTERVariables(projectId);
            LoadSioSERIALVariables(projectId);
            LoadSioBARCODEVariables(projectId);
            LoadSioBARCODELOGVariables(projectId);
            LoadSioTIMEDATEVariables(projectId);
            LoadSioBARCODEMASTERVariables(projectId);
            LoadSioMATCHNOVariables(projectId);
        }

        /// <summary>
        /// Saves the WELDATEC variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveWELDATECVariables(long projectId)
        {
            // Writes the sets in a fixed order, two files per set. If one write throws, the sets
            // after it in this list are not written, and files written earlier in this call stay
            // as they are.
            SaveTPINVariables(projectId);
            SaveTPINTVariables(projectId);
            SaveTPDECIMALVariables(projectId);
            SaveTPBARCODEVariables(projectId);
            SaveTPTIMEDATEVariables(projectId);
            SaveSioINPUTVariables(projectId);
            SaveSioOUTPUTVariables(projectId);
            SaveSioETHERVariables(projectId);
            SaveSioFLAGVariables(projectId);
            SaveSioTIMERVariables(projectId);
            SaveSioCOUNTERVariables(projectId);
            SaveSioSERIALVariables(projectId);
            SaveSioBARCODEVariables(projectId);
            SaveSioBARCODELOGVariables(projectId);
            SaveSioTIMEDATEVariables(projectId);
            SaveSioBARCODEMASTERVariables(projectId);
            SaveSioMATCHNOVariables(projectId);
        }

        /// <summary>
        /// Creates the TPIN variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateTPINVariables(int Count)
        {
            // Three cases: a collection below Count is grown, one above Count is trimmed, and one
            // equal to Count is left untouched. The early return after growing skips the trim
            // test, which could not match anyway.
            if (_tPin.BooleanVariableCollection.Count < Count)
            {
                // Numbering continues from the current size, so new items take GenericName values
                // one past the existing count. With 5 items and Count 8, the loop runs for i = 6,
                // 7, 8 and adds three items; this assumes existing items are numbered 1 to n.
                for (int i = _tPin.BooleanVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The user-defined name is built from RS.gms030_lbl_x and the same index i.
                    // Sio_INPUT uses the same pair, so freshly created TP_IN and Sio_INPUT items
                    // carry matching default names and are told apart only by the set they sit in.
                    BooleanVariable booleanVariable = new BooleanVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_x + i)
                    };
                    _tPin.BooleanVariableCollection.Add(booleanVariable);
                }
                return;
            }
            if (_tPin.BooleanVariableCollection.Count > Count)
            {
                // Trims from the last index downward, so removing an item never shifts the
                // positions still to be visited. With 10 items and Count 7, j runs 9, 8, 7 and
                // items 0 to 6 remain. A Count of 0 empties the set.
                for (int j = _tPin.BooleanVariableCollection.Count - 1; j >= Count; j--)
                {
                    BooleanVariable variable = _tPin.BooleanVariableCollection[j];
                    // Removal is by item rather than by index, using the item just read at
                    // position j.
                    _tPin.BooleanVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the TPINT variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateTPINTVariables(int Count)
        {
            // Same grow, trim or keep logic as CreateTPINVariables, applied to the integer set.
            if (_tPInt.IntegerVariableCollection.Count < Count)
            {
                // For an empty set and Count 3, the loop runs for i = 1, 2, 3, giving GenericName
                // values 1, 2 and 3 with user-defined names built from RS.gms030_lbl_g and each
                // index.
                for (int i = _tPInt.IntegerVariableCollection.Count + 1; i <= Count; i++)
                {
                    IntegerVariable integerVariable = new IntegerVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_g + i)
                    };
                    _tPInt.IntegerVariableCollection.Add(integerVariable);
                }
                return;
            }
            // Reached only when the set did not need growing. When Count equals the current size,
            // neither branch runs and the method makes no change.
            if (_tPInt.IntegerVariableCollection.Count > Count)
            {
                for (int j = _tPInt.IntegerVariableCollection.Count - 1; j >= Count; j--)
                {
                    IntegerVariable variable = _tPInt.IntegerVariableCollection[j];
                    _tPInt.IntegerVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the TPDECIMAL variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateTPDECIMALVariables(int Count, int Length)
        {
            // String-set version: growing also sets Size. Only items added by this call receive
            // the new Length; items already in the set keep their old Size even if Length differs.
            if (_tPdecimal.StringVariableCollection.Count < Count)
            {
                for (int i = _tPdecimal.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // Each new item gets its 1-based index as GenericName, a name built from
                    // RS.gms030_lbl_d and that index, and Size equal to Length.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_d + i),
                        Size = Length
                    };
                    _tPdecimal.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_tPdecimal.StringVariableCollection.Count > Count)
            {
                // Trimming ignores Length entirely. For example, shrinking from 6 to 4 removes
                // indexes 5 and 4 and leaves the Size of the remaining items unchanged.
                for (int j = _tPdecimal.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _tPdecimal.StringVariableCollection[j];
                    _tPdecimal.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the TPBARCODE variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateTPBARCODEVariables(int Count, int Length)
        {
            // Grows or trims the TP barcode string set exactly as the decimal set is handled
            // above, using its own field.
            if (_tPbarcode.StringVariableCollection.Count < Count)
            {
                for (int i = _tPbarcode.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_b, the same pair Sio_BARCODE
                    // uses, so only the owning set distinguishes these items from Sio barcode
                    // items with the same index.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_b + i),
                        Size = Length
                    };
                    _tPbarcode.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_tPbarcode.StringVariableCollection.Count > Count)
            {
                // Walks down from the last index to Count, so the lowest-numbered items survive a
                // trim.
                for (int j = _tPbarcode.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _tPbarcode.StringVariableCollection[j];
                    _tPbarcode.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the TPTIMEDATE variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateTPTIMEDATEVariables(int Count, int Length)
        {
            // Same string-set rule: a larger Count appends items with Size = Length, a smaller
            // Count trims from the end, and an equal Count leaves the set alone.
            if (_tpTimedate.StringVariableCollection.Count < Count)
            {
                for (int i = _tpTimedate.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The name is built from RS.gms030_lbl_t, which Sio_TIMER and Sio_TIME_DATE
                    // also use for their default names.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_t + i),
                        Size = Length
                    };
                    _tpTimedate.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_tpTimedate.StringVariableCollection.Count > Count)
            {
                for (int j = _tpTimedate.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _tpTimedate.StringVariableCollection[j];
                    _tpTimedate.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio INPUT variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioINPUTVariables(int Count)
        {
            // Boolean set, so there is no Size. Only the item count and the default names are
            // managed here.
            if (_sioInput.BooleanVariableCollection.Count < Count)
            {
                for (int i = _sioInput.BooleanVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The name comes from RS.gms030_lbl_x and i, so a new Sio input at index 4
                    // gets the same default name as a new TP input at index 4.
                    BooleanVariable booleanVariable = new BooleanVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_x + i)
                    };
                    _sioInput.BooleanVariableCollection.Add(booleanVariable);
                }
                return;
            }
            if (_sioInput.BooleanVariableCollection.Count > Count)
            {
                // If the set was read from a file that holds more items than Count, the extra
                // items at the end are dropped here.
                for (int j = _sioInput.BooleanVariableCollection.Count - 1; j >= Count; j--)
                {
                    BooleanVariable variable = _sioInput.BooleanVariableCollection[j];
                    _sioInput.BooleanVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio OUTPUT variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioOUTPUTVariables(int Count)
        {
            // Same grow, trim or keep logic, applied to the Sio output booleans.
            if (_sioOutput.BooleanVariableCollection.Count < Count)
            {
                for (int i = _sioOutput.BooleanVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_y and i. Numbering restarts at
                    // one past the current size, so adding two items to a set of 3 gives
                    // GenericName 4 and 5.
                    BooleanVariable booleanVariable = new BooleanVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_y + i)
                    };
                    _sioOutput.BooleanVariableCollection.Add(booleanVariable);
                }
                return;
            }
            if (_sioOutput.BooleanVariableCollection.Count > Count)
            {
                for (int j = _sioOutput.BooleanVariableCollection.Count - 1; j >= Count; j--)
                {
                    BooleanVariable variable = _sioOutput.BooleanVariableCollection[j];
                    _sioOutput.BooleanVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio ETHER variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioETHERVariables(int Count)
        {
            // Same grow, trim or keep logic, applied to the Sio ether booleans.
            if (_sioEther.BooleanVariableCollection.Count < Count)
            {
                for (int i = _sioEther.BooleanVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_e and the running index.
                    BooleanVariable booleanVariable = new BooleanVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_e + i)
                    };
                    _sioEther.BooleanVariableCollection.Add(booleanVariable);
                }
                return;
            }
            if (_sioEther.BooleanVariableCollection.Count > Count)
            {
                for (int j = _sioEther.BooleanVariableCollection.Count - 1; j >= Count; j--)
                {
                    BooleanVariable variable = _sioEther.BooleanVariableCollection[j];
                    _sioEther.BooleanVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio FLAG variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioFLAGVariables(int Count)
        {
            // Same grow, trim or keep logic, applied to the Sio flag booleans.
            if (_sioFlag.BooleanVariableCollection.Count < Count)
            {
                for (int i = _sioFlag.BooleanVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_f and the running index.
                    BooleanVariable booleanVariable = new BooleanVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_f + i)
                    };
                    _sioFlag.BooleanVariableCollection.Add(booleanVariable);
                }
                return;
            }
            if (_sioFlag.BooleanVariableCollection.Count > Count)
            {
                // With 3 items and Count 1, j runs 2 then 1, so only the item at index 0 remains.
                for (int j = _sioFlag.BooleanVariableCollection.Count - 1; j >= Count; j--)
                {
                    BooleanVariable variable = _sioFlag.BooleanVariableCollection[j];
                    _sioFlag.BooleanVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio TIMER variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioTIMERVariables(int Count)
        {
            // Integer set with the same grow, trim or keep logic as TP_INT.
            if (_sioTimer.IntegerVariableCollection.Count < Count)
            {
                for (int i = _sioTimer.IntegerVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_t, the same pair the time-date
                    // sets use, so default names alone do not identify which set an item belongs
                    // to.
                    IntegerVariable integerVariable = new IntegerVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_t + i)
                    };
                    _sioTimer.IntegerVariableCollection.Add(integerVariable);
                }
                return;
            }
            if (_sioTimer.IntegerVariableCollection.Count > Count)
            {
                for (int j = _sioTimer.IntegerVariableCollection.Count - 1; j >= Count; j--)
                {
                    IntegerVariable variable = _sioTimer.IntegerVariableCollection[j];
                    _sioTimer.IntegerVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio COUNTER variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        public void CreateSioCOUNTERVariables(int Count)
        {
            // Integer set with the same grow, trim or keep logic, applied to the counters.
            if (_sioCounter.IntegerVariableCollection.Count < Count)
            {
                for (int i = _sioCounter.IntegerVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_c and the running index.
                    IntegerVariable integerVariable = new IntegerVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_c + i)
                    };
                    _sioCounter.IntegerVariableCollection.Add(integerVariable);
                }
                return;
            }
            if (_sioCounter.IntegerVariableCollection.Count > Count)
            {
                // Counter items beyond Count are removed from the end backward, which keeps the
                // indexes still to be visited valid.
                for (int j = _sioCounter.IntegerVariableCollection.Count - 1; j >= Count; j--)
                {
                    IntegerVariable variable = _sioCounter.IntegerVariableCollection[j];
                    _sioCounter.IntegerVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio SERIAL variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioSERIALVariables(int Count, int Length)
        {
            // String set: new items get Size = Length, trimming ignores Length, and an equal count
            // leaves the set unchanged.
            if (_sioSerial.StringVariableCollection.Count < Count)
            {
                for (int i = _sioSerial.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_s and the 1-based index.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_s + i),
                        Size = Length
                    };
                    _sioSerial.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioSerial.StringVariableCollection.Count > Count)
            {
                for (int j = _sioSerial.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioSerial.StringVariableCollection[j];
                    _sioSerial.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio BARCODE variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioBARCODEVariables(int Count, int Length)
        {
            // Same string-set logic as the TP barcode set, applied to its own field.
            if (_sioBarcode.StringVariableCollection.Count < Count)
            {
                for (int i = _sioBarcode.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // Uses RS.gms030_lbl_b, the same pair TP_BARCODE uses for its default names.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_b + i),
                        Size = Length
                    };
                    _sioBarcode.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioBarcode.StringVariableCollection.Count > Count)
            {
                for (int j = _sioBarcode.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioBarcode.StringVariableCollection[j];
                    _sioBarcode.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio BARCODELOG variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioBARCODELOGVariables(int Count, int Length)
        {
            // Same string-set logic, applied to the barcode log set.
            if (_sioBarcodeLog.StringVariableCollection.Count < Count)
            {
                for (int i = _sioBarcodeLog.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_l and the running index. Size
                    // is taken from Length for each added item.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_l + i),
                        Size = Length
                    };
                    _sioBarcodeLog.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioBarcodeLog.StringVariableCollection.Count > Count)
            {
                for (int j = _sioBarcodeLog.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioBarcodeLog.StringVariableCollection[j];
                    _sioBarcodeLog.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio TIMEDATE variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioTIMEDATEVariables(int Count, int Length)
        {
            // Same string-set logic, applied to the Sio time-date set.
            if (_sioTimedate.StringVariableCollection.Count < Count)
            {
                for (int i = _sioTimedate.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // Uses RS.gms030_lbl_t, which is shared with TP_TIME_DATE and Sio_TIMER.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_t + i),
                        Size = Length
                    };
                    _sioTimedate.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioTimedate.StringVariableCollection.Count > Count)
            {
                for (int j = _sioTimedate.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioTimedate.StringVariableCollection[j];
                    _sioTimedate.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio BARCODEMASTER variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioBARCODEMASTERVariables(int Count, int Length)
        {
            // Same string-set logic, applied to the barcode master set.
            if (_sioBarcodeMaster.StringVariableCollection.Count < Count)
            {
                for (int i = _sioBarcodeMaster.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_m and the running index.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_m + i),
                        Size = Length
                    };
                    _sioBarcodeMaster.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioBarcodeMaster.StringVariableCollection.Count > Count)
            {
                for (int j = _sioBarcodeMaster.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioBarcodeMaster.StringVariableCollection[j];
                    _sioBarcodeMaster.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Creates the sio MATCHNO variables.
        /// </summary>
        /// <param name="Count">The count.</param>
        /// <param name="Length">The length.</param>
        public void CreateSioMATCHNOVariables(int Count, int Length)
        {
            // Same string-set logic, applied to the match number set, which is the last one
            // CreateDefaultVariables resizes.
            if (_sioMatchNo.StringVariableCollection.Count < Count)
            {
                for (int i = _sioMatchNo.StringVariableCollection.Count + 1; i <= Count; i++)
                {
                    // The default name is built from RS.gms030_lbl_n and the running index, with
                    // Size taken from Length.
                    StringVariable stringVariable = new StringVariable
                    {
                        GenericName = i,
                        UserDefinedName = (RS.gms030_lbl_n + i),
                        Size = Length
                    };
                    _sioMatchNo.StringVariableCollection.Add(stringVariable);
                }
                return;
            }
            if (_sioMatchNo.StringVariableCollection.Count > Count)
            {
                for (int j = _sioMatchNo.StringVariableCollection.Count - 1; j >= Count; j--)
                {
                    StringVariable variable = _sioMatchNo.StringVariableCollection[j];
                    _sioMatchNo.StringVariableCollection.Remove(variable);
                }
            }
        }

        /// <summary>
        /// Saves the TPIN variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveTPINVariables(long projectId)
        {
            // The project id goes into the settings layer as text to give this set's file name.
            // The same id is used again below for the summary file.
            string tPINVariablesFileName = WELDATECApplicationSettings.GetTPINVariablesFileName(projectId.ToString());
            // Writes the whole set, including every item's names, to the main file first.
            WELDATECSerializer.Serialize(_tPin, tPINVariablesFileName);
            string blTPINVariablesFileName = WELDATECApplicationSettings.GetBLTPINVariablesFileName(projectId.ToString());
            // The summary holds only the item count at the moment of saving. For 12 items,
            // TotalVariableCount is 12, and it stays in step with the main file only while both
            // are written in the same call.
            BooleanVariablesBL element = new BooleanVariablesBL
            {
                TotalVariableCount = _tPin.BooleanVariableCollection.Count
            };
            // Written after the main file, so a failure in the first write leaves the previous
            // summary in place.
            WELDATECSerializer.Serialize(element, blTPINVariablesFileName);
        }

        /// <summary>
        /// Saves the TPINT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveTPINTVariables(long projectId)
        {
            // Same two-file save as the TP input set: the full integer set first, then a count
            // summary.
            string tPINTVariablesFileName = WELDATECApplicationSettings.GetTPINTVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_tPInt, tPINTVariablesFileName);
            string blTPINTVariablesFileName = WELDATECApplicationSettings.GetBLTPINTVariablesFileName(projectId.ToString());
            // The count comes from the live collection right after it was written, so both files
            // describe the same number of items.
            IntegerVariablesBL element = new IntegerVariablesBL
            {
                TotalVariableCount = _tPInt.IntegerVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blTPINTVariablesFileName);
        }

        /// <summary>
        /// Saves the TPDECIMAL variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveTPDECIMALVariables(long projectId)
        {
            // String sets use StringVariablesBL for their summary. Only the count is recorded
            // there, not each item's Size.
            string tPDECIMALVariablesFileName = WELDATECApplicationSettings.GetTPDECIMALVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_tPdecimal, tPDECIMALVariablesFileName);
            string blTPDECIMALVariablesFileName = WELDATECApplicationSettings.GetBLTPDECIMALVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _tPdecimal.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blTPDECIMALVariablesFileName);
        }

        /// <summary>
        /// Saves the TPBARCODE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveTPBARCODEVariables(long projectId)
        {
            // Same two-file save as the other string sets, using the TP barcode file names.
            string tPBARCODEVariablesFileName = WELDATECApplicationSettings.GetTPBARCODEVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_tPbarcode, tPBARCODEVariablesFileName);
            string blTPBARCODEVariablesFileName = WELDATECApplicationSettings.GetBLTPBARCODEVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _tPbarcode.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blTPBARCODEVariablesFileName);
        }

        /// <summary>
        /// Saves the TPTIMEDATE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveTPTIMEDATEVariables(long projectId)
        {
            // Same two-file save, using the TP time-date file names.
            string tPTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetTPTIMEDATEVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_tpTimedate, tPTIMEDATEVariablesFileName);
            string blTPTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetBLTPTIMEDATEVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _tpTimedate.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blTPTIMEDATEVariablesFileName);
        }

        /// <summary>
        /// Saves the sio INPUT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioINPUTVariables(long projectId)
        {
            // Sio sets are saved the same way as TP sets, each to its own pair of files from
            // WELDATECApplicationSettings.
            string sioINPUTVariablesFileName = WELDATECApplicationSettings.GetSioINPUTVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioInput, sioINPUTVariablesFileName);
            string blSioINPUTVariablesFileName = WELDATECApplicationSettings.GetBLSioINPUTVariablesFileName(projectId.ToString());
            BooleanVariablesBL element = new BooleanVariablesBL
            {
                TotalVariableCount = _sioInput.BooleanVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioINPUTVariablesFileName);
        }

        /// <summary>
        /// Saves the sio OUTPUT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioOUTPUTVariables(long projectId)
        {
            // Same two-file save for the Sio output booleans.
            string sioOUTPUTVariablesFileName = WELDATECApplicationSettings.GetSioOUTPUTVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioOutput, sioOUTPUTVariablesFileName);
            string blSioOUTPUTVariablesFileName = WELDATECApplicationSettings.GetBLSioOUTPUTVariablesFileName(projectId.ToString());
            BooleanVariablesBL element = new BooleanVariablesBL
            {
                TotalVariableCount = _sioOutput.BooleanVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioOUTPUTVariablesFileName);
        }

        /// <summary>
        /// Saves the sio ETHER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioETHERVariables(long projectId)
        {
            // Same two-file save for the Sio ether booleans.
            string sioETHERVariablesFileName = WELDATECApplicationSettings.GetSioETHERVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioEther, sioETHERVariablesFileName);
            string blSioETHERVariablesFileName = WELDATECApplicationSettings.GetBLSioETHERVariablesFileName(projectId.ToString());
            BooleanVariablesBL element = new BooleanVariablesBL
            {
                TotalVariableCount = _sioEther.BooleanVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioETHERVariablesFileName);
        }

        /// <summary>
        /// Saves the sio FLAG variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioFLAGVariables(long projectId)
        {
            // Same two-file save for the Sio flag booleans.
            string sioFLAGVariablesFileName = WELDATECApplicationSettings.GetSioFLAGVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioFlag, sioFLAGVariablesFileName);
            string blSioFLAGVariablesFileName = WELDATECApplicationSettings.GetBLSioFLAGVariablesFileName(projectId.ToString());
            BooleanVariablesBL element = new BooleanVariablesBL
            {
                TotalVariableCount = _sioFlag.BooleanVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioFLAGVariablesFileName);
        }

        /// <summary>
        /// Saves the sio TIMER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioTIMERVariables(long projectId)
        {
            // Same two-file save for the Sio timer integers, using an IntegerVariablesBL summary.
            string sioTIMERVariablesFileName = WELDATECApplicationSettings.GetSioTIMERVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioTimer, sioTIMERVariablesFileName);
            string blSioTIMERVariablesFileName = WELDATECApplicationSettings.GetBLSioTIMERVariablesFileName(projectId.ToString());
            IntegerVariablesBL element = new IntegerVariablesBL
            {
                TotalVariableCount = _sioTimer.IntegerVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioTIMERVariablesFileName);
        }

        /// <summary>
        /// Saves the sio COUNTER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioCOUNTERVariables(long projectId)
        {
            // Same two-file save for the Sio counter integers.
            string sioCOUNTERVariablesFileName = WELDATECApplicationSettings.GetSioCOUNTERVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioCounter, sioCOUNTERVariablesFileName);
            string blSioCOUNTERVariablesFileName = WELDATECApplicationSettings.GetBLSioCOUNTERVariablesFileName(projectId.ToString());
            IntegerVariablesBL element = new IntegerVariablesBL
            {
                TotalVariableCount = _sioCounter.IntegerVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioCOUNTERVariablesFileName);
        }

        /// <summary>
        /// Saves the sio SERIAL variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioSERIALVariables(long projectId)
        {
            // Same two-file save for the Sio serial strings.
            string sioSERIALVariablesFileName = WELDATECApplicationSettings.GetSioSERIALVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioSerial, sioSERIALVariablesFileName);
            string blSioSERIALVariablesFileName = WELDATECApplicationSettings.GetBLSioSERIALVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioSerial.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioSERIALVariablesFileName);
        }

        /// <summary>
        /// Saves the sio BARCODE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioBARCODEVariables(long projectId)
        {
            // Same two-file save for the Sio barcode strings.
            string sioBARCODEVariablesFileName = WELDATECApplicationSettings.GetSioBARCODEVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioBarcode, sioBARCODEVariablesFileName);
            string blSioBARCODEVariablesFileName = WELDATECApplicationSettings.GetBLSioBARCODEVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioBarcode.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioBARCODEVariablesFileName);
        }

        /// <summary>
        /// Saves the sio BARCODELOG variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioBARCODELOGVariables(long projectId)
        {
            // Same two-file save for the Sio barcode log strings.
            string sioBARCODELOGVariablesFileName = WELDATECApplicationSettings.GetSioBARCODELOGVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioBarcodeLog, sioBARCODELOGVariablesFileName);
            string blSioBARCODELOGVariablesFileName = WELDATECApplicationSettings.GetBLSioBARCODELOGVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioBarcodeLog.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioBARCODELOGVariablesFileName);
        }

        /// <summary>
        /// Saves the sio TIMEDATE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioTIMEDATEVariables(long projectId)
        {
            // Same two-file save for the Sio time-date strings.
            string sioTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetSioTIMEDATEVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioTimedate, sioTIMEDATEVariablesFileName);
            string blSioTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetBLSioTIMEDATEVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioTimedate.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioTIMEDATEVariablesFileName);
        }

        /// <summary>
        /// Saves the sio BARCODEMASTER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioBARCODEMASTERVariables(long projectId)
        {
            // Same two-file save for the Sio barcode master strings.
            string sioBARCODEMASTERVariablesFileName = WELDATECApplicationSettings.GetSioBARCODEMASTERVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioBarcodeMaster, sioBARCODEMASTERVariablesFileName);
            string blSioBARCODEMASTERVariablesFileName = WELDATECApplicationSettings.GetBLSioBARCODEMASTERVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioBarcodeMaster.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioBARCODEMASTERVariablesFileName);
        }

        /// <summary>
        /// Saves the sio MATCHNO variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        public void SaveSioMATCHNOVariables(long projectId)
        {
            // Same two-file save for the Sio match number strings, the last set SaveWELDATECVariables
            // writes.
            string sioMatchnoVariablesFileName = WELDATECApplicationSettings.GetSioMATCHNOVariablesFileName(projectId.ToString());
            WELDATECSerializer.Serialize(_sioMatchNo, sioMatchnoVariablesFileName);
            string blSioMatchnoVariablesFileName = WELDATECApplicationSettings.GetBLSioMATCHNOVariablesFileName(projectId.ToString());
            StringVariablesBL element = new StringVariablesBL
            {
                TotalVariableCount = _sioMatchNo.StringVariableCollection.Count
            };
            WELDATECSerializer.Serialize(element, blSioMatchnoVariablesFileName);
        }

        /// <summary>
        /// Loads the TPIN variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadTPINVariables(long projectId)
        {
            // Uses the same file name that SaveTPINVariables writes, so a save followed by a load
            // with the same project id reads back that set.
            string tPINVariablesFileName = WELDATECApplicationSettings.GetTPINVariablesFileName(projectId.ToString());
            // A missing file is not an error: the set starts empty instead, which lets a new
            // project load without any saved files.
            if (File.Exists(tPINVariablesFileName))
            {
                // The result goes through an as-cast, so the field holds whatever BooleanVariables
                // object the serializer returns for this file.
                _tPin = (WELDATECSerializer.DeSerialize(typeof(BooleanVariables), tPINVariablesFileName) as BooleanVariables);
            }
            else
            {
                _tPin = new BooleanVariables();
            }
        }

        /// <summary>
        /// Loads the TPINT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadTPINTVariables(long projectId)
        {
            // Same exists-or-empty rule as the TP input load, for the integer set.
            string tPINTVariablesFileName = WELDATECApplicationSettings.GetTPINTVariablesFileName(projectId.ToString());
            if (File.Exists(tPINTVariablesFileName))
            {
                _tPInt = (WELDATECSerializer.DeSerialize(typeof(IntegerVariables), tPINTVariablesFileName) as IntegerVariables);
            }
            else
            {
                _tPInt = new IntegerVariables();
            }
        }

        /// <summary>
        /// Loads the TPDECIMAL variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadTPDECIMALVariables(long projectId)
        {
            // Same exists-or-empty rule, for the TP decimal strings. The Size of each item comes
            // from the file, not from any default.
            string tPDECIMALVariablesFileName = WELDATECApplicationSettings.GetTPDECIMALVariablesFileName(projectId.ToString());
            if (File.Exists(tPDECIMALVariablesFileName))
            {
                _tPdecimal = (WELDATECSerializer.DeSerialize(typeof(StringVariables), tPDECIMALVariablesFileName) as StringVariables);
            }
            else
            {
                _tPdecimal = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the TPBARCODE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadTPBARCODEVariables(long projectId)
        {
            // Same exists-or-empty rule, for the TP barcode strings.
            string tPBARCODEVariablesFileName = WELDATECApplicationSettings.GetTPBARCODEVariablesFileName(projectId.ToString());
            if (File.Exists(tPBARCODEVariablesFileName))
            {
                _tPbarcode = (WELDATECSerializer.DeSerialize(typeof(StringVariables), tPBARCODEVariablesFileName) as StringVariables);
            }
            else
            {
                _tPbarcode = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the TPTIMEDATE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadTPTIMEDATEVariables(long projectId)
        {
            // Same exists-or-empty rule, for the TP time-date strings.
            string tPTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetTPTIMEDATEVariablesFileName(projectId.ToString());
            if (File.Exists(tPTIMEDATEVariablesFileName))
            {
                _tpTimedate = (WELDATECSerializer.DeSerialize(typeof(StringVariables), tPTIMEDATEVariablesFileName) as StringVariables);
            }
            else
            {
                _tpTimedate = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio INPUT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioINPUTVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio input booleans, using the file name
            // SaveSioINPUTVariables writes.
            string sioINPUTVariablesFileName = WELDATECApplicationSettings.GetSioINPUTVariablesFileName(projectId.ToString());
            if (File.Exists(sioINPUTVariablesFileName))
            {
                _sioInput = (WELDATECSerializer.DeSerialize(typeof(BooleanVariables), sioINPUTVariablesFileName) as BooleanVariables);
            }
            else
            {
                _sioInput = new BooleanVariables();
            }
        }

        /// <summary>
        /// Loads the sio OUTPUT variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioOUTPUTVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio output booleans.
            string sioOUTPUTVariablesFileName = WELDATECApplicationSettings.GetSioOUTPUTVariablesFileName(projectId.ToString());
            if (File.Exists(sioOUTPUTVariablesFileName))
            {
                _sioOutput = (WELDATECSerializer.DeSerialize(typeof(BooleanVariables), sioOUTPUTVariablesFileName) as BooleanVariables);
            }
            else
            {
                _sioOutput = new BooleanVariables();
            }
        }

        /// <summary>
        /// Loads the sio ETHER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioETHERVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio ether booleans.
            string sioETHERVariablesFileName = WELDATECApplicationSettings.GetSioETHERVariablesFileName(projectId.ToString());
            if (File.Exists(sioETHERVariablesFileName))
            {
                _sioEther = (WELDATECSerializer.DeSerialize(typeof(BooleanVariables), sioETHERVariablesFileName) as BooleanVariables);
            }
            else
            {
                _sioEther = new BooleanVariables();
            }
        }

        /// <summary>
        /// Loads the sio FLAG variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioFLAGVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio flag booleans.
            string sioFLAGVariablesFileName = WELDATECApplicationSettings.GetSioFLAGVariablesFileName(projectId.ToString());
            if (File.Exists(sioFLAGVariablesFileName))
            {
                _sioFlag = (WELDATECSerializer.DeSerialize(typeof(BooleanVariables), sioFLAGVariablesFileName) as BooleanVariables);
            }
            else
            {
                _sioFlag = new BooleanVariables();
            }
        }

        /// <summary>
        /// Loads the sio TIMER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioTIMERVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio timer integers.
            string sioTIMERVariablesFileName = WELDATECApplicationSettings.GetSioTIMERVariablesFileName(projectId.ToString());
            if (File.Exists(sioTIMERVariablesFileName))
            {
                _sioTimer = (WELDATECSerializer.DeSerialize(typeof(IntegerVariables), sioTIMERVariablesFileName) as IntegerVariables);
            }
            else
            {
                _sioTimer = new IntegerVariables();
            }
        }

        /// <summary>
        /// Loads the sio COUNTER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioCOUNTERVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio counter integers.
            string sioCOUNTERVariablesFileName = WELDATECApplicationSettings.GetSioCOUNTERVariablesFileName(projectId.ToString());
            if (File.Exists(sioCOUNTERVariablesFileName))
            {
                _sioCounter = (WELDATECSerializer.DeSerialize(typeof(IntegerVariables), sioCOUNTERVariablesFileName) as IntegerVariables);
            }
            else
            {
                _sioCounter = new IntegerVariables();
            }
        }

        /// <summary>
        /// Loads the sio SERIAL variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioSERIALVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio serial strings.
            string sioSERIALVariablesFileName = WELDATECApplicationSettings.GetSioSERIALVariablesFileName(projectId.ToString());
            if (File.Exists(sioSERIALVariablesFileName))
            {
                _sioSerial = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioSERIALVariablesFileName) as StringVariables);
            }
            else
            {
                _sioSerial = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio BARCODE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioBARCODEVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio barcode strings.
            string sioBARCODEVariablesFileName = WELDATECApplicationSettings.GetSioBARCODEVariablesFileName(projectId.ToString());
            if (File.Exists(sioBARCODEVariablesFileName))
            {
                _sioBarcode = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioBARCODEVariablesFileName) as StringVariables);
            }
            else
            {
                _sioBarcode = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio BARCODELOG variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioBARCODELOGVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio barcode log strings.
            string sioBARCODELOGVariablesFileName = WELDATECApplicationSettings.GetSioBARCODELOGVariablesFileName(projectId.ToString());
            if (File.Exists(sioBARCODELOGVariablesFileName))
            {
                _sioBarcodeLog = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioBARCODELOGVariablesFileName) as StringVariables);
            }
            else
            {
                _sioBarcodeLog = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio TIMEDATE variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioTIMEDATEVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio time-date strings.
            string sioTIMEDATEVariablesFileName = WELDATECApplicationSettings.GetSioTIMEDATEVariablesFileName(projectId.ToString());
            if (File.Exists(sioTIMEDATEVariablesFileName))
            {
                _sioTimedate = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioTIMEDATEVariablesFileName) as StringVariables);
            }
            else
            {
                _sioTimedate = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio BARCODEMASTER variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioBARCODEMASTERVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio barcode master strings.
            string sioBARCODEMASTERVariablesFileName = WELDATECApplicationSettings.GetSioBARCODEMASTERVariablesFileName(projectId.ToString());
            if (File.Exists(sioBARCODEMASTERVariablesFileName))
            {
                _sioBarcodeMaster = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioBARCODEMASTERVariablesFileName) as StringVariables);
            }
            else
            {
                _sioBarcodeMaster = new StringVariables();
            }
        }

        /// <summary>
        /// Loads the sio MATCHNO variables.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        private void LoadSioMATCHNOVariables(long projectId)
        {
            // Same exists-or-empty rule, for the Sio match number strings, the last set
            // LoadWELDATECVariables reads.
            string sioMATCHNOVariablesFileName = WELDATECApplicationSettings.GetSioMATCHNOVariablesFileName(projectId.ToString());
            if (File.Exists(sioMATCHNOVariablesFileName))
            {
                _sioMatchNo = (WELDATECSerializer.DeSerialize(typeof(StringVariables), sioMATCHNOVariablesFileName) as StringVariables);
            }
            else
            {
                _sioMatchNo = new StringVariables();
            }
        }

        public void Cleanup()
        {
        }

        /// <summary>
        /// Public entry for disposal. It runs the managed clean-up path and then tells the runtime
        /// not to finalize this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="isDisposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Acts only on the first call with isDisposing true. A call with false, or any call
            // after the first, changes nothing.
            if (!isDisposed && isDisposing)
            {
                // Set before the fields are cleared, so a repeat Dispose returns at the guard
                // above.
                isDisposed = true;
                // Each set field is set to null here. Calling a per-set Create or Save method on
                // this disposed object afterward would read a null collection.
                _tPin = null;
                _tPInt = null;
                _tPdecimal = null;
                _tPbarcode = null;
                _tpTimedate = null;
                _sioInput = null;
                _sioOutput = null;
                _sioEther = null;
                _sioFlag = null;
                _sioTimer = null;
                _sioCounter = null;
                _sioSerial = null;
                _sioBarcode = null;
                _sioBarcodeLog = null;
                _sioTimedate = null;
                _sioBarcodeMaster = null;
                _sioMatchNo = null;
                // Clearing the shared reference means the next Instance read builds a new manager.
                // Anyone still holding this object keeps a disposed manager whose sets are all
                // null.
                _instance = null;
            }
        }
    }
}
