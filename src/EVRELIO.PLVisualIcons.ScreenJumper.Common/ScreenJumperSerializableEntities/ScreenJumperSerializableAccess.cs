using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common.ScreenJumperSerializableEntities
{
    /// <summary>
    /// Class for access map properties.
    /// </summary>
    public class ScreenJumperSerializableAccess
    {
        /// <summary>
        /// Gets or sets the access class type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        public ClassType? AccessClassType { get; set; }

        /// <summary>
        /// Gets or sets the access index.
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? AccessIndex { get; set; }

        /// <summary>
        /// Gets or sets the AccessOnFlagType.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("allowAccessOn", NullValueHandling = NullValueHandling.Ignore)]
        public AccessOnFlagType? AccessOnFlagType { get; set; }
    }
}
