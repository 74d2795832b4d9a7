using System.ComponentModel;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.WELDATEC.Localization;
using FeatureResources = EVRELIO.PLVisualIcons.ScreenJumper.Constants.Resources;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common
{
    /// <summary>
    /// Class for Screen Jumper serializable style properties.
    /// </summary>
    public class ScreenJumperSerializableStyle : SerializableStyleMappingBase
    {
        private double _ScreenJumperParamHeight;
        private double _ScreenJumperParamWidth;
        private double _ScreenJumperParreamTop;
        private double _ScreenJumperParamLeft;
        private double _ScreenJumperParamAngle;
        private BorderMappingEntity _borderMappingEntity = new BorderMappingEntity();
        private BackgroundMappingEntity _backgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.Normal, BgGroupBoxStatus.Off, ResetButtonStatus.OffDisabled, FeatureResources.ScreenJumper_Caption, FillBoxStatus.CentreCrop, ImageSizeType.Fit, BackgroundImageSource.Default);
        private FontMappingEntity _fontMappingEntity = new FontMappingEntity(true);

        /// <summary>
        /// Gets or sets Screen Jumper height property.
        /// </summary>
        [JsonProperty("height")]
        public double ScreenJumperParamHeight
        {
            get { return _ScreenJumperParamHeight; }
            set { _ScreenJumperParamHeight = value; }
        }

        /// <summary>
        /// Gets or sets Screen Jumper width property.
        /// </summary>
        [JsonProperty("width")]
        public double ScreenJumperParamWidth
        {
            get { return _ScreenJumperParamWidth; }
            set { _ScreenJumperParamWidth = value; }
        }
        /// <summary>
        /// Gets or sets Screen Jumper top property.
        /// </summary>
        [JsonProperty("top")]
        public double ScreenJumperParreamTop
        {
            get { return _ScreenJumperParreamTop; }
            set { _ScreenJumperParreamTop = value; }
        }
        /// <summary>
        /// Gets or sets Screen Jumper left property.
        /// </summary>
        [JsonProperty("left")]
        public double ScreenJumperParamLeft
        {
            get { return _ScreenJumperParamLeft; }
            set { _ScreenJumperParamLeft = value; }
        }

        /// <summary>
        /// Gets or sets Screen Jumper angle property.
        /// </summary>
        [JsonProperty("angle")]
        public double ScreenJumperParamAngle
        {
            get { return _ScreenJumperParamAngle; }
            set { _ScreenJumperParamAngle = value; }
        }

        /// <summary>
        /// Gets or sets the parameter to provide border.
        /// </summary>
        [JsonProperty("border", NullValueHandling = NullValueHandling.Ignore)]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return _borderMappingEntity; }
            set
            {
                _borderMappingEntity = value;
                this.Notify("BorderMappingEntity");
            }
        }

        /// <summary>
        /// Gets or sets the mappings to provide Background.
        /// </summary>
        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get { return _backgroundMappingEntity; }
            set
            {
                _backgroundMappingEntity = value;
                this.Notify("BackgroundMappingEntity");
            }
        }

        /// <summary>
        /// Gets or sets the mappings to provide font.
        /// </summary>
        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return _fontMappingEntity; }
            set
            {
                _fontMappingEntity = value;
                this.Notify("FontMappingEntity");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void Notify(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
