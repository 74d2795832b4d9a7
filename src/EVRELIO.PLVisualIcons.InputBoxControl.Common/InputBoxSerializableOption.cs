/*
 * Carries an option's caption and unit strings, serialized to JSON as "caption" and "unit".
 */
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputBoxSerializableOption
    {
        #region Properties   

        [JsonProperty("caption")]
        public string OptionCaption { get; set; }

        [JsonProperty("unit")]
        public string OptionUnit { get; set; }

        #endregion Properties
    }
}
