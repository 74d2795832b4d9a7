/*
 * Holds the variable reference of a switch for JSON: its class type, written as an enum name, and
 * its index.
 */
namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.WELDATEC.Common;

    public class SwitchControlSerializableVariableMapping
    {
        private ClassType varClassType;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("classType")]
        public ClassType VarClassType
        {
            get
            {
                return this.varClassType;
            }
            set
            {
                this.varClassType = value;
            }
        }
        /// <summary>
        /// Unlike the access index, this index has no NullValueHandling set, so a null value is
        /// written as null and not omitted.
        /// </summary>
        private int? varIndex;
        [JsonProperty("index")]
        public int? VarIndex
        {
            get
            {
                return this.varIndex;
            }
            set
            {
                this.varIndex = value;
            }
        }
    }
}
