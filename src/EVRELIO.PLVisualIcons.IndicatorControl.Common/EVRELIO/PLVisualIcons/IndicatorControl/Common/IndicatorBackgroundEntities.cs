/*
 * Describes the JSON form of an indicator's background styling, with separate settings for the off
 * and on states under the keys "off" and "on". Each state holds a fill type, an optional opacity,
 * background and font colours as strings, and an image path. Both state objects start as empty
 * instances, so a newly built object writes both keys as objects rather than null.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;


namespace EVRELIO.PLVisualIcons.IndicatorControl.Common
{
    public class IndicatorBackgroundEntities : SerializableStyleMappingBase
    {
        #region Constructor.
        public IndicatorBackgroundEntities(){}
        #endregion Constructor.

        #region Attributes.
        /// <summary>
        /// Created at construction so callers can set off-state fields without a null check first;
        /// the setter can still swap in another value.
        /// </summary>
        IndicatorBgSerializableEntities _offStateBgSerializableEntities = new IndicatorBgSerializableEntities();
        [JsonProperty("off")]
        public IndicatorBgSerializableEntities OffStateBgSerializableEntities
        {
            get { return this._offStateBgSerializableEntities; }
            set { this._offStateBgSerializableEntities = value; }
        }
        IndicatorBgSerializableEntities _onStateBgSerializableEntities = new IndicatorBgSerializableEntities();
        [JsonProperty("on")]
        public IndicatorBgSerializableEntities OnStateBgSerializableEntities
        {
            get { return this._onStateBgSerializableEntities; }
            set { this._onStateBgSerializableEntities = value; }
        }
        #endregion Attributes.
    }

    public class IndicatorBgSerializableEntities
    {
        #region Member variables.
        FillType _fillType;
        /// <summary>
        /// StringEnumConverter writes the fill type as its enum member name rather than its number,
        /// so renaming a FillType member changes what stored JSON must contain.
        /// </summary>
        [JsonProperty("bgOption"), JsonConverter(typeof(StringEnumConverter))]
        public FillType FillType
        {
            get { return this._fillType; }
            set { this._fillType = value; }
        }

        /// <summary>
        /// Nullable, so null means no opacity was given; with default Newtonsoft settings it is
        /// written as null rather than left out.
        /// </summary>
        double? _opacity;
        [JsonProperty("opacity")]
        public double? Opacity
        {
            get { return this._opacity; }
            set { this._opacity = value; }
        }

        string _bgColor;
        [JsonProperty("bgColor")]
        public string BgColor
        {
            get { return this._bgColor; }
            set { this._bgColor = value; }
        }

        string _fontColor;
        [JsonProperty("fontColor")]
        public string FontColor
        {
            get { return this._fontColor; }
            set { this._fontColor = value; }
        }

        string _bgImageFullPath;
        [JsonProperty("bgImage")]
        public string BgImageFullPath
        {
            get { return this._bgImageFullPath; }
            set { this._bgImageFullPath = value; }
        }
        #endregion Member variables.
    }
}
