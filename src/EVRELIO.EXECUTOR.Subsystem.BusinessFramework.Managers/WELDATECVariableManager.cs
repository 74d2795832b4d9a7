/*
 * Keeps one shared set of runtime variable tables. Each class type has a dictionary of
 * VariableMonitorInfo, keyed by variable index. Init builds every table from its JSON definition
 * file. LoadWELDATECBackupVariables then replays the saved XML backup into the TP_* tables through
 * SetValue, so it has effect only after Init. Reads go through GetVariableBaseonClassAndIndex,
 * which picks a table by class-type name. Writes arrive through SetValue or, outside standalone
 * mode, through ValueUpdateRequestEventHandler, which also sets change bits and rewrites the
 * backup file; ResetVariables drops every table until Init runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.WELDATEC.BririRio.Entities.PL.BackupVariables;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.WELDATEC.Localization;
namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers
{
    /// <summary>
    /// The private constructor makes Instance the only way to get an object, so every caller works
    /// on one shared set of tables, flags and backup data. PropertyChanged is raised only for
    /// ErrorMsgofNotAcceptingString, so bindings to this object see the barcode rejection message
    /// but not variable value changes, which live on the VariableMonitorInfo entries themselves.
    /// </summary>
    public class WELDATECVariableManager:INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Backing field for Instance. It stays null until the first access to Instance creates the
        /// object.
        /// </summary>
        private static WELDATECVariableManager weldaTecVariableManager;
        /// <summary>
        /// In-memory form of the XML backup file. It starts empty and is replaced when
        /// LoadWELDATECBackupVariables reads the file. SendDataToExecutionWindow updates it for the
        /// five TP_* classes, and BackupVariables then writes it out whole, so the file always
        /// reflects this object rather than the tables.
        /// </summary>
        private WELDATECBackupVariables weldatecBackupVariables = new WELDATECBackupVariables();
        /// <summary>
        /// Backing field for the rejection message. It is only ever assigned through the property
        /// so that the change notification fires.
        /// </summary>
        private string errorMsgofNotAcceptingString;

        /// <summary>
        /// Only UsedVariables is created here; every variable table stays null until Init or
        /// DummyInit runs, so lookups made before that return null and SetValue writes nothing.
        /// </summary>
        private WELDATECVariableManager()
        {
            usedVariables = new UsedVariables();
        }


        /// <summary>
        /// One table per class type, keyed by the WELDATECVariableIndex read from the definition
        /// file. Each reader replaces its table with a new dictionary and ResetVariables sets the
        /// table back to null, so any of these can be null, empty or populated depending on the
        /// call order.
        /// </summary>
        private Dictionary<int, VariableMonitorInfo> tP_INDictionary;
        private Dictionary<int, VariableMonitorInfo> tP_INTDictionary;
        private Dictionary<int, VariableMonitorInfo> tP_DECIMALDictionary;
        private Dictionary<int, VariableMonitorInfo> tP_BARCODEDictionary;
        private Dictionary<int, VariableMonitorInfo> tP_TIME_DATEDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_INPUTDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_OUTPUTDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_ETHERDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_FLAGDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_TIMERDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_COUNTERDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_SERIALDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_BARCODEDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_BARCODE_MASTERDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_BARCODELOGDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_TIME_DATEDictionary;
        private Dictionary<int, VariableMonitorInfo> sio_MATCH_NODictionary;

        /// <summary>
        /// Bit masks recording which groups of TP_* variables were written from the window.
        /// SendDataToExecutionWindow only ORs bits in; nothing in this class clears them, so
        /// resetting goes through the public ValueChangeFlag setters. A byte holds eight groups.
        /// </summary>
        private byte TP_INT_changeFlag;
        private byte TP_DECIMAL_changeFlag;
        private byte TP_BARCODE_changeFlag;
        private byte TP_DATETIME_changeFlag;

        #endregion

        /// <summary>
        /// Raised only from OnPropertyChanged, which only the ErrorMsgofNotAcceptingString setter
        /// calls.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Properties
        /// <summary>
        /// Returns the live TP_IN table, not a copy, so changes made through it are seen by every
        /// lookup. It is null before Init and after ResetVariables. Entries start with Value and
        /// CandidateValue both "0".
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> TP_IN
        {
            get { return tP_INDictionary; }
        }

        public List<VariableMonitorInfo> TP_INList
        {
            get
            {
                // Builds a new list sorted by Index on every call, so callers get a snapshot:
                // adding to or clearing it leaves the table alone. A null or empty table gives
                // null rather than an empty list, so callers must check for null.
                return tP_INDictionary != null && tP_INDictionary.Count > 0 ? tP_INDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }



        /// <summary>
        /// Live TP_INT table. Entries start with an empty Value and a CandidateValue of "0", so a
        /// value read before any write is an empty string.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> TP_INT
        {
            get { return tP_INTDictionary; }
        }

        /// <summary>
        /// Same snapshot rule as TP_INList: a new sorted list each call, or null when the table is
        /// missing or empty.
        /// </summary>
        public List<VariableMonitorInfo> TP_INTList
        {
            get
            {
                return tP_INTDictionary != null && tP_INTDictionary.Count > 0 ? tP_INTDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }


        /// <summary>
        /// Live TP_DECIMAL table. Entries start with an empty Value and CandidateValue "0", and
        /// writes keep leading zeros because this class is not trimmed by
        /// FormatValuesAccordingToClassType.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> TP_DECIMAL
        {
            get { return tP_DECIMALDictionary; }
        }

        public List<VariableMonitorInfo> TP_DECIMALList
        {
            get
            {
                return tP_DECIMALDictionary != null && tP_DECIMALDictionary.Count > 0 ? tP_DECIMALDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }


        /// <summary>
        /// Live TP_BARCODE table. Entries start with an empty Value, and window writes longer than
        /// 50 characters are cut to 50 before being stored here.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> TP_BARCODE
        {
            get { return tP_BARCODEDictionary; }
        }

        public List<VariableMonitorInfo> TP_BARCODEList
        {
            get
            {
                return tP_BARCODEDictionary != null && tP_BARCODEDictionary.Count > 0 ? tP_BARCODEDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live TP_TIME_DATE table. Unlike the other classes, both Value and CandidateValue start
        /// from the same nine-byte default string built in ReadAndStoreTP_TIME_DATEData.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> TP_TIME_DATE
        {
            get { return tP_TIME_DATEDictionary; }
        }

        public List<VariableMonitorInfo> TP_TIME_DATEList
        {
            get
            {
                return tP_TIME_DATEDictionary != null && tP_TIME_DATEDictionary.Count > 0 ? tP_TIME_DATEDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_INPUT table. Entries start with Value "0". Writes from the window replace Value
        /// and CandidateValue but set no change bit and create no backup entry.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_INPUT
        {
            get { return sio_INPUTDictionary; }
        }

        public List<VariableMonitorInfo> Sio_INPUTList
        {
            get
            {
                return sio_INPUTDictionary != null && sio_INPUTDictionary.Count > 0 ? sio_INPUTDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_OUTPUT table, started with Value "0" like Sio_INPUT; leading zeros are trimmed
        /// when values arrive through SetValue.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_OUTPUT
        {
            get { return sio_OUTPUTDictionary; }
        }

        public List<VariableMonitorInfo> Sio_OUTPUTList
        {
            get
            {
                return sio_OUTPUTDictionary != null && sio_OUTPUTDictionary.Count > 0 ? sio_OUTPUTDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_ETHER table. Entries start at "0" and values arriving through SetValue have
        /// leading zeros removed.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_ETHER
        {
            get { return sio_ETHERDictionary; }
        }

        public List<VariableMonitorInfo> Sio_ETHERList
        {
            get
            {
                return sio_ETHERDictionary != null && sio_ETHERDictionary.Count > 0 ? sio_ETHERDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_FLAG table. Entries start at "0", so a flag that was never written reads as "0"
        /// rather than empty.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_FLAG
        {
            get { return sio_FLAGDictionary; }
        }

        public List<VariableMonitorInfo> Sio_FLAGList
        {
            get
            {
                return sio_FLAGDictionary != null && sio_FLAGDictionary.Count > 0 ? sio_FLAGDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_TIMER table. Entries start with an empty Value, and SetValue keeps leading
        /// zeros for this class, turning only an empty string into "0".
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_TIMER
        {
            get { return sio_TIMERDictionary; }
        }

        public List<VariableMonitorInfo> Sio_TIMERList
        {
            get
            {
                return sio_TIMERDictionary != null && sio_TIMERDictionary.Count > 0 ? sio_TIMERDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_COUNTER table. Entries start empty; a later SetValue of "0005" is stored as
        /// "5".
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_COUNTER
        {
            get { return sio_COUNTERDictionary; }
        }

        public List<VariableMonitorInfo> Sio_COUNTERList
        {
            get
            {
                return sio_COUNTERDictionary != null && sio_COUNTERDictionary.Count > 0 ? sio_COUNTERDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_SERIAL table. Entries start empty and values are stored as text, unchanged by
        /// formatting.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_SERIAL
        {
            get { return sio_SERIALDictionary; }
        }

        public List<VariableMonitorInfo> Sio_SERIALList
        {
            get
            {
                return sio_SERIALDictionary != null && sio_SERIALDictionary.Count > 0 ? sio_SERIALDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_BARCODE table. Entries start empty and an empty write stays empty instead of
        /// becoming "0".
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_BARCODE
        {
            get { return sio_BARCODEDictionary; }
        }

        public List<VariableMonitorInfo> Sio_BARCODEList
        {
            get
            {
                return sio_BARCODEDictionary != null && sio_BARCODEDictionary.Count > 0 ? sio_BARCODEDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_BARCODE_MASTER table. Entries start empty and values are stored unformatted,
        /// like the other barcode classes.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_BARCODE_MASTER
        {
            get { return sio_BARCODE_MASTERDictionary; }
        }

        public List<VariableMonitorInfo> Sio_BARCODE_MASTERList
        {
            get
            {
                return sio_BARCODE_MASTERDictionary != null && sio_BARCODE_MASTERDictionary.Count > 0 ? sio_BARCODE_MASTERDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_BARCODELOG table. Entries start empty and values pass through formatting
        /// unchanged.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_BARCODELOG
        {
            get { return sio_BARCODELOGDictionary; }
        }

        public List<VariableMonitorInfo> Sio_BARCODELOGList
        {
            get
            {
                return sio_BARCODELOGDictionary != null && sio_BARCODELOGDictionary.Count > 0 ? sio_BARCODELOGDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_TIME_DATE table. Unlike TP_TIME_DATE, entries start with an empty Value, and
        /// values arriving through SetValue have leading '0' characters trimmed.
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_TIME_DATE
        {
            get { return sio_TIME_DATEDictionary; }
        }

        public List<VariableMonitorInfo> Sio_TIME_DATEList
        {
            get
            {
                return sio_TIME_DATEDictionary != null && sio_TIME_DATEDictionary.Count > 0 ? sio_TIME_DATEDictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Live Sio_MATCH_NO table. Entries start empty and values arriving through SetValue have
        /// leading zeros removed, with an all-zero value stored as "0".
        /// </summary>
        public Dictionary<int, VariableMonitorInfo> Sio_MATCH_NO
        {
            get { return sio_MATCH_NODictionary; }
        }

        public List<VariableMonitorInfo> Sio_MATCH_NOList
        {
            get
            {
                return sio_MATCH_NODictionary != null && sio_MATCH_NODictionary.Count > 0 ? sio_MATCH_NODictionary.Values.OrderBy(x => x.Index).ToList() : null;
            }
        }

        /// <summary>
        /// Created once in the constructor and never replaced, so it is never null. Each reader
        /// assigns its deserialized definition file to the matching UsedXxx property on this
        /// object.
        /// </summary>
        private UsedVariables usedVariables;
        public UsedVariables UsedVariables
        {
            get { return usedVariables; }
        }


        /// <summary>
        /// instance of the Variable Manager
        /// </summary>
        public static WELDATECVariableManager Instance
        {
            // Creates the manager lazily on the first access and returns that same object on every
            // later access.
            get
            {
                if (weldaTecVariableManager == null)
                {
                    weldaTecVariableManager = new WELDATECVariableManager();
                }

                return weldaTecVariableManager;
            }
        }

        /// <summary>
        /// Message shown when a TP_BARCODE write names an index that has no table entry.
        /// ValueUpdateRequestEventHandler sets it; nothing in this class clears it.
        /// </summary>
        public string ErrorMsgofNotAcceptingString
        {
            get
            {
                return errorMsgofNotAcceptingString;
            }
            // Raises PropertyChanged on every assignment, even when the new text equals the old
            // one.
            set
            {
                errorMsgofNotAcceptingString = value;
                OnPropertyChanged("ErrorMsgofNotAcceptingString");
            }
        }

        /// <summary>
        /// Bit n means a TP_INT variable in the n-th block of 32 indices was written from the
        /// window. SendDataToExecutionWindow shows the arithmetic.
        /// </summary>
        public byte TP_INT_ValueChangeFlag
        {
            get
            {
                return TP_INT_changeFlag;
            }
            set
            {
                TP_INT_changeFlag = value;
            }
        }

        /// <summary>
        /// Bit n means a TP_DECIMAL variable in the n-th block of 32 indices was written from the
        /// window.
        /// </summary>
        public byte TP_DECIMAL_ValueChangeFlag
        {
            get
            {
                return TP_DECIMAL_changeFlag;
            }
            set
            {
                TP_DECIMAL_changeFlag = value;
            }
        }

        /// <summary>
        /// Bit n means a TP_BARCODE variable in the n-th block was written. The block size is an
        /// eighth of the TP_BARCODE table size, with a minimum of 1.
        /// </summary>
        public byte TP_BARCODE_ValueChangeFlag
        {
            get
            {
                return TP_BARCODE_changeFlag;
            }
            set
            {
                TP_BARCODE_changeFlag = value;
            }
        }

        /// <summary>
        /// Bit n means a TP_TIME_DATE variable in the n-th block was written. The block size is
        /// derived from the TP_TIME_DATE table size, as for barcodes.
        /// </summary>
        public byte TP_DATETIME_ValueChangeFlag
        {
            get
            {
                return TP_DATETIME_changeFlag;
            }
            set
            {
                TP_DATETIME_changeFlag = value;
            }
        }
        #endregion
        #region   Public Methods


        /// <summary>
        /// Returns the same object as the UsedVariables property.
        /// </summary>
        public UsedVariables GetUsedVariables()
        {
            return UsedVariables;
        }

        public void ClearUsedVariablesInIfFaceProject()
        {
        }

        /// <summary>
        /// Empties and drops all seventeen tables. After this, every lookup returns null and
        /// SetValue writes nothing until Init runs again. The change flags, the backup object and
        /// UsedVariables are left as they are. Each table is null-checked, so calling this twice,
        /// or before Init, does no harm.
        /// </summary>
        public void ResetVariables()
        {
            if (tP_INDictionary != null)
            {
                // Clearing before nulling matters to any code still holding the same dictionary,
                // for example one taken earlier from the TP_IN property: it sees an empty table
                // rather than stale entries.
                tP_INDictionary.Clear();

                if (this.TP_INList != null)
                {
                    this.TP_INList.Clear();
                }

                // Dropping the reference makes TP_IN and TP_INList return null, which callers must
                // handle.
                tP_INDictionary = null;
            }

            if (tP_INTDictionary != null)
            {
                tP_INTDictionary.Clear();
                if (this.TP_INTList != null)
                {
                    this.TP_INTList.Clear();
                }
                tP_INTDictionary = null;
            }

            if (tP_DECIMALDictionary != null)
            {
                tP_DECIMALDictionary.Clear();
                if (this.TP_DECIMALList != null)
                {
                    this.TP_DECIMALList.Clear();
                }
                tP_DECIMALDictionary = null;
            }

            if (tP_BARCODEDictionary != null)
            {
                tP_BARCODEDictionary.Clear();
                if (this.TP_BARCODEList != null)
                {
                    this.TP_BARCODEList.Clear();
                }
                tP_BARCODEDictionary = null;
            }

            if (tP_TIME_DATEDictionary != null)
            {
                tP_TIME_DATEDictionary.Clear();
                if (this.TP_TIME_DATEList != null)
                {
                    this.TP_TIME_DATEList.Clear();
                }
                tP_TIME_DATEDictionary = null;
            }

            if (sio_INPUTDictionary != null)
            {
                sio_INPUTDictionary.Clear();
                if (this.Sio_INPUTList != null)
                {
                    this.Sio_INPUTList.Clear();
                }
                sio_INPUTDictionary = null;
            }

            if (sio_OUTPUTDictionary != null)
            {
                sio_OUTPUTDictionary.Clear();
                if (this.Sio_OUTPUTList != null)
                {
                    this.Sio_OUTPUTList.Clear();
                }
                sio_OUTPUTDictionary = null;
            }

            if (sio_ETHERDictionary != null)
            {
                sio_ETHERDictionary.Clear();
                if (this.Sio_ETHERList != null)
                {
                    this.Sio_ETHERList.Clear();
                }
                sio_ETHERDictionary = null;
            }

            if (sio_FLAGDictionary != null)
            {
                sio_FLAGDictionary.Clear();
                if (this.Sio_FLAGList != null)
                {
                    this.Sio_FLAGList.Clear();
                }
                sio_FLAGDictionary = null;
            }

            if (sio_TIMERDictionary != null)
            {
                sio_TIMERDictionary.Clear();
                if (this.Sio_TIMERList != null)
                {
                    this.Sio_TIMERList.Clear();
                }
                sio_TIMERDictionary = null;
            }

            if (sio_COUNTERDictionary != null)
            {
                sio_COUNTERDictionary.Clear();
                if (this.Sio_COUNTERList != null)
                {
                    this.Sio_COUNTERList.Clear();
                }
                sio_COUNTERDictionary = null;
            }

            if (sio_SERIALDictionary != null)
            {
                sio_SERIALDictionary.Clear();
                if (this.Sio_SERIALList != null)
                {
                    this.Sio_SERIALList.Clear();
                }
                sio_SERIALDictionary = null;
            }

            if (sio_BARCODEDictionary != null)
            {
                sio_BARCODEDictionary.Clear();
                if (this.Sio_BARCODEList != null)
                {
                    this.Sio_BARCODEList.Clear();
                }
                sio_BARCODEDictionary = null;
            }

            if (sio_BARCODE_MASTERDictionary != null)
            {
                sio_BARCODE_MASTERDictionary.Clear();
                if (this.Sio_BARCODE_MASTERList != null)
                {
                    this.Sio_BARCODE_MASTERList.Clear();
                }
                sio_BARCODE_MASTERDictionary = null;
            }

            if (sio_BARCODELOGDictionary != null)
            {
                sio_BARCODELOGDictionary.Clear();
                if (this.Sio_BARCODELOGList != null)
                {
                    this.Sio_BARCODELOGList.Clear();
                }
                sio_BARCODELOGDictionary = null;
            }

            if (sio_TIME_DATEDictionary != null)
            {
                sio_TIME_DATEDictionary.Clear();
                if (this.Sio_TIME_DATEList != null)
                {
                    this.Sio_TIME_DATEList.Clear();
                }
                sio_TIME_DATEDictionary = null;
            }

            if (sio_MATCH_NODictionary != null)
            {
                sio_MATCH_NODictionary.Clear();
                if (this.Sio_MATCH_NOList != null)
                {
                    this.Sio_MATCH_NOList.Clear();
                }
                sio_MATCH_NODictionary = null;
            }
        }

        /// <summary>
        /// Must run after Init. Saved values are applied through SetValue, which only updates
        /// entries already in the tables, so a backup entry whose index has no definition is
        /// silently skipped. Only the TP_* classes are restored; Sio_* tables keep the defaults
        /// Init gave them.
        /// </summary>
        public void LoadWELDATECBackupVariables()
        {
            // The same path is used by CreateWELDATECVariableBackupFile and BackupVariables, so
            // all three read and write one file.
            string bakVariableFile = ExecutorFilePathBuilder.GetWELDATEC_BACKUP_VARIABLESFilePath();
            var serializer = new XmlSerializer(typeof(WELDATECBackupVariables));

            // When the file is missing, its directory is created and a file holding an empty
            // backup is written, so later saves find it in place. No values are applied in that
            // case.
            if (!File.Exists(bakVariableFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(bakVariableFile));
                // Create an empty WELDATECBackupVariables object
                using (FileStream fs = new FileStream(bakVariableFile,FileMode.Create))
                {
                 // The in-memory backup is replaced with an empty one at the same time, so it
                 // matches the file that was just written.
                 weldatecBackupVariables = new WELDATECBackupVariables();
                 serializer.Serialize(fs, weldatecBackupVariables);
                }
            }
            else
            {
                // Reading, parsing and replaying share one try block. A failure is only logged. If
                // deserialization fails, the previous in-memory backup object is kept. If a replay
                // step fails part-way, the values already applied stay applied.
                try
                {
                    // The whole file is read as text with the application encoding and parsed from
                    // a string through CustomXmlTextReader, rather than letting XmlSerializer open
                    // the file itself.
                    using (var stringReader = new StringReader(File.ReadAllText(bakVariableFile,CommunicationEncoding.ApplicationEncoding)))
                    using (var xmlReader = new CustomXmlTextReader(stringReader))
                    {
                        // The parsed object replaces the in-memory backup before any values are
                        // replayed, so later window writes add to what the file held.
                        weldatecBackupVariables = (WELDATECBackupVariables)serializer.Deserialize(xmlReader);
                          // GenericName is used as the index. SetValue formats each value for its
                          // class, so a saved TP_IN value of "005" is restored as "5".
                          foreach (TP_IN_Variable tp_in_variable in weldatecBackupVariables.TP_IN_VariableCollection.TP_IN_VariableCollection)
                          {
                              ClassType classtype = ClassType.TP_IN;
                          SetValue(classtype.ToString(), tp_in_variable.GenericName, tp_in_variable.Value);
                          }

                        // TP_INT values are trimmed of leading zeros on restore, the same way as
                        // TP_IN.
                        foreach (TP_INT_Variable tp_int_variable in weldatecBackupVariables.TP_INT_VariableCollection.TP_INT_VariableCollection)
                        {
                            ClassType classtype = ClassType.TP_INT;
                            SetValue(classtype.ToString(), tp_int_variable.GenericName, tp_int_variable.Value);
                        }

                        // TP_DECIMAL values are restored as saved; only an empty saved value
                        // becomes "0".
                        foreach (TP_DECIMAL_Variable tp_decimal_variable in weldatecBackupVariables.TP_DECIMAL_VariableCollection.TP_DECIMAL_VariableCollection)
                        {
                            ClassType classtype = ClassType.TP_DECIMAL;
                            SetValue(classtype.ToString(), tp_decimal_variable.GenericName, tp_decimal_variable.Value);
                        }
                        // TP_BARCODE values are restored unchanged. Because SetValue does no
                        // length check, a saved value longer than 50 characters is stored as it
                        // is.
                        foreach (TP_BARCODE_Variable tp_barcode_variable in weldatecBackupVariables.TP_BARCODE_VariableCollection.TP_BARCODE_VariableCollection)
                        {
                            ClassType classtype = ClassType.TP_BARCODE;
                            SetValue(classtype.ToString(), tp_barcode_variable.GenericName, tp_barcode_variable.Value);
                        }
                        // TP_TIME_DATE values pass through SetValue, which trims leading '0'
                        // characters for this class before comparing and storing.
                        foreach (TP_TIME_DATE_Variable tp_time_date_variable in weldatecBackupVariables.TP_TIME_DATE_VariableCollection.TP_TIME_DATE_VariableCollection)
                        {
                            ClassType classtype = ClassType.TP_TIME_DATE;
                            SetValue(classtype.ToString(), tp_time_date_variable.GenericName, tp_time_date_variable.Value);
                        }
                   
                    }
                }
                catch (Exception ex) 
                {
                    // Parse and replay errors are logged with the exception text and stack trace
                    // and are not rethrown, so startup continues with whatever was applied.
                    PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
             ex.Message, ex.StackTrace);
                }
            }

        }

     

        /// <summary>
        /// Rebuilds every table from its definition file in a fixed order. A reader whose file is
        /// missing logs an error and leaves an empty table. A file that fails to parse, or that
        /// repeats an index, throws out of Init, and the tables after that one keep whatever they
        /// held before the call.
        /// </summary>
        public void Init()
        {
            ReadAndStoreTP_INData();
            ReadAndStoreTP_INTData();
            ReadAndStoreTP_DECIMALData();
            ReadAndStoreTP_BARCODEData();
            ReadAndStoreTP_TIME_DATEData();
            ReadAndStoreSio_INPUTData();
            ReadAndStoreSio_OUTPUTData();
            ReadAndStoreSio_ETHERData();
            ReadAndStoreSio_FLAGData();
            ReadAndStoreSio_TIMERData();
            ReadAndStoreSio_COUNTERData();
            ReadAndStoreSio_SERIALData();
            ReadAndStoreSio_BARCODEData();
            ReadAndStoreSio_BARCODE_MASTERData();
            ReadAndStoreSio_BARCODELOGData();
            ReadAndStoreSio_TIME_DATEData();
            ReadAndStoreSio_MATCH_NOData();
        }

        /// <summary>
        /// Writes the current in-memory backup only when no file exists yet. An existing file is
        /// never overwritten here; saving changes is done by BackupVariables.
        /// </summary>
        public void CreateWELDATECVariableBackupFile()
        {
           string bakVariableFile = ExecutorFilePathBuilder.GetWELDATEC_BACKUP_VARIABLESFilePath();
               
                if (!File.Exists(bakVariableFile))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(bakVariableFile));
                    var serializer = new XmlSerializer(typeof(WELDATECBackupVariables));
                    using (FileStream fs = new FileStream(bakVariableFile,FileMode.Create))
                    {
                        serializer.Serialize(fs, weldatecBackupVariables);
                    }
                }
         
        }

        /// <summary>
        /// Gets the value(current) of the variable based on the class type and index provided
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetVariableValueBaseonClassAndIndex(string classType, int index)
        {
            string variableValue = string.Empty;
            // Delegates the lookup. A missing entry, an unknown class type and a null table all
            // give an empty string, which callers cannot tell apart from a variable whose Value is
            // empty.
            VariableMonitorInfo variableMonitorInfo = GetVariableBaseonClassAndIndex(classType, index);

            if (variableMonitorInfo != null)
            {
                variableValue = variableMonitorInfo.Value;
            }
            return variableValue;
        }


        /// <summary>
        /// Gets the VariablemonitorInfo based on the class type and index provided
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public VariableMonitorInfo GetVariableBaseonClassAndIndex(string classType, int index)
        {
            // Stays null unless a case below finds the index in its table.
            VariableMonitorInfo variableMonitorInfo = null;

            // Matching uses enum member names with exact, case-sensitive string comparison, so
            // callers pass ClassType.X.ToString() or nameof. A null or unknown class name falls to
            // default. An absent table or index also returns null instead of throwing.
            switch (classType)
            {
                case nameof(ClassType.TP_IN):
                    if (tP_INDictionary != null && TP_IN.ContainsKey(index))
                    {
                        variableMonitorInfo = tP_INDictionary[index];
                    }
                    break;

                case nameof(ClassType.TP_INT):
                    if (tP_INTDictionary != null && TP_INT.ContainsKey(index))
                    {
                        variableMonitorInfo = tP_INTDictionary[index];
                    }
                    break;

                case nameof(ClassType.TP_DECIMAL):
                    if (tP_DECIMALDictionary != null && TP_DECIMAL.ContainsKey(index))
                    {
                        variableMonitorInfo = tP_DECIMALDictionary[index];
                    }
                    break;

                case nameof(ClassType.TP_BARCODE):
                    if (tP_BARCODEDictionary != null && TP_BARCODE.ContainsKey(index))
                    {
                        variableMonitorInfo = tP_BARCODEDictionary[index];
                    }

                    break;

                case nameof(ClassType.TP_TIME_DATE):
                    if (tP_TIME_DATEDictionary != null && TP_TIME_DATE.ContainsKey(index))
                    {
                        variableMonitorInfo = tP_TIME_DATEDictionary[index];
                    }

                    break;

                case nameof(ClassType.Sio_INPUT):
                    if (sio_INPUTDictionary != null && Sio_INPUT.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_INPUTDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_OUTPUT):
                    if (sio_OUTPUTDictionary != null && Sio_OUTPUT.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_OUTPUTDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_ETHER):
                    if (sio_ETHERDictionary != null && Sio_ETHER.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_ETHERDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_FLAG):
                    if (sio_FLAGDictionary != null && Sio_FLAG.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_FLAGDictionary[index];
                    }
                    break;


                case nameof(ClassType.Sio_TIMER):
                    if (sio_TIMERDictionary != null && Sio_TIMER.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_TIMERDictionary[index];
                    }
                    break;


                case nameof(ClassType.Sio_COUNTER):
                    if (sio_COUNTERDictionary != null && Sio_COUNTER.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_COUNTERDictionary[index];
                    }
                    break;


                case nameof(ClassType.Sio_SERIAL):
                    if (sio_SERIALDictionary != null && Sio_SERIAL.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_SERIALDictionary[index];
                    }
                    break;


                case nameof(ClassType.Sio_BARCODE):
                    if (sio_BARCODEDictionary != null && Sio_BARCODE.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_BARCODEDictionary[index];
                    }
                    break;


                case nameof(ClassType.Sio_BARCODE_MASTER):
                    if (sio_BARCODE_MASTERDictionary != null && Sio_BARCODE_MASTER.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_BARCODE_MASTERDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_BARCODELOG):
                    if (sio_BARCODELOGDictionary != null && Sio_BARCODELOG.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_BARCODELOGDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_TIME_DATE):
                    if (sio_TIME_DATEDictionary != null && Sio_TIME_DATE.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_TIME_DATEDictionary[index];
                    }
                    break;

                case nameof(ClassType.Sio_MATCH_NO):
                    if (sio_MATCH_NODictionary != null && Sio_MATCH_NO.ContainsKey(index))
                    {
                        variableMonitorInfo = sio_MATCH_NODictionary[index];
                    }
                    break;

                // Unknown class names return null, which every caller in this class treats as "no
                // variable" and skips.
                default:
                    variableMonitorInfo = null;
                    break;
            }

            return variableMonitorInfo;
        }



        /// <summary>
        /// Gets the value of the specified sequence program variable model
        /// 
        /// </summary>
        /// <param name="variableEntity"></param>
        /// <returns></returns>
        public string GetValueOfVariable(CommonVarMappingEntity variableEntity)
        {
            // Empty string is the result for a null direct value, a failed lookup, and any
            // ValuesType other than Direct or Variable.
            string variableValue = string.Empty;
            // A Direct mapping carries its own value, so no table is consulted.
            if (variableEntity.ValuesType == ValuesType.Direct)
            {
                // Checked first so that a null DirectValue gives an empty string rather than
                // whatever Convert.ToString returns for null.
                if (variableEntity.DirectValue!=null)
                {
                    variableValue = Convert.ToString(variableEntity.DirectValue);
                }
            }
            else if (variableEntity.ValuesType == ValuesType.Variable)
            {
                // A null Index becomes 0. That only matches an entry if a definition file used
                // index 0, which SetValue would refuse to write.
                VariableMonitorInfo info = GetVariableBaseonClassAndIndex(variableEntity.VarClassType.ToString(), variableEntity.Index.GetValueOrDefault());
                if (info != null)
                {
                    variableValue = info.Value;
                }
            }
            return variableValue;
        }


        /// <summary>
        /// Gets the value of the specified variable model
        /// 
        /// </summary>
        /// <param name="variableEntity"></param>
        /// <returns></returns>
        public string GetValueOfVariable(VariableMappingEntity variableEntity)
        {
            string variableValue = string.Empty;
            
            // Unlike the other overload, there is no Direct case; the mapping is always looked up
            // by class type and index, with a null Index treated as 0.
            VariableMonitorInfo info = GetVariableBaseonClassAndIndex(variableEntity.VariableClassType.ToString(), variableEntity.Index.GetValueOrDefault());
            if (info != null)
            {
                variableValue = info.Value;
            }
            return variableValue;
            
        }





        /// <summary>
        /// ValueUpdateRequestEventHandler event invokes when channel update request recvd. and calls SetValue method
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void ValueUpdateRequestEventHandler (string classType, int index, string value,bool backUp)
        {
            // In standalone mode the value goes through SetValue. It is formatted and written to
            // Value only, with no CandidateValue update, no change bit and no backup entry.
            if (string.Equals(ExecutorApplicationSettings.Instance.ExecutionMode, ExecutionMode.STANDALONE))
            {

                // An unknown TP_BARCODE index sets the rejection message. SetValue still runs, but
                // it writes nothing because the lookup fails.
                if (classType == nameof(ClassType.TP_BARCODE) && GetVariableBaseonClassAndIndex(classType, index) == null)
                {
                    this.ErrorMsgofNotAcceptingString = LocalizationManager.GetString("InValid_BarCodeVariableValue");
                }


                // Index 0 and a null value are ignored by SetValue, so they leave the tables
                // unchanged here too.
                SetValue(classType, index, value);

            }

            else if (classType == nameof(ClassType.TP_BARCODE) && GetVariableBaseonClassAndIndex(classType, index) == null)
            {
                // Outside standalone mode, an unknown TP_BARCODE index is rejected with the
                // message and nothing is written.
                this.ErrorMsgofNotAcceptingString = LocalizationManager.GetString("InValid_BarCodeVariableValue");
            }
           else
            { 
                    // All other writes take the window path. An unknown index for a non-barcode
                    // class reaches it too, and nothing is written or saved there.
                    SendDataToExecutionWindow(classType, index, value, backUp);
            }
        }

        /// <summary>
        /// Normalises a raw value for its class before SetValue compares and stores it. A null
        /// value, or a class name not listed, gives an empty string.
        /// </summary>
        public static string FormatValuesAccordingToClassType(string classType, string value)
        {
            char[] padding = { '0' };
            string formattedValue = string.Empty;
            // A null value skips the switch, so the result stays empty.
            if (value!=null)
            {
                switch (classType)
                {
                    case nameof(ClassType.TP_IN):
                    case nameof(ClassType.TP_INT):
                    case nameof(ClassType.TP_TIME_DATE):
                    case nameof(ClassType.Sio_INPUT):
                    case nameof(ClassType.Sio_OUTPUT):
                    case nameof(ClassType.Sio_ETHER):
                    case nameof(ClassType.Sio_FLAG):
                    case nameof(ClassType.Sio_COUNTER):
                    case nameof(ClassType.Sio_TIME_DATE):
                    case nameof(ClassType.Sio_MATCH_NO):
                        // Leading '0' characters are stripped, and an empty result becomes "0".
                        // For example "0042" gives "42", and both "000" and "" give "0".
                        formattedValue = value.TrimStart(padding);
                        if (formattedValue.Length == 0)
                        {
                            formattedValue = "0";
                        }
                        break;

                    // Decimal values keep their leading zeros, so "0.5" stays "0.5". Only an empty
                    // string is turned into "0".
                    case nameof(ClassType.TP_DECIMAL):
                        formattedValue = value;
                        if (formattedValue.Length == 0)
                        {
                            formattedValue = "0";
                        }
                        break;

                    // Timer values are kept as given, leading zeros included. Only an empty string
                    // becomes "0".
                    case nameof(ClassType.Sio_TIMER):
                        formattedValue = value;
                        if (formattedValue.Length == 0)
                        {
                            formattedValue = "0";
                        }
                        break;

                    // Text-like classes pass through unchanged, and an empty input stays empty
                    // rather than becoming "0".
                    case nameof(ClassType.TP_BARCODE):
                    case nameof(ClassType.Sio_SERIAL):
                    case nameof(ClassType.Sio_BARCODE):
                    case nameof(ClassType.Sio_BARCODE_MASTER):
                    case nameof(ClassType.Sio_BARCODELOG):
                        formattedValue = value;
                        if (value.Length == 0)
                        {
                            formattedValue = string.Empty;
                        }
                        break;

                    // Unlisted class names leave the result as an empty string.
                    default:
                        break;
                }
            
            }

            return formattedValue;
        }



        public void NotifyLatestVariableValue(string classType, int index)
        {
            // Index 0 and a null class type are ignored, the same rule SetValue uses.
            if (classType != null && index != 0)
            {
                // A missing entry gives null and is skipped; only an existing entry has
                // NotifyLatestValue called.
                var vm=GetVariableBaseonClassAndIndex(classType, index);
                if (vm != null)
                { vm.NotifyLatestValue(); }

            }
        }


        /// <summary>
        /// SetValue method used to update the variable value present in dictionaries.
        /// classtype is key reference to different dictionaries used for storing variable value.
        /// Index is a property of variable and used as key ref to a inner dictionary 
        /// </summary>
        /// <param name="classType"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetValue(string classType, int index, string value)
        {          
            //Since Variables are 1-Based, index=0 is invalid and return without setting
            if (classType == null || value == null || index == 0)
            { return; }

            //formatt the values as per class type
            value = FormatValuesAccordingToClassType(classType, value);

            // Returns null for an unknown class, a null table or an absent index, and then nothing
            // is written. SetValue never adds new entries.
            VariableMonitorInfo variableMonitorInfo = GetVariableBaseonClassAndIndex(classType, index);

           
            //Update the value if the data is exist in dictionaries and value is modified.
            if (variableMonitorInfo != null && variableMonitorInfo.Value != value)
            {

                // The comparison above uses the formatted value, so writing "007" over a stored
                // "7" changes nothing. The switch re-indexes the same entry the lookup found and
                // sets only Value. CandidateValue, the change flags and the backup file are left
                // untouched.
                switch (classType)
                {
                    case nameof(ClassType.TP_IN):
                        tP_INDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.TP_INT):
                        tP_INTDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.TP_DECIMAL):
                        tP_DECIMALDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.TP_BARCODE):
                        tP_BARCODEDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.TP_TIME_DATE):
                        tP_TIME_DATEDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_INPUT):
                        sio_INPUTDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_OUTPUT):
                        sio_OUTPUTDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_ETHER):
                        sio_ETHERDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_FLAG):
                        sio_FLAGDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_TIMER):
                        sio_TIMERDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_COUNTER):
                        sio_COUNTERDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_SERIAL):
                        sio_SERIALDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_BARCODE):
                        sio_BARCODEDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_BARCODE_MASTER):
                        sio_BARCODE_MASTERDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_BARCODELOG):
                        sio_BARCODELOGDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_TIME_DATE):
                        sio_TIME_DATEDictionary[index].Value = value;
                        break;

                    case nameof(ClassType.Sio_MATCH_NO):
                        sio_MATCH_NODictionary[index].Value = value;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Initializing the variables with the default value
        /// </summary>
        public void DummyInit()
        {
            // Replaces only the TP_INT table, with a single entry at index 1. The other tables,
            // UsedVariables and the backup data are left as they are.
            ReadAndStoreTP_INTDataUpdate();
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Reads the TP_IN definition JSON and builds the table from it. Each entry starts at "0"
        /// and is keyed by its WELDATECVariableIndex; the collection's own keys are not used.
        /// </summary>
        private void ReadAndStoreTP_INData()
        {
            // A new empty table is installed before the file is checked. A missing file or empty
            // path therefore leaves an empty table rather than the previous one.
            tP_INDictionary = new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetTP_INFilePath();
            // Both an empty path from the path builder and a path to a file that does not exist
            // take the logging branch.
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                TP_IN data;

                using (StreamReader r = File.OpenText(filePath))
                {
                    // The whole file is read into memory and the reader is closed before the
                    // entries are processed. Malformed JSON throws from here out of Init.
                    data = (TP_IN)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(TP_IN));
                }

                // The parsed file object is also published on UsedVariables, replacing the one
                // from any earlier Init.
                this.UsedVariables.UsedTP_IN = data;


                // Iterates the collection's values, so the order of entries in the table follows
                // the file rather than the index; TP_INList sorts them by Index.
                foreach (SerializableWELDATECVariable variable in data.TP_INCollection.Values)
                {
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.TP_IN,
                        Value = "0",
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    // Dictionary.Add throws when two definitions share an index, which aborts Init
                    // at this reader.
                    tP_INDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                // The message is the shared constant followed by the class name, and the
                // stack-trace argument is empty because no exception occurred.
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
    LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" TP_IN", string.Empty);
            }
        }

        /// <summary>
        /// Read and store TP_INT data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreTP_INTData()
        {
            // Same steps as the TP_IN reader. Here Value starts empty, so
            // GetVariableValueBaseonClassAndIndex returns an empty string until a write arrives.
            tP_INTDictionary = new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetTP_INTFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                TP_INT data;
               
                    using (StreamReader r = File.OpenText(filePath))
                    {
                        data = (TP_INT)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(TP_INT));
                    }
              
                this.UsedVariables.UsedTP_INT = data;

                // Each definition becomes one entry keyed by WELDATECVariableIndex; a repeated
                // index throws from Add.
                foreach (SerializableWELDATECVariable variable in data.TP_INTCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.TP_INT,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    tP_INTDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }

            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
    LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " TP_INT", string.Empty);
            }
        }


        /// <summary>
        /// Read and store TP_DECIMAL data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreTP_DECIMALData()
        {
            // Replaced before the file is checked, so a missing TP_DECIMAL file leaves an empty
            // table and only logs.
            tP_DECIMALDictionary =
                  new Dictionary<int, VariableMonitorInfo>();

            var filePath = ExecutorFilePathBuilder.GetTP_DECIMALFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                TP_DECIMAL data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (TP_DECIMAL)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(TP_DECIMAL));
                }

                this.UsedVariables.UsedTP_DECIMAL = data;


                // Entries start empty. A later SetValue of "" stores "0", because the decimal
                // class turns an empty string into "0".
                foreach (SerializableWELDATECVariable variable in data.TP_DECIMALCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.TP_DECIMAL,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    tP_DECIMALDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }

            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
    LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " TP_DECIMAL", string.Empty);
            }
        }


        /// <summary>
        /// Read and store TP_BARCODE data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreTP_BARCODEData()
        {


            // Same pattern for TP_BARCODE. Unlike TP_INT and TP_DECIMAL, this table's size also
            // sets the block size used for its change bits.
            tP_BARCODEDictionary =
                new Dictionary<int, VariableMonitorInfo>();

            var filePath = ExecutorFilePathBuilder.GetTP_BARCODEFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                TP_BARCODE data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (TP_BARCODE)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(TP_BARCODE));
                }

                this.UsedVariables.UsedTP_BARCODE = data;

                foreach (SerializableWELDATECVariable variable in data.TP_BARCODECollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.TP_BARCODE,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    tP_BARCODEDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
 LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" TP_BARCODE", string.Empty);
            }
        }


        /// <summary>
        /// Read and store TP_TIME_DATE data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreTP_TIME_DATEData()
        {

            // Same pattern for TP_TIME_DATE. Both values of each entry come from a fixed byte
            // default instead of a text literal.
            tP_TIME_DATEDictionary =
                new Dictionary<int, VariableMonitorInfo>();

            var filePath = ExecutorFilePathBuilder.GetTP_TIME_DATEFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                TP_TIME_DATE data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (TP_TIME_DATE)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(TP_TIME_DATE));
                }

                this.UsedVariables.UsedTP_TIME_DATE = data;

                // One entry per definition, keyed by its index, as in the other readers.
                foreach (SerializableWELDATECVariable variable in data.TP_TIME_DATECollection.Values)
                {
                    // A fresh nine-byte array is built per entry and turned into a string with the
                    // application encoding, and that string is used for both Value and
                    // CandidateValue. SendDataToExecutionWindow only accepts TP_TIME_DATE values
                    // that are exactly nine characters long.
                    byte[] defaultTimeDate = new byte[] { 0xFF, 0x00,0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        Value = CommunicationEncoding.ApplicationEncoding.GetString(defaultTimeDate),
                        CandidateValue = CommunicationEncoding.ApplicationEncoding.GetString(defaultTimeDate),
                        ClassType = ClassType.TP_TIME_DATE,
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    tP_TIME_DATEDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" TP_TIME_DATE", string.Empty);
            }
        }



        /// <summary>
        /// Read and store Sio_INPUT data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_INPUTData()
        {

            // First of the Sio_* readers. They follow the same steps, but their definition files
            // are not part of the XML backup, so their tables always start from these defaults
            // after Init.
            sio_INPUTDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_INPUTFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_INPUT data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_INPUT)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_INPUT));
                }

                this.UsedVariables.UsedSio_INPUT = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_INPUTCollection.Values)
                {
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_INPUT,
                        Value = "0",
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_INPUTDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }

            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
   LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_INPUT", string.Empty);
            }
        }






        /// <summary>
        /// Read and store Sio_OUTPUT data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_OUTPUTData()
        {


            // Sio_OUTPUT entries start at "0", like Sio_INPUT, and a missing file leaves the table
            // empty.
            sio_OUTPUTDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_OUTPUTFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_OUTPUT data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_OUTPUT)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_OUTPUT));
                }

                this.UsedVariables.UsedSio_OUTPUT = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_OUTPUTCollection.Values)
                {
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_OUTPUT,
                        Value = "0",
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_OUTPUTDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }

            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " Sio_OUTPUT", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_ETHER data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_ETHERData()
        {


            // Sio_ETHER entries start at "0"; the file's parsed object is kept on
            // UsedVariables.UsedSio_ETHER.
            sio_ETHERDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_ETHERFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_ETHER data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_ETHER)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_ETHER));
                }

                this.UsedVariables.UsedSio_ETHER = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_ETHERCollection.Values)
                {
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_ETHER,
                        Value = "0",
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_ETHERDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
                   LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_ETHER", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_FLAG data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_FLAGData()
        {

            // Sio_FLAG entries start at "0"; a missing file only logs and leaves the table empty.
            sio_FLAGDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_FLAGFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_FLAG data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_FLAG)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_FLAG));
                }

                this.UsedVariables.UsedSio_FLAG = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_FLAGCollection.Values)
                {
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_FLAG,
                        Value = "0",
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_FLAGDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
  LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " Sio_FLAG", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_TIMER data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_TIMERData()
        {


            // Sio_TIMER entries start empty. It is the one Sio class whose later writes keep
            // leading zeros.
            sio_TIMERDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_TIMERFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_TIMER data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_TIMER)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_TIMER));
                }

                this.UsedVariables.UsedSio_TIMER = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_TIMERCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_TIMER,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_TIMERDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
    LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_TIMER", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_COUNTER data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_COUNTERData()
        {

            // Sio_COUNTER entries start empty. Later SetValue writes are trimmed of leading zeros.
            sio_COUNTERDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_COUNTERFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_COUNTER data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_COUNTER)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_COUNTER));
                }

                this.UsedVariables.UsedSio_COUNTER = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_COUNTERCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_COUNTER,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_COUNTERDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
     LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_COUNTER", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_SERIAL data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_SERIALData()
        {

            // Sio_SERIAL entries start empty and later values are kept as text, unformatted.
            sio_SERIALDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_SERIALFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_SERIAL data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_SERIAL)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_SERIAL));
                }

                this.UsedVariables.UsedSio_SERIAL = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_SERIALCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_SERIAL,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_SERIALDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
     LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_SERIAL", string.Empty);
            }
        }

        /// <summary>
        /// Read and store Sio_BARCODE data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_BARCODEData()
        {


            // Sio_BARCODE entries start empty, and empty writes stay empty.
            sio_BARCODEDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_BARCODEFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_BARCODE data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_BARCODE)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_BARCODE));
                }

                this.UsedVariables.UsedSio_BARCODE = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_BARCODECollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_BARCODE,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_BARCODEDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
    LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_BARCODE", string.Empty);
            }
        }



        /// <summary>
        /// Read and store Sio_BARCODE_MASTER data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_BARCODE_MASTERData()
        {
            // Sio_BARCODE_MASTER entries start empty; a repeated index in the file throws from Add
            // and stops Init here.
            sio_BARCODE_MASTERDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_BARCODE_MASTERFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_BARCODE_MASTER data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_BARCODE_MASTER)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_BARCODE_MASTER));
                }

                this.UsedVariables.UsedSio_BARCODE_MASTER = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_BARCODE_MASTERCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_BARCODE_MASTER,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_BARCODE_MASTERDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
 LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_BARCODE_MASTER", string.Empty);
            }
        }


        /// <summary>
        /// Read and store Sio_BARCODELOG data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_BARCODELOGData()
        {

            // Sio_BARCODELOG entries start empty and later values pass through formatting
            // unchanged.
            sio_BARCODELOGDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_BARCODELOGFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_BARCODELOG data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_BARCODELOG)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_BARCODELOG));
                }

                this.UsedVariables.UsedSio_BARCODELOG = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_BARCODELOGCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_BARCODELOG,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };
                 
                    sio_BARCODELOGDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
 LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " Sio_BARCODELOG", string.Empty);
            }
        }

        /// <summary>
        /// Read and store Sio_TIME_DATE data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_TIME_DATEData()
        {


            // Sio_TIME_DATE entries start with an empty Value, not the nine-byte default used for
            // TP_TIME_DATE.
            sio_TIME_DATEDictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_TIME_DATEFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                Sio_TIME_DATE data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_TIME_DATE)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_TIME_DATE));
                }

                this.UsedVariables.UsedSio_TIME_DATE = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_TIME_DATECollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_TIME_DATE,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_TIME_DATEDictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
     LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+ " Sio_TIME_DATE", string.Empty);
            }
        }

        /// <summary>
        /// Read and store Sio_MATCH_NO data from corresponding json file to dictionary
        /// </summary>
        private void ReadAndStoreSio_MATCH_NOData()
        {
            // Last table built by Init. Sio_MATCH_NO entries start empty, and later SetValue
            // writes are trimmed of leading zeros.
            sio_MATCH_NODictionary =
                new Dictionary<int, VariableMonitorInfo>();
            var filePath = ExecutorFilePathBuilder.GetSio_MATCH_NOFilePath();
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {


                Sio_MATCH_NO data;
                using (StreamReader r = File.OpenText(filePath))
                {
                    data = (Sio_MATCH_NO)JsonConvert.DeserializeObject(r.ReadToEnd(), typeof(Sio_MATCH_NO));
                }

                this.UsedVariables.UsedSio_MATCH_NO = data;

                foreach (SerializableWELDATECVariable variable in data.Sio_MATCH_NOCollection.Values)
                {
                    //By default the variable is initialized with empty string as value
                    VariableMonitorInfo variableMonitor = new VariableMonitorInfo()
                    {
                        Index = variable.WELDATECVariableIndex,
                        ClassType = ClassType.Sio_MATCH_NO,
                        Value = string.Empty,
                        CandidateValue = "0",
                        UserDefinedName = variable.WELDATECUserDefinedName
                    };

                    sio_MATCH_NODictionary.Add(variable.WELDATECVariableIndex, variableMonitor);
                }
            }
            else
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
   LoggerConstants.USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT+" Sio_MATCH_NO", string.Empty);
            }
        }




        /// <summary>
        /// Writes a value from the window into both CandidateValue and Value, storing it as
        /// received, without the formatting SetValue applies. For the TP_* classes it also sets a
        /// change bit and records the value in the backup object. After any listed case it rewrites
        /// the backup file.
        /// </summary>
        private void SendDataToExecutionWindow(string classType, int index, string value, bool backUp)
        {

            // The index is wrapped in an anonymous object and read back as data.index throughout;
            // it holds the same number as the index argument.
            var data = new
            {
                index=index
            };
            // Index 0 is treated as invalid, and nothing is written or saved.
            if (data.index != 0)
            {
              // An unknown class or a missing index gives null, and the method ends without
              // writing or saving.
              VariableMonitorInfo variableMonitorInfo=WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(classType, data.index);

                //Update candidate value from Window
                if (variableMonitorInfo != null)
                {
                    variableMonitorInfo.CandidateValue = FormatValuesAccordingToClassType(classType, variableMonitorInfo.CandidateValue);

                    var candidateValue = variableMonitorInfo.CandidateValue;
                    // Each case indexes the table directly; the lookup above already proved the
                    // entry exists, so these accesses cannot miss.
                    switch (classType)
                    {
                        case nameof(ClassType.TP_IN):
                            // TP_IN gets no change bit. Only the table values and the backup entry
                            // are updated.
                            Instance.TP_IN[data.index].CandidateValue = value ;
                            Instance.TP_IN[data.index].Value = value;
                            //Backup---Creating a TP_IN variable to backup variable monitor
                            TP_IN_Variable tp_in_backup_variable = weldatecBackupVariables.TP_IN_VariableCollection.TP_IN_VariableCollection.FirstOrDefault(x => x.GenericName == data.index
                              );
                            // Backup entries are matched by GenericName equal to the index. A
                            // match is updated in place and otherwise a new entry is appended, so
                            // repeated writes to one index keep a single entry.
                            if (tp_in_backup_variable != null)
                            {
                                tp_in_backup_variable.Value = value;

                            }
                            else
                            {
                                weldatecBackupVariables.TP_IN_VariableCollection.TP_IN_VariableCollection.Add(new TP_IN_Variable()
                                {
                                    GenericName = data.index,
                                    Value = value
                                });
                            }
                            break;

                        case nameof(ClassType.TP_INT):
                            // TP_INT values are stored untrimmed here, so "007" from the window
                            // stays "007" in the table and in the backup.
                            Instance.TP_INT[data.index].CandidateValue = value;
                            Instance.TP_INT[data.index].Value = value;

                            // Indices are grouped in blocks of 32, and block n sets bit n. Indices
                            // 1 to 32 set 0x01. Index 40 gives (40-1)/32 = 1 and sets 0x02. Index
                            // 100 gives 99/32 = 3 and sets 0x08.
                            int totalElementInt = (data.index - 1) / 32;
                            byte bitPosInt = (byte)(1 << totalElementInt);
                            TP_INT_changeFlag = (byte)(TP_INT_changeFlag | bitPosInt);

                            //Backup---Creating a TP_INT variable to backup variable monitor
                            TP_INT_Variable tp_int_backup_variable = weldatecBackupVariables.TP_INT_VariableCollection.TP_INT_VariableCollection.FirstOrDefault(x => x.GenericName == data.index
                             );
                            // Same update-or-append rule as TP_IN, against the TP_INT backup
                            // collection.
                            if (tp_int_backup_variable != null)
                            {
                                tp_int_backup_variable.Value = value;

                            }
                            else
                            {
                                weldatecBackupVariables.TP_INT_VariableCollection.TP_INT_VariableCollection.Add(new TP_INT_Variable()
                                {
                                    GenericName = data.index,
                                    Value = value
                                });
                            }
                            break;

                        case nameof(ClassType.TP_DECIMAL):
                            // Decimal values from the window are stored exactly as sent.
                            Instance.TP_DECIMAL[data.index].CandidateValue = value;
                            Instance.TP_DECIMAL[data.index].Value = value;

                            // Same 32-index blocks as TP_INT. Index 65 gives 64/32 = 2 and sets
                            // 0x04 in the decimal mask.
                            int totalElementDecimal = (data.index - 1) / 32;
                            byte bitPosDecimal = (byte)(1 << totalElementDecimal);
                            TP_DECIMAL_changeFlag = (byte)(TP_DECIMAL_changeFlag | bitPosDecimal);

                            //Backup---Creating a TP_Decimal variable to backup variable monitor
                            TP_DECIMAL_Variable tp_decimal_backup_variable = weldatecBackupVariables.TP_DECIMAL_VariableCollection.TP_DECIMAL_VariableCollection.FirstOrDefault(x => x.GenericName == data.index
                                 );
                            if (tp_decimal_backup_variable != null)
                            {
                                tp_decimal_backup_variable.Value = value;

                            }
                            else
                            {
                                weldatecBackupVariables.TP_DECIMAL_VariableCollection.TP_DECIMAL_VariableCollection.Add(new TP_DECIMAL_Variable()
                                {
                                    GenericName = data.index,
                                    Value = value
                                });
                            }
                            break;

                        case nameof(ClassType.TP_BARCODE):
                            //Restrict value upto 50
                            if (value.Length > 50)
                            {
                                // Longer values are cut to their first 50 characters; a
                                // 60-character scan keeps characters 0 to 49 in both table fields.
                                Instance.TP_BARCODE[data.index].CandidateValue = value.Substring(0, 50);
                                Instance.TP_BARCODE[data.index].Value = value.Substring(0, 50);
                            }
                            else
                            {
                                Instance.TP_BARCODE[data.index].CandidateValue = value;
                                Instance.TP_BARCODE[data.index].Value = value;
                            }
                            // The block size is an eighth of the table size, with a minimum of 1.
                            // With 16 barcode variables it is 2, and index 5 gives (5-1)/2 = 2,
                            // setting 0x04. With 5 variables, 5/8 is 0 and the size becomes 1.
                            int number = Math.Max(1, Instance.TP_BARCODE.Count() / 8);
                            int totalElementBarcode = (data.index - 1) / number;
                            byte bitPosBarcode = (byte)(1 << totalElementBarcode);
                            TP_BARCODE_changeFlag = (byte)(TP_BARCODE_changeFlag | bitPosBarcode);

                            //Backup---Creating a TP_BARCODE variable to backup variable monitor
                            TP_BARCODE_Variable tp_barcode_backup_variable = weldatecBackupVariables.TP_BARCODE_VariableCollection.TP_BARCODE_VariableCollection.FirstOrDefault(x => x.GenericName == data.index
                             );
                            if (tp_barcode_backup_variable != null)
                            {
                                tp_barcode_backup_variable.Value = value;

                            }
                            else
                            {
                                weldatecBackupVariables.TP_BARCODE_VariableCollection.TP_BARCODE_VariableCollection.Add(new TP_BARCODE_Variable()
                                {
                                    GenericName = data.index,
                                    Value = value
                                });
                            }
                            break;

                        case nameof(ClassType.TP_TIME_DATE):
                            // A TP_TIME_DATE value that is not exactly nine characters is dropped.
                            // The method returns here, so no table value, change bit, backup entry
                            // or backup file is written.
                            if (value.Length != 9)
                                return;

                            Instance.TP_TIME_DATE[data.index].CandidateValue = value;
                            Instance.TP_TIME_DATE[data.index].Value = value;

                            // The block size is derived from the TP_TIME_DATE table size, as for
                            // barcodes. With 24 entries it is 3, so index 7 gives (7-1)/3 = 2 and
                            // sets 0x04.
                            int number1 = Math.Max(1, Instance.TP_TIME_DATE.Count() / 8);
                            int totalElementTime = (data.index - 1) / number1;
                            byte bitPostime = (byte)(1 << totalElementTime);
                            TP_DATETIME_changeFlag = (byte)(TP_DATETIME_changeFlag | bitPostime);

                            //Backup---Creating a TP_TIME_DATE variable to backup variable monitor
                            TP_TIME_DATE_Variable tp_time_date_backup_variable = weldatecBackupVariables.TP_TIME_DATE_VariableCollection.TP_TIME_DATE_VariableCollection.FirstOrDefault(x => x.GenericName == data.index
                                 );
                            // Same update-or-append rule, against the TP_TIME_DATE backup
                            // collection.
                            if (tp_time_date_backup_variable != null)
                            {
                                tp_time_date_backup_variable.Value = value;

                            }
                            else
                            {
                                weldatecBackupVariables.TP_TIME_DATE_VariableCollection.TP_TIME_DATE_VariableCollection.Add(new TP_TIME_DATE_Variable()
                                {
                                    GenericName = data.index,
                                    Value = value
                                });
                            }
                            break;

                        case nameof(ClassType.Sio_INPUT):
                            // Sio_* cases update only the two table values. They have no change
                            // bit and no backup entry, yet the backup file is still rewritten
                            // after the switch.
                            Instance.Sio_INPUT[data.index].CandidateValue = value;
                            Instance.Sio_INPUT[data.index].Value = value;
                            break;

                        case nameof(ClassType.Sio_OUTPUT):
                            Instance.Sio_OUTPUT[data.index].CandidateValue = value;
                            Instance.Sio_OUTPUT[data.index].Value = value;
                            break;

                        case nameof(ClassType.Sio_ETHER):
                            Instance.Sio_ETHER[data.index].CandidateValue = value;
                            Instance.Sio_ETHER[data.index].Value = value;
                            break;

                        case nameof(ClassType.Sio_FLAG):
                            Instance.Sio_FLAG[data.index].CandidateValue = value;
                            Instance.Sio_FLAG[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_TIMER):
                            Instance.Sio_TIMER[data.index].CandidateValue = value;
                            Instance.Sio_TIMER[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_COUNTER):
                            Instance.Sio_COUNTER[data.index].CandidateValue = value;
                            Instance.Sio_COUNTER[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_SERIAL):
                            Instance.Sio_SERIAL[data.index].CandidateValue = value;
                            Instance.Sio_SERIAL[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_BARCODE):
                            Instance.Sio_BARCODE[data.index].CandidateValue = value;
                            Instance.Sio_BARCODE[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_BARCODE_MASTER):
                            Instance.Sio_BARCODE_MASTER[data.index].CandidateValue = value;
                            Instance.Sio_BARCODE_MASTER[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_BARCODELOG):
                            Instance.Sio_BARCODELOG[data.index].CandidateValue = value;
                            Instance.Sio_BARCODELOG[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_TIME_DATE):
                            Instance.Sio_TIME_DATE[data.index].CandidateValue = value;
                            Instance.Sio_TIME_DATE[data.index].Value = value;
                            break;
                        case nameof(ClassType.Sio_MATCH_NO):
                            Instance.Sio_MATCH_NO[data.index].CandidateValue = value;
                            Instance.Sio_MATCH_NO[data.index].Value = value;
                            break;
                        default:
                            break;
                    }

                    //Writing the backup variables to the backup file
                    BackupVariables();
                }
            }
        }

        /// <summary>
        /// Serializes the whole in-memory backup over the file on each call, creating the directory
        /// first if needed. Failures are logged and written to the console but not thrown, so table
        /// updates made by the caller stand even when saving fails.
        /// </summary>
        private void BackupVariables() {
            // Guards the serializer against a null backup object; in that case nothing is written.
            if (weldatecBackupVariables == null)
            {
                return;
            }
            try
            {
                var bakVariableDir = ExecutorFilePathBuilder.GetWELDATEC_BACKUP_VARIABLESFilePath();
                // Creates any missing folders on the path; existing folders are left alone.
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(bakVariableDir));
                var saveSerializer = new XmlSerializer(typeof(WELDATECBackupVariables));
                // FileMode.Create truncates any earlier content, so the file holds exactly the
                // current backup object after a successful write.
                using (FileStream bakVariableFileStream = new FileStream(bakVariableDir, FileMode.Create))
                {
                    saveSerializer.Serialize(bakVariableFileStream, weldatecBackupVariables);
                }
            }
            catch (Exception bkpException)
            {
                // The error is logged with its stack trace under the manager's log name, and the
                // method then returns normally.
                PlatformDiagnosticLogger.Instance.Logger.Error(LoggerConstants.WELDATEC_VARIABLE_MGR_APPNAME,
                    bkpException.Message, bkpException.StackTrace);
                System.Console.WriteLine("Backup Exception:" + bkpException.Message);
            }
        }


        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached; with
        /// no subscribers it does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }




        #region Default Init
        /// <summary>
        ///  For Testing Purpose to get things running by default init
        /// </summary>
        private void ReadAndStoreTP_INTDataUpdate()
        {
            // Builds a one-entry TP_INT table: index 1 with Value and CandidateValue both "0". The
            // file-based reader instead starts Value empty.
            tP_INTDictionary =
                new Dictionary<int, VariableMonitorInfo>
                {
                        { 1, new VariableMonitorInfo()
                        { Index=1,Value="0",CandidateValue="0",ClassType=ClassType.TP_INT,
                            UserDefinedName=string.Empty}
                        }
                };
        }
        #endregion
        #endregion
    }
}
