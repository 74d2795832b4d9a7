/*
 * Holds the access settings of a switch for JSON: the class type, the index and the flag state on
 * which access is allowed. All three are nullable, and any that is null is left out of the output.
 */
namespace EVRELIO.PLVisualIcons.SwitchControl.Common.SwitchControlSerializableEntities
{
    using Newtonsoft.Json;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
    public class SwitchControlSerializableAccess
    {
        private ClassType? accessClassType;
        /// <summary>
        /// The class type is written as its enum name and omitted when it is null.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        public ClassType? AccessClassType
        {
            get
            {
                return this.accessClassType;
            }
            set
            {
                this.accessClassType = value;
            }
        }
        private int? accessIndex;
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? AccessIndex
        {
            get
            {
                return this.accessIndex;
            }
            set
            {
                this.accessIndex = value;
            }
        }
        private AccessOnFlagType? accessOnFlagType;
        /// <summary>
        /// The allowed flag state is written as its enum name under "allowAccessOn" and omitted
        /// when it is null.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("allowAccessOn", NullValueHandling = NullValueHandling.Ignore)]
        public AccessOnFlagType? AccessOnFlagType
        {
            get
            {
                return this.accessOnFlagType;
            }
            set
            {
                this.accessOnFlagType = value;
            }
        }
    }
}
