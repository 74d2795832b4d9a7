/*
 * Keeps a screen's used variables grouped by variable class, with one mapping type per class. Each
 * mapping keeps its variables in one protected dictionary keyed by variable index. Each subclass
 * exposes that same dictionary under its own property name. When a mapping is serialized, its
 * property name therefore identifies the variable class. The name matters because every mapping's
 * entries otherwise have the same shape. Callers fill a mapping with AddVariableMapping and empty
 * it with ClearVariableMapping; the subclass property sees those changes because it returns the
 * same object.
 */
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities
{
    /// <summary>
    /// The used variables of one variable class, keyed by variable index.
    /// </summary>
    public abstract class UsedVariableMapping
    {
        /// <summary>
        /// The dictionary is created with the mapping. A subclass's collection property reads and
        /// writes this field directly, so a dictionary assigned through that property becomes the
        /// one AddVariableMapping and ClearVariableMapping work on.
        /// </summary>
        protected SerializableDictionary<int, SerializableWELDATECVariable> variables = new SerializableDictionary<int, SerializableWELDATECVariable>();

        /// <summary>
        /// Assigns through the indexer. Under dictionary semantics, calling this twice with index 5
        /// leaves only the second variable rather than failing on the duplicate key.
        /// </summary>
        public void AddVariableMapping(int index, SerializableWELDATECVariable variable)
        {
            variables[index] = variable;
        }

        /// <summary>
        /// Empties the dictionary in place. A reference taken earlier from the subclass collection
        /// property therefore sees the same, now empty, dictionary.
        /// </summary>
        public void ClearVariableMapping()
        {
            variables.Clear();
        }
    }

    public class TP_IN : UsedVariableMapping
    {
        /// <summary>
        /// The getter returns the shared field itself rather than a copy. If null is assigned, the
        /// field becomes null, and a later AddVariableMapping or ClearVariableMapping throws
        /// NullReferenceException.
        /// </summary>
        public SerializableDictionary<int, SerializableWELDATECVariable> TP_INCollection { get => variables; set => variables = value; }
    }

    public class TP_INT : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> TP_INTCollection { get => variables; set => variables = value; }
    }

    public class TP_DECIMAL : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> TP_DECIMALCollection { get => variables; set => variables = value; }
    }

    public class TP_BARCODE : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> TP_BARCODECollection { get => variables; set => variables = value; }
    }

    public class TP_TIME_DATE : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> TP_TIME_DATECollection { get => variables; set => variables = value; }
    }

    /// <summary>
    /// The Sio_ mappings repeat the TP_ pattern exactly; each one differs only in the name of its
    /// collection property.
    /// </summary>
    public class Sio_INPUT : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_INPUTCollection { get => variables; set => variables = value; }
    }

    public class Sio_OUTPUT : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_OUTPUTCollection { get => variables; set => variables = value; }
    }

    public class Sio_ETHER : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_ETHERCollection { get => variables; set => variables = value; }
    }

    public class Sio_FLAG : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_FLAGCollection { get => variables; set => variables = value; }
    }

    public class Sio_TIMER : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_TIMERCollection { get => variables; set => variables = value; }
    }

    public class Sio_COUNTER : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_COUNTERCollection { get => variables; set => variables = value; }
    }

    public class Sio_SERIAL : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_SERIALCollection { get => variables; set => variables = value; }
    }

    public class Sio_BARCODE : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_BARCODECollection { get => variables; set => variables = value; }
    }

    public class Sio_BARCODE_MASTER : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_BARCODE_MASTERCollection { get => variables; set => variables = value; }
    }

    public class Sio_BARCODELOG : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_BARCODELOGCollection { get => variables; set => variables = value; }
    }

    public class Sio_TIME_DATE : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_TIME_DATECollection { get => variables; set => variables = value; }
    }

    /// <summary>
    /// A new variable class needs the same two pieces: a subclass and a distinctly named property
    /// that forwards to the shared field.
    /// </summary>
    public class Sio_MATCH_NO : UsedVariableMapping
    {
        public SerializableDictionary<int, SerializableWELDATECVariable> Sio_MATCH_NOCollection { get => variables; set => variables = value; }
    }
}
