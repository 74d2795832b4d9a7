/*
 * Identifies one variable by its class type, written by enum name under "classType", and a
 * nullable index under "index". An index never set stays null and is written as a JSON null,
 * because no null handling is set here.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignSerializableVariableMapping
    {
        private ClassType _VarClassType;
        private int? _VarIndex;
        
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("classType")]
        public ClassType VarClassType
        {
            get
            {
                return _VarClassType;
            }
            set
            {
                _VarClassType = value;
            }
        }

        [JsonProperty("index")]
        public int? VarIndex
        {
            get
            {
                return _VarIndex;
            }
            set
            {
                _VarIndex = value;
            }
        }
    }
}
