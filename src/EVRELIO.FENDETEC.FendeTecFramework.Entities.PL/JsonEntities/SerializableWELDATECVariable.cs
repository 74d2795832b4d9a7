using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities
{
    /// <summary>
    /// A WELDATEC variable that a compiled screen uses, as written to the used-variable JSON files.
    /// </summary>
    public class SerializableWELDATECVariable
    {
        public int WELDATECVariableIndex { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ClassType WELDATECVariableClassType { get; set; }

        public string WELDATECUserDefinedName { get; set; }

        public int? WELDATECVarPosition { get; set; }

        public bool IsDataLog { get; set; }

        public string Unit { get; set; }
    }
}
