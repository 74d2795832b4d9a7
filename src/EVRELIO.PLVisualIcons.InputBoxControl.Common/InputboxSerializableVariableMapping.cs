/*
 * Identifies one variable by an enum class type, which StringEnumConverter writes by member name,
 * and a nullable index. No null handling is set, so an unset index is written as "index": null
 * rather than left out.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableVariableMapping
    {
        #region Properties

        private ClassType varClassType;
        [JsonProperty("classType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ClassType VarClassType
        {
            set { varClassType = value; }
            get { return varClassType; }
        }

        private int? varIndex;
        [JsonProperty("index")]
        public int? VarIndex
        {
            set { varIndex = value; }
            get { return varIndex; }
        }

        #endregion


    }
}
