/*
 * Describes one state's background as a flat record that Newtonsoft.Json reads and writes: a fill
 * option, an optional opacity, background and font colours as strings, and an image path. Every
 * accessor just stores or returns its backing field, so any value passes through unchanged, null
 * strings included.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using System.Windows;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities
{
    public class AssignBgSerializableEntities
    {
        private FillType _FillType;
        /// <summary>
        /// Nullable, so a missing or null "opacity" stays null instead of becoming 0.
        /// </summary>
        private double? _Opacity;
        private string _BgColor;
        private string _FontColor;
        private string _BgImageFullPath;
        
        /// <summary>
        /// StringEnumConverter writes the FillType by its name rather than its number, under the
        /// key "bgOption".
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("bgOption")]
        public FillType FillType
        {
            get
            {
                return _FillType;
            }
            set
            {
                _FillType = value;
            }
        }

        [JsonProperty("opacity")]
        public double? Opacity
        {
            get
            {
                return _Opacity;
            }
            set
            {
                _Opacity = value;
            }
        }

        [JsonProperty("bgColor")]
        public string BgColor
        {
            get
            {
                return _BgColor;
            }
            set
            {
                _BgColor = value;
            }
        }

        [JsonProperty("fontColor")]
        public string FontColor
        {
            get
            {
                return _FontColor;
            }
            set
            {
                _FontColor = value;
            }
        }

        /// <summary>
        /// The key is "bgImage" although the property holds a full path string.
        /// </summary>
        [JsonProperty("bgImage")]
        public string BgImageFullPath
        {
            get
            {
                return _BgImageFullPath;
            }
            set
            {
                _BgImageFullPath = value;
            }
        }
    }
}
