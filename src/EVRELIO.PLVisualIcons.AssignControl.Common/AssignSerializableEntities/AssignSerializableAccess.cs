/*
 * Carries an assign control's access setting as JSON: a class type, an index and a flag type, each
 * nullable. Every property is marked to ignore nulls. An unset value is therefore left out of the
 * written JSON instead of being written as null, and an absent key leaves the value null after
 * reading.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignSerializableAccess
    {
        private ClassType? _AccessClassType;
        private int? _AccessIndex;
        private AccessOnFlagType? _AccessOnFlagType;

        /// <summary>
        /// Written by enum name rather than number; omitted from the output while null.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        public ClassType? AccessClassType
        {
            get
            {
                return _AccessClassType;
            }
            set
            {
                _AccessClassType = value;
            }
        }

        /// <summary>
        /// Nullable so that "no index" differs from index 0; a null index writes no "index" key at
        /// all.
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public int? AccessIndex
        {
            get
            {
                return _AccessIndex;
            }
            set
            {
                _AccessIndex = value;
            }
        }

        /// <summary>
        /// Written by name under "allowAccessOn", and likewise dropped when null.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("allowAccessOn", NullValueHandling = NullValueHandling.Ignore)]
        public AccessOnFlagType? AccessOnFlagType
        {
            get
            {
                return _AccessOnFlagType;
            }
            set
            {
                _AccessOnFlagType = value;
            }
        }
    }
}
