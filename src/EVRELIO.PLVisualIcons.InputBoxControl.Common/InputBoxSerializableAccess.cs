using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using EVRELIO.WELDATEC.Common;

using StyleMaps = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using System;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    /// <summary>
    /// Represents Serializable Access
    /// </summary>
    public class InputBoxSerializableAccess 
    {
        #region Properties        

        /// <summary>
        /// Access ClassType
        /// </summary>
        [JsonProperty("classType", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Nullable<ClassType> AccessClassType { get; set; }

        /// <summary>
        /// Access Index
        /// </summary>
        [JsonProperty("index", NullValueHandling = NullValueHandling.Ignore)]
        public Nullable<int> AccessIndex { get; set; }

        /// <summary>
        /// Access On Flag Type
        /// </summary>
        [JsonProperty("allowAccessOn", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Nullable<AccessOnFlagType> AccessOnFlagType { get; set; }

        #endregion Properties
    }
}
