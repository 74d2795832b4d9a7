/*
 * Gives the JSON form of an indicator control's style: position and size as top, left, height and
 * width, a rotation angle, and border, background and font mappings. The background is an
 * IndicatorBackgroundEntities, so its JSON nests separate off and on state objects. Each embedded
 * mapping starts as a new instance, and the font one is built with false as its argument, as in
 * IndicatorControlParameter.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background; namespace EVRELIO.PLVisualIcons.IndicatorControl.Common
{
    public class IndicatorSerializableStyle : SerializableStyleMappingBase
    {
        #region Constructor.
        public IndicatorSerializableStyle() { }
        #endregion Constructor.
        #region Member variables.
        /// <summary>
        /// Plain doubles rather than nullable ones, so any of these missing from the JSON reads
        /// back as 0.
        /// </summary>
        double _IndicatorControlHeight;
        double _IndicatorControlWidth;
        double _IndicatorControlTop;
        double _IndicatorControlLeft;
        double _IndicatorControlAngle;
        [JsonProperty("height")]
        public double IndicatorControlHeight
        {
            get { return this._IndicatorControlHeight; }
            set { this._IndicatorControlHeight = value; }
        }

        [JsonProperty("width")]
        public double IndicatorControlWidth
        {
            get { return this._IndicatorControlWidth; }
            set { this._IndicatorControlWidth = value; }
        }

        [JsonProperty("top")]
        public double IndicatorControlTop
        {
            get { return this._IndicatorControlTop; }
            set { this._IndicatorControlTop = value; }
        }

        [JsonProperty("left")]
        public double IndicatorControlLeft
        {
            get { return this._IndicatorControlLeft; }
            set { this._IndicatorControlLeft = value; }
        }

        [JsonProperty("angle")]
        public double IndicatorControlAngle
        {
            get { return this._IndicatorControlAngle; }
            set { this._IndicatorControlAngle = value; }
        }

        BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        [JsonProperty("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return this._BorderMappingEntity; }
            set { this._BorderMappingEntity = value; }
        }

        /// <summary>
        /// Written under "background", with the off and on state settings nested inside it under
        /// "off" and "on".
        /// </summary>
        IndicatorBackgroundEntities _SwitchBackgroundEntities = new IndicatorBackgroundEntities();
        [JsonProperty("background")]
        public IndicatorBackgroundEntities SwitchBackgroundEntities
        {
            get { return this._SwitchBackgroundEntities; }
            set { this._SwitchBackgroundEntities = value; }
        }

        FontMappingEntity _FontMappingEntity = new FontMappingEntity(false);
        /// <summary>
        /// NullValueHandling.Ignore applies to this property only: a null font is left out of the
        /// JSON, while a null border or background is still written as null.
        /// </summary>
        [JsonProperty("font", NullValueHandling = NullValueHandling.Ignore)]
        public FontMappingEntity FontMappingEntity
        {
            get { return this._FontMappingEntity; }
            set { this._FontMappingEntity = value; }
        }
        #endregion
    }
}
