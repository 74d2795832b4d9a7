namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;

    /// <summary>
    /// Entity class to serialize the switch background and other entities related to switch background
    /// </summary>
    public class SwitchBgSerializableEntities
    {
        #region Constructors
        public SwitchBgSerializableEntities()
        {
        }
        #endregion

        #region Properties
        private FillType fillType;
        /// <summary>
        /// Property to serialize the switch background type
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("bgOption")]
        public FillType FillType
        {
            get
            {
                return this.fillType;
            }
            set
            {
                this.fillType = value;
            }
        }
        private double? opacity;
        /// <summary>
        /// Property to serialize the switch background opacity
        /// </summary>
        [JsonProperty("opacity")]
        public double? Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                this.opacity = value;
            }
        }
        private string bgColor;
        /// <summary>
        /// Property to serialize the switch background color
        /// </summary>
        [JsonProperty("bgColor")]
        public string BgColor
        {
            get
            {
                return this.bgColor;
            }
            set
            {
                this.bgColor = value;
            }
        }
        private string fontColor;
        /// <summary>
        /// Property to serialize the switch font color
        /// </summary>
        [JsonProperty("fontColor")]
        public string FontColor
        {
            get
            {
                return this.fontColor;
            }
            set
            {
                this.fontColor = value;
            }
        }
        private string bgImageFullPath;
        [JsonProperty("bgImage")]
        public string BgImageFullPath
        {
            get
            {
                return this.bgImageFullPath;
            }
            set
            {
                this.bgImageFullPath = value;
            }
        }
        #endregion
    }
}
