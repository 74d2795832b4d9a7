/*
 * Keeps one SerializableWELDATECVariable collection for each of seventeen variable categories and
 * writes them with XmlSerializer under an element named UsedVariables, one child element per
 * category. Three public operations touch every category. ClearUsedVariables empties them.
 * CopyContents merges another instance into this one: keys that are missing are added as fresh
 * copies made by GetNewSerialzableWELDATECVariable, and keys already present only get their
 * IsDataLog flag ORed. UpdateUsedVariablesfromWELDATECVariables fills every category from the
 * shared WELDATECVariableManager.Instance without clearing first. The constructor creates every
 * category object, so all three operations can run on a new instance without null checks.
 */
using System.Linq;
using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// When an instance is the root of an XmlSerializer document, its element is named
    /// UsedVariables. Each category is written as a child element named by the XmlElement attribute
    /// on its property, not by the private field name.
    /// </summary>
    [XmlRoot("UsedVariables")]
    public class UsedVariables
    {
        #region Class Variables

        /// <summary>
        /// Backing fields for the five TP categories. Each one must stay non-null, because
        /// ClearUsedVariables, the copy helpers and UpdateUsedVariablesfromWELDATECVariables all
        /// dereference it without a check.
        /// </summary>
        private TP_IN tP_IN;
        private TP_INT tP_INT;
        private TP_DECIMAL tP_DECIMAL;
        private TP_BARCODE tP_BARCODE;
        private TP_TIME_DATE tP_TIME_DATE;

        /// <summary>
        /// Backing fields for the twelve Sio categories, with the same non-null rule. The copy
        /// helpers also read these fields directly on the other instance, which private access
        /// within the same class allows.
        /// </summary>
        private Sio_INPUT sio_INPUT;
        private Sio_OUTPUT sio_OUTPUT;
        private Sio_ETHER sio_ETHER;
        private Sio_FLAG sio_FLAG;
        private Sio_TIMER sio_TIMER;
        private Sio_COUNTER sio_COUNTER;
        private Sio_SERIAL sio_SERIAL;
        private Sio_BARCODE sio_BARCODE;
        private Sio_BARCODE_MASTER sio_BARCODE_MASTER;
        private Sio_BARCODELOG sio_BARCODELOG;
        private Sio_TIME_DATE sio_TIME_DATE;
        private Sio_MATCH_NO sio_MATCH_NO;

        #endregion // Class Variables

        #region Class Constructors
        /// <summary>
        /// Creates one category object per field, so a fresh instance can be cleared, merged into
        /// or filled at once. XmlSerializer also needs this public parameterless constructor to
        /// build the object before it assigns properties read from XML.
        /// </summary>
        public UsedVariables()
        {
            this.tP_IN = new TP_IN();
            tP_INT = new TP_INT();
            tP_DECIMAL = new TP_DECIMAL();
            tP_BARCODE = new TP_BARCODE();
            tP_TIME_DATE = new TP_TIME_DATE();

            sio_INPUT = new Sio_INPUT();
            sio_OUTPUT = new Sio_OUTPUT();
            sio_ETHER = new Sio_ETHER();
            sio_FLAG = new Sio_FLAG();
            sio_TIMER = new Sio_TIMER();
            sio_COUNTER = new Sio_COUNTER();
            sio_SERIAL = new Sio_SERIAL();
            sio_BARCODE = new Sio_BARCODE();
            sio_BARCODE_MASTER = new Sio_BARCODE_MASTER();
            sio_BARCODELOG = new Sio_BARCODELOG();
            sio_TIME_DATE = new Sio_TIME_DATE();
            sio_MATCH_NO = new Sio_MATCH_NO();
        }
        #endregion

        #region DataMembers
        /// <summary>
        /// Each property hands out the live field, not a copy, so a caller that changes the
        /// returned object changes this instance. Assigning a new object replaces the whole
        /// category, and assigning null would make later Clear, Copy or Update calls throw
        /// NullReferenceException.
        /// </summary>
        [XmlElement("UsedTP_IN")]
        public TP_IN UsedTP_IN { get => tP_IN; set => tP_IN = value; }

        /// <summary>
        /// The attribute text is the XML element name. Changing it means XML written under the old
        /// name is no longer matched to this property on read, and the property keeps the object
        /// the constructor created.
        /// </summary>
        [XmlElement("UsedTP_INT")]
        public TP_INT UsedTP_INT { get => tP_INT; set => tP_INT = value; }

        [XmlElement("UsedTP_DECIMAL")]
        public TP_DECIMAL UsedTP_DECIMAL { get => tP_DECIMAL; set => tP_DECIMAL = value; }

        [XmlElement("UsedTP_BARCODE")]
        public TP_BARCODE UsedTP_BARCODE { get => tP_BARCODE; set => tP_BARCODE = value; }

        [XmlElement("UsedTP_TIME_DATE")]
        public TP_TIME_DATE UsedTP_TIME_DATE { get => tP_TIME_DATE; set => tP_TIME_DATE = value; }

        /// <summary>
        /// The Sio properties follow the same live-field rule as the TP ones. Replacing one through
        /// its setter also changes which object the copy helpers of other instances read when this
        /// instance is their source.
        /// </summary>
        [XmlElement("UsedSio_INPUT")]
        public Sio_INPUT UsedSio_INPUT { get => sio_INPUT; set => sio_INPUT = value; }

        [XmlElement("UsedSio_ETHER")]
        public Sio_ETHER UsedSio_ETHER { get => sio_ETHER; set => sio_ETHER = value; }

        [XmlElement("UsedSio_OUTPUT")]
        public Sio_OUTPUT UsedSio_OUTPUT { get => sio_OUTPUT; set => sio_OUTPUT = value; }

        [XmlElement("UsedSio_FLAG")]
        public Sio_FLAG UsedSio_FLAG { get => sio_FLAG; set => sio_FLAG = value; }

        [XmlElement("UsedSio_TIMER")]
        public Sio_TIMER UsedSio_TIMER { get => sio_TIMER; set => sio_TIMER = value; }

        [XmlElement("UsedSio_COUNTER")]
        public Sio_COUNTER UsedSio_COUNTER { get => sio_COUNTER; set => sio_COUNTER = value; }

        [XmlElement("UsedSio_SERIAL")]
        public Sio_SERIAL UsedSio_SERIAL { get => sio_SERIAL; set => sio_SERIAL = value; }

        [XmlElement("UsedSio_BARCODE")]
        public Sio_BARCODE UsedSio_BARCODE { get => sio_BARCODE; set => sio_BARCODE = value; }

        [XmlElement("UsedSio_BARCODE_MASTER")]
        public Sio_BARCODE_MASTER UsedSio_BARCODE_MASTER { get => sio_BARCODE_MASTER; set => sio_BARCODE_MASTER = value; }

        [XmlElement("UsedSio_BARCODELOG")]
        public Sio_BARCODELOG UsedSio_BARCODELOG { get => sio_BARCODELOG; set => sio_BARCODELOG = value; }

        [XmlElement("UsedSio_TIME_DATE")]
        public Sio_TIME_DATE UsedSio_TIME_DATE { get => sio_TIME_DATE; set => sio_TIME_DATE = value; }
        
        [XmlElement("UsedSio_MATCH_NO")]
        public Sio_MATCH_NO UsedSio_MATCH_NO { get => sio_MATCH_NO; set => sio_MATCH_NO = value; }
        
        #endregion // DataMembers

        #region Public Functions

        /// <summary>
        /// clear the collection from each of the Class
        /// </summary>
        public void ClearUsedVariables()
        {
            // Every call is delegated to the category object held in the field. The fields are not
            // replaced, so references handed out earlier by the properties still point at this
            // instance's categories after clearing.
            tP_IN.ClearVariableMapping();
            tP_INT.ClearVariableMapping();
            tP_DECIMAL.ClearVariableMapping();
            tP_BARCODE.ClearVariableMapping();
            tP_TIME_DATE.ClearVariableMapping();

            // All seventeen fields are covered here. A category added to the class needs its own
            // call here, as well as in CopyContents and UpdateUsedVariablesfromWELDATECVariables,
            // or it would silently keep old entries.
            sio_INPUT.ClearVariableMapping();
            sio_OUTPUT.ClearVariableMapping();
            sio_ETHER.ClearVariableMapping();
            sio_FLAG.ClearVariableMapping();
            sio_TIMER.ClearVariableMapping();
            sio_COUNTER.ClearVariableMapping();
            sio_SERIAL.ClearVariableMapping();
            sio_BARCODE.ClearVariableMapping();
            sio_BARCODE_MASTER.ClearVariableMapping();
            sio_BARCODELOG.ClearVariableMapping();
            sio_TIME_DATE.ClearVariableMapping();
            sio_MATCH_NO.ClearVariableMapping();
        }

        /// <summary>
        /// Copy The contents of usedVariablesToBeCopied, To this object
        /// </summary>
        /// <param name="usedVariablesToBeCopied"></param>
        public void CopyContents(UsedVariables usedVariablesToBeCopied)
        {
            // The argument must not be null, as each helper reads its fields at once. This is a
            // merge, not a replacement: entries found only in this instance are kept. Passing this
            // instance itself finds every key present, so only the IsDataLog OR runs and nothing
            // is added.
            CopyToUsedTP_IN(usedVariablesToBeCopied);
            CopyToUsedTP_INT(usedVariablesToBeCopied);
            CopyToUsedTP_DECIMAL(usedVariablesToBeCopied);
            CopyToUsedTP_BARCODE(usedVariablesToBeCopied);
            CopyToUsedTP_TIME_DATE(usedVariablesToBeCopied);

            // Categories are merged one after another with no rollback. If a helper throws, the
            // categories before it are already merged and the ones after it are untouched.
            CopyToUsedSio_INPUT(usedVariablesToBeCopied);
            CopyToUsedSio_OUTPUT(usedVariablesToBeCopied);
            CopyToUsedSio_ETHER(usedVariablesToBeCopied);
            CopyToUsedSio_FLAG(usedVariablesToBeCopied);
            CopyToUsedSio_TIMER(usedVariablesToBeCopied);
            CopyToUsedSio_COUNTER(usedVariablesToBeCopied);
            CopyToUsedSio_SERIAL(usedVariablesToBeCopied);
            CopyToUsedSio_BARCODE(usedVariablesToBeCopied);
            CopyToUsedSio_BARCODE_MASTER(usedVariablesToBeCopied);
            CopyToUsedSio_BARCODELOG(usedVariablesToBeCopied);
            CopyToUsedSio_TIME_DATE(usedVariablesToBeCopied);
            CopyToUsedSio_MATCH_NO(usedVariablesToBeCopied);
        }

        /// <summary>
        /// copy the content to TP_TIME_DATE
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedTP_TIME_DATE(UsedVariables x)
        {
            // Walks every entry of the source category and only reads the source. Each added entry
            // is a new object, so later changes to a source entry do not reach the entry created
            // here.
            foreach (var variable in x.tP_TIME_DATE.TP_TIME_DATECollection)
            {
                // A key that is missing here gets a full copy of the source entry, carrying over
                // its class type, index, name, unit, position and IsDataLog.
                if (!tP_TIME_DATE.TP_TIME_DATECollection.ContainsKey(variable.Key))
                {
                    // The copy is built before adding. The key handed to AddVariableMapping is the
                    // copy's WELDATECVariableIndex, taken from the source entry's value rather
                    // than from the dictionary key that was just tested.
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    tP_TIME_DATE.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // For a key already present, only IsDataLog is merged, using OR. Target false
                    // and source true gives true; target true and source false stays true. A merge
                    // can therefore switch logging on but never off, and the name, unit and
                    // position of the existing entry are left as they were.
                    tP_TIME_DATE.TP_TIME_DATECollection[variable.Key].IsDataLog = tP_TIME_DATE.TP_TIME_DATECollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_FLAG
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_FLAG(UsedVariables x)
        {
            // The same add-or-merge pass, applied to the flag category. An empty source collection
            // leaves this category unchanged.
            foreach (var variable in x.sio_FLAG.Sio_FLAGCollection)
            {
                if (!sio_FLAG.Sio_FLAGCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_FLAG.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else 
                {
                    // Worked case: this instance holds a flag entry with IsDataLog false, and the
                    // source has the same key with IsDataLog true. After the merge the existing
                    // entry reads true, and no second entry is created.
                    sio_FLAG.Sio_FLAGCollection[variable.Key].IsDataLog = sio_FLAG.Sio_FLAGCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to TP_INT
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedTP_INT(UsedVariables x)
        {
            // Integer variables of the TP_INT category are merged with the same rule. Entries that
            // exist only here are never removed.
            foreach (var variable in x.tP_INT.TP_INTCollection)
            {
                if (!tP_INT.TP_INTCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    tP_INT.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The existing entry object is changed in place rather than replaced. Any
                    // reference to it held elsewhere sees the new IsDataLog value.
                    tP_INT.TP_INTCollection[variable.Key].IsDataLog = tP_INT.TP_INTCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to TP_DECIMAL
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedTP_DECIMAL(UsedVariables x)
        {
            // The TP_DECIMAL category uses the same merge. Since values are copied by property,
            // the source and target entries stay separate objects after the add.
            foreach (var variable in x.tP_DECIMAL.TP_DECIMALCollection)
            {
                if (!tP_DECIMAL.TP_DECIMALCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    tP_DECIMAL.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // With both flags false the result stays false. Merging a source that logs
                    // nothing changes no existing entry of this category.
                    tP_DECIMAL.TP_DECIMALCollection[variable.Key].IsDataLog = tP_DECIMAL.TP_DECIMALCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to TP_BARCODE
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedTP_BARCODE(UsedVariables x)
        {
            // TP_BARCODE entries are added or OR-merged exactly as in the other helpers. The order
            // of iteration over the source only decides the order of AddVariableMapping calls.
            foreach (var variable in x.tP_BARCODE.TP_BARCODECollection)
            {
                if (!tP_BARCODE.TP_BARCODECollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    tP_BARCODE.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // Only an already-present key reaches this branch. A key added earlier in this
                    // same loop is not seen again, because each source key appears once in the
                    // source collection.
                    tP_BARCODE.TP_BARCODECollection[variable.Key].IsDataLog = tP_BARCODE.TP_BARCODECollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_INPUT
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_INPUT(UsedVariables x)
        {
            // Sio_INPUT entries are merged one key at a time. The source and target are distinct
            // collections unless both arguments are the same instance, in which case every key is
            // found and only this OR branch runs.
            foreach (var variable in x.sio_INPUT.Sio_INPUTCollection)
            {
                if (!sio_INPUT.Sio_INPUTCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_INPUT.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // OR keeps the flag if either side had it. Example: three existing input keys
                    // with flags true, false, false, merged with a source where the second key is
                    // true, end as true, true, false.
                    sio_INPUT.Sio_INPUTCollection[variable.Key].IsDataLog = sio_INPUT.Sio_INPUTCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_OUTPUT
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_OUTPUT(UsedVariables x)
        {
            // Sio_OUTPUT entries are merged with the same add-or-OR rule. Entries the source lacks
            // stay untouched.
            foreach (var variable in x.sio_OUTPUT.Sio_OUTPUTCollection)
            {
                if (!sio_OUTPUT.Sio_OUTPUTCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_OUTPUT.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The merge keeps the target's other settings, so a source entry with a
                    // different user-defined name for the same key does not rename the existing
                    // entry.
                    sio_OUTPUT.Sio_OUTPUTCollection[variable.Key].IsDataLog = sio_OUTPUT.Sio_OUTPUTCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to sio_ETHER
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_ETHER(UsedVariables x)
        {
            // Sio_ETHER entries are merged like the rest. New ones arrive carrying the source's
            // IsDataLog value as it was, not ORed with anything.
            foreach (var variable in x.sio_ETHER.Sio_ETHERCollection)
            {
                if (!sio_ETHER.Sio_ETHERCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_ETHER.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // IsDataLog is the only property reconciled for keys found on both sides.
                    sio_ETHER.Sio_ETHERCollection[variable.Key].IsDataLog = sio_ETHER.Sio_ETHERCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to TP_IN
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedTP_IN(UsedVariables x)
        {
            // TP_IN is merged first by CopyContents. Its entries follow the same rule: copy when
            // the key is missing, otherwise OR the logging flag.
            foreach (var variable in x.tP_IN.TP_INCollection)
            {
                if (!tP_IN.TP_INCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    tP_IN.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // An existing TP_IN entry keeps its own unit and position even when the source
                    // entry differs. Only the boolean flag moves.
                    tP_IN.TP_INCollection[variable.Key].IsDataLog = tP_IN.TP_INCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to sio_TIMER
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_TIMER(UsedVariables x)
        {
            // Sio_TIMER entries are merged with the same add-or-OR pass over the source
            // collection.
            foreach (var variable in x.sio_TIMER.Sio_TIMERCollection)
            {
                if (!sio_TIMER.Sio_TIMERCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_TIMER.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // A timer entry already marked for logging stays marked, whatever the source
                    // says.
                    sio_TIMER.Sio_TIMERCollection[variable.Key].IsDataLog = sio_TIMER.Sio_TIMERCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_COUNTER
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_COUNTER(UsedVariables x)
        {
            // Sio_COUNTER entries are merged with the same add-or-OR pass. An empty source does
            // nothing here.
            foreach (var variable in x.sio_COUNTER.Sio_COUNTERCollection)
            {
                if (!sio_COUNTER.Sio_COUNTERCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_COUNTER.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The OR leaves an existing counter entry unchanged unless the source flag is
                    // true and the target flag is false.
                    sio_COUNTER.Sio_COUNTERCollection[variable.Key].IsDataLog = sio_COUNTER.Sio_COUNTERCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_SERIAL
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_SERIAL(UsedVariables x)
        {
            // Sio_SERIAL entries are copied or merged by the same rule. Each new entry is built
            // field by field by GetNewSerialzableWELDATECVariable.
            foreach (var variable in x.sio_SERIAL.Sio_SERIALCollection)
            {
                if (!sio_SERIAL.Sio_SERIALCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_SERIAL.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // For serial entries present on both sides, only the logging flag is combined.
                    sio_SERIAL.Sio_SERIALCollection[variable.Key].IsDataLog = sio_SERIAL.Sio_SERIALCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_BARCODE
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_BARCODE(UsedVariables x)
        {
            // Sio_BARCODE entries are merged one key at a time, separately from TP_BARCODE and
            // Sio_BARCODE_MASTER, which have their own collections and helpers.
            foreach (var variable in x.sio_BARCODE.Sio_BARCODECollection)
            {
                if (!sio_BARCODE.Sio_BARCODECollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_BARCODE.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The existing barcode entry's flag becomes true if either side's flag is
                    // true.
                    sio_BARCODE.Sio_BARCODECollection[variable.Key].IsDataLog = sio_BARCODE.Sio_BARCODECollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_BARCODE_MASTER
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_BARCODE_MASTER(UsedVariables x)
        {
            // Sio_BARCODE_MASTER entries are merged with the same add-or-OR rule used by all
            // seventeen helpers.
            foreach (var variable in x.sio_BARCODE_MASTER.Sio_BARCODE_MASTERCollection)
            {
                if (!sio_BARCODE_MASTER.Sio_BARCODE_MASTERCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_BARCODE_MASTER.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The master entry already here keeps every property except IsDataLog, which
                    // can only go from false to true.
                    sio_BARCODE_MASTER.Sio_BARCODE_MASTERCollection[variable.Key].IsDataLog = sio_BARCODE_MASTER.Sio_BARCODE_MASTERCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_BARCODELOG
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_BARCODELOG(UsedVariables x)
        {
            // Sio_BARCODELOG entries are merged in the same way. Missing keys are copied in full,
            // including the source's IsDataLog.
            foreach (var variable in x.sio_BARCODELOG.Sio_BARCODELOGCollection)
            {
                if (!sio_BARCODELOG.Sio_BARCODELOGCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_BARCODELOG.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // As elsewhere, a false source flag never clears a true target flag.
                    sio_BARCODELOG.Sio_BARCODELOGCollection[variable.Key].IsDataLog = sio_BARCODELOG.Sio_BARCODELOGCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_TIME_DATE
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_TIME_DATE(UsedVariables x)
        {
            // Sio_TIME_DATE entries are merged separately from TP_TIME_DATE, even though both hold
            // time-and-date variables.
            foreach (var variable in x.sio_TIME_DATE.Sio_TIME_DATECollection)
            {
                if (!sio_TIME_DATE.Sio_TIME_DATECollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_TIME_DATE.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // Combining the time-and-date flags by OR makes the merge order-independent
                    // for IsDataLog. Merging A then B gives the same flags as merging B then A.
                    sio_TIME_DATE.Sio_TIME_DATECollection[variable.Key].IsDataLog = sio_TIME_DATE.Sio_TIME_DATECollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// copy the content to Sio_MATCH_NO
        /// </summary>
        /// <param name="x"></param>
        private void CopyToUsedSio_MATCH_NO(UsedVariables x)
        {
            // Sio_MATCH_NO is the last category merged by CopyContents, so an exception here
            // leaves all sixteen other categories already merged.
            foreach (var variable in x.sio_MATCH_NO.Sio_MATCH_NOCollection)
            {
                if (!sio_MATCH_NO.Sio_MATCH_NOCollection.ContainsKey(variable.Key))
                {
                    SerializableWELDATECVariable serVariable = GetNewSerialzableWELDATECVariable(variable.Value);
                    sio_MATCH_NO.AddVariableMapping(serVariable.WELDATECVariableIndex, serVariable);
                }
                else
                {
                    // The match-number entry already present keeps its own settings; only the
                    // logging flag is ORed in.
                    sio_MATCH_NO.Sio_MATCH_NOCollection[variable.Key].IsDataLog = sio_MATCH_NO.Sio_MATCH_NOCollection[variable.Key].IsDataLog || variable.Value.IsDataLog;
                }
            }
        }

        /// <summary>
        /// Create a new copy of the SerializableWELDATECVariable
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private static SerializableWELDATECVariable GetNewSerialzableWELDATECVariable(SerializableWELDATECVariable x)
        {
            // Copies six properties (class type, index, user-defined name, IsDataLog, Unit and
            // position) into a new instance, so the result never shares the entry object with the
            // source. If SerializableWELDATECVariable gains another property, it must be listed
            // here as well, or CopyContents will drop it. The argument must not be null, and the
            // method uses no instance state.
            return new SerializableWELDATECVariable()
            {
                WELDATECVariableClassType = x.WELDATECVariableClassType,
                WELDATECVariableIndex = x.WELDATECVariableIndex,
                WELDATECUserDefinedName = x.WELDATECUserDefinedName,
                IsDataLog = x.IsDataLog,
                Unit = x.Unit,
                WELDATECVarPosition= x.WELDATECVarPosition,
            };
        }

        /// <summary>
        /// Update the Used Variables collection with the WELDATECVariables
        /// </summary>
        public void UpdateUsedVariablesfromWELDATECVariables()
        {
            #region TP_IN

            // Reads the TP_IN boolean variables from the shared WELDATECVariableManager.Instance.
            // A null collection is replaced by an empty sequence through ??, so a category the
            // manager has not filled is skipped instead of throwing.
            var TP_INBooleanVariable = WELDATECVariableManager.Instance.TP_IN.BooleanVariableCollection;
            foreach (var variable in TP_INBooleanVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.BooleanVariable>())
            {
                // Each manager variable becomes an entry holding only the class type, GenericName
                // as its index and the user-defined name. IsDataLog, Unit and position are not set
                // here, so they keep whatever the constructor gives them.
                SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                converted.WELDATECVariableClassType = ClassType.TP_IN;
                converted.WELDATECVariableIndex = variable.GenericName;
                converted.WELDATECUserDefinedName = variable.UserDefinedName;

                // Nothing is cleared or checked before adding, so a GenericName already in the
                // collection is handled entirely by AddVariableMapping. Calling ClearUsedVariables
                // first avoids that case and gives a rebuild instead of an accumulation.
                tP_IN.AddVariableMapping(converted.WELDATECVariableIndex, converted);
            }
            #endregion //TP_IN

            #region Sio_ETHER

            // Sio_ETHER is also built from a boolean collection. The ClassType tag stores the
            // category in the entry itself, so it survives being moved into another collection by
            // CopyContents.
            var Sio_ETHERBooleanVariable = WELDATECVariableManager.Instance.Sio_ETHER.BooleanVariableCollection;
            foreach (var variable in Sio_ETHERBooleanVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.BooleanVariable>())
            {
                SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                converted.WELDATECVariableClassType = ClassType.Sio_ETHER;
                converted.WELDATECVariableIndex = variable.GenericName;
                converted.WELDATECUserDefinedName = variable.UserDefinedName;

                // Like every block here, this adds into the field directly. A caller holding the
                // object from UsedSio_ETHER sees the new entries.
                sio_ETHER.AddVariableMapping(converted.WELDATECVariableIndex, converted);
            }
            #endregion // Sio_ETHER

            #region Sio_FLAG

            // Flag variables come from the boolean collection of the Sio_FLAG category, with the
            // same null-to-empty guard.
            var Sio_FLAGBooleanVariable = WELDATECVariableManager.Instance.Sio_FLAG.BooleanVariableCollection;
            foreach (var variable in Sio_FLAGBooleanVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.BooleanVariable>())
            {
                SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                converted.WELDATECVariableClassType = ClassType.Sio_FLAG;
                converted.WELDATECVariableIndex = variable.GenericName;
                converted.WELDATECUserDefinedName = variable.UserDefinedName;

                // The key is GenericName, the same value stored as WELDATECVariableIndex, so the
                // merge in CopyContents can match these entries by that key later.
                sio_FLAG.AddVariableMapping(converted.WELDATECVariableIndex, converted);
            }
            #endregion // Sio_FLAG

            #region Sio_INPUT

            // Input variables are read from the Sio_INPUT boolean collection. An empty collection
            // adds nothing and leaves existing entries in place.
            var Sio_INPUTBooleanVariable = WELDATECVariableManager.Instance.Sio_INPUT.BooleanVariableCollection;
            foreach (var variable in Sio_INPUTBooleanVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.BooleanVariable>())
            {
                SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                converted.WELDATECVariableClassType = ClassType.Sio_INPUT;
                converted.WELDATECVariableIndex = variable.GenericName;
                converted.WELDATECUserDefinedName = variable.UserDefinedName;

                // Entries already present in sio_INPUT from earlier calls or merges are not
                // removed by this method.
                sio_INPUT.AddVariableMapping(converted.WELDATECVariableIndex, converted);
            }
            #endregion // Sio_INPUT

            #region Sio_OUTPUT

            // Output variables are read from the Sio_OUTPUT boolean collection, the last of the
            // five boolean-backed categories.
            var Sio_OUTPUTBooleanVariable = WELDATECVariableManager.Instance.Sio_OUTPUT.BooleanVariableCollection;
            foreach (var variable in Sio_OUTPUTBooleanVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.BooleanVariable>())
            {
                SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                converted.WELDATECVariableClassType = ClassType.Sio_OUTPUT;
                converted.WELDATECVariableIndex = variable.GenericName;
                converted.WELDATECUserDefinedName = variable.UserDefinedName;

                // After this point every boolean-backed category has been refreshed; the remaining
                // twelve categories come from integer or string collections.
                sio_OUTPUT.AddVariableMapping(converted.WELDATECVariableIndex, converted);
            }
            #endregion // Sio_OUTPUT
            
            {
                #region TP_INT 

                // The surrounding braces only open a nested scope and change nothing at run time.
                // TP_INT is read from an integer collection, with the same null guard using an
                // empty IntegerVariable sequence.
                var TP_INTIntegerVariable = WELDATECVariableManager.Instance.TP_INT.IntegerVariableCollection;
                foreach (var variable in TP_INTIntegerVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.IntegerVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.TP_INT;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    // Integer-backed entries get the same three properties as boolean ones; the
                    // variable's value is not copied into the entry.
                    tP_INT.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }

                #endregion // TP_INT

                #region TP_DECIMAL 

                // TP_DECIMAL is filled from the manager's StringVariableCollection, not an integer
                // one, so its null guard uses an empty StringVariable sequence.
                var TP_DECIMALStringVariable = WELDATECVariableManager.Instance.TP_DECIMAL.StringVariableCollection;
                foreach (var variable in TP_DECIMALStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.TP_DECIMAL;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    // Decimal entries carry no numeric value here either, only their class type,
                    // GenericName and user-defined name.
                    tP_DECIMAL.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // TP_DECIMAL

                #region TP_BARCODE 

                // TP_BARCODE entries are built from string variables in the same way, with a
                // missing collection treated as empty.
                var TP_BARCODEStringVariable = WELDATECVariableManager.Instance.TP_BARCODE.StringVariableCollection;
                foreach (var variable in TP_BARCODEStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.TP_BARCODE;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    tP_BARCODE.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion //TP_BARCODE

                #region Sio_TIMER 

                // Sio_TIMER is the second integer-backed category. A null collection again adds
                // nothing.
                var Sio_TIMERIntegerVariable = WELDATECVariableManager.Instance.Sio_TIMER.IntegerVariableCollection;
                foreach (var variable in Sio_TIMERIntegerVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.IntegerVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_TIMER;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    // Timer entries are keyed by GenericName like every other category, so the
                    // same GenericName in two categories lands in two different collections
                    // without conflict here.
                    sio_TIMER.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_TIMER

                #region Sio_COUNTER 

                // Sio_COUNTER is the last integer-backed category, read with the same guard.
                var Sio_COUNTERIntegerVariable = WELDATECVariableManager.Instance.Sio_COUNTER.IntegerVariableCollection;
                foreach (var variable in Sio_COUNTERIntegerVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.IntegerVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_COUNTER;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_COUNTER.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_COUNTER

                #region Sio_SERIAL 

                // Sio_SERIAL starts the run of string-backed Sio categories, each read through
                // StringVariableCollection.
                var Sio_SERIALStringVariable = WELDATECVariableManager.Instance.Sio_SERIAL.StringVariableCollection;
                foreach (var variable in Sio_SERIALStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_SERIAL;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_SERIAL.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_SERIAL

                #region Sio_BARCODE 

                // Sio_BARCODE entries are built the same way and kept apart from TP_BARCODE and
                // Sio_BARCODE_MASTER by their own field and ClassType value.
                var Sio_BARCODEStringVariable = WELDATECVariableManager.Instance.Sio_BARCODE.StringVariableCollection;
                foreach (var variable in Sio_BARCODEStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_BARCODE;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_BARCODE.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_BARCODE

                #region Sio_BARCODE_MASTER 

                // Sio_BARCODE_MASTER variables are read from their own string collection with the
                // usual null-to-empty guard.
                var Sio_BARCODE_MASTERStringVariable = WELDATECVariableManager.Instance.Sio_BARCODE_MASTER.StringVariableCollection;
                foreach (var variable in Sio_BARCODE_MASTERStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_BARCODE_MASTER;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_BARCODE_MASTER.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_BARCODE_MASTER

                #region Sio_BARCODELOG 

                // Sio_BARCODELOG variables are converted the same way. IsDataLog is still left
                // unset, whatever the category name suggests.
                var Sio_BARCODELOGStringVariable = WELDATECVariableManager.Instance.Sio_BARCODELOG.StringVariableCollection;
                foreach (var variable in Sio_BARCODELOGStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_BARCODELOG;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_BARCODELOG.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_BARCODELOG

                #region Sio_TIME_DATE 

                // Sio_TIME_DATE variables come from the Sio category of the manager, separate from
                // the TP_TIME_DATE block that follows.
                var Sio_TIME_DATEStringVariable = WELDATECVariableManager.Instance.Sio_TIME_DATE.StringVariableCollection;
                foreach (var variable in Sio_TIME_DATEStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_TIME_DATE;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    sio_TIME_DATE.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_TIME_DATE

                #region TP_TIME_DATE 

                // TP_TIME_DATE is filled after the Sio time-and-date category. The order of these
                // blocks decides only the order of AddVariableMapping calls, since each writes to
                // a different field.
                var TP_TIME_DATEStringVariable = WELDATECVariableManager.Instance.TP_TIME_DATE.StringVariableCollection;
                foreach (var variable in TP_TIME_DATEStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.TP_TIME_DATE;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    tP_TIME_DATE.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // TP_TIME_DATE

                #region Sio_MATCH_NO 

                // Sio_MATCH_NO is the last category read. When this block ends, all seventeen
                // fields have had their manager variables added.
                var Sio_MATCH_NOStringVariable = WELDATECVariableManager.Instance.Sio_MATCH_NO.StringVariableCollection;
                foreach (var variable in Sio_MATCH_NOStringVariable ?? Enumerable.Empty<EVRELIO.WELDATEC.BririRio.Entities.PL.Variables.StringVariable>())
                {
                    SerializableWELDATECVariable converted = new SerializableWELDATECVariable();
                    converted.WELDATECVariableClassType = ClassType.Sio_MATCH_NO;
                    converted.WELDATECVariableIndex = variable.GenericName;
                    converted.WELDATECUserDefinedName = variable.UserDefinedName;

                    // A failure in any AddVariableMapping call leaves the categories handled
                    // before it already filled, because nothing here is rolled back.
                    sio_MATCH_NO.AddVariableMapping(converted.WELDATECVariableIndex, converted);
                }
                #endregion // Sio_MATCH_NO
            }
        }
        #endregion // Public Functions

    }
}
