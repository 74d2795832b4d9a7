/*
 * Describes an input box's position, size, angle, inner and outer borders, font, background, unit
 * and caption fonts, cell ratio and a font-checked flag in a JSON-serializable form built on
 * SerializableStyleMappingBase. Every reference-type member starts with a default instance, so a
 * newly built object serializes without null sub-objects unless a setter assigns null. The
 * geometry values are plain doubles with no checks applied here.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using StyleMaps = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    /// <summary>
    /// Represents Serializable Outer/Inner border Style
    /// </summary>
    public class InputBoxSerializableStyle : SerializableStyleMappingBase
    {
        #region Variables

        /// <summary>
        /// Unlike InputBoxParameter, which passes the string returned by LocalizationManager for
        /// BG_TEXT, this passes the BG_TEXT constant itself as the background text.
        /// </summary>
        private BackgroundMappingEntity _backgroundEntities = new BackgroundMappingEntity(bgBtnImgRotate: ImageRotateValue.NONE,
                                                     bgGroupBx: BgGroupBoxStatus.NONE,
                                                     resetBtn: ResetButtonStatus.NONE,
                                                     bgText: Constants.Constants.BG_TEXT,
                                                     fillBx: FillBoxStatus.NONE,
                                                     imgSizeType: ImageSizeType.NONE,
                                                     bgImageSource: BackgroundImageSource.AICS_SERVER);

        private FontMappingEntity _FontMappingEntity = new FontMappingEntity(true);

        #endregion Variables

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public InputBoxSerializableStyle()
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Height, width, top, left and angle default to 0 until set, and they are written to JSON
        /// even when 0.
        /// </summary>
        [JsonProperty("height")]
        public double InputboxParamHeight { get; set; }

        [JsonProperty("width")]
        public double InputboxParamWidth { get; set; }

        [JsonProperty("top")]
        public double InputboxParamTop { get; set; }

        [JsonProperty("left")]
        public double InputboxParamLeft { get; set; }

        [JsonProperty("angle")]
        public double InputboxParamAngle { get; set; }

        [JsonProperty("innerBorder")]
        public InputboxSerializableInnerBorder InputboxSerializableInnerBorder { get; set; } = new InputboxSerializableInnerBorder();

        [JsonProperty("outerBorder")]
        public InputboxSerializableOuterBorder InputboxSerializableOuterBorder { get; set; } = new InputboxSerializableOuterBorder();

        /// <summary>
        /// Font and background use backing fields initialized at construction, so reading them
        /// before any assignment returns the defaults rather than null.
        /// </summary>
        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity 
        { 
            get => _FontMappingEntity;
            set => _FontMappingEntity = value;
        }

        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundEntities
        { 
            get => _backgroundEntities;
            set => _backgroundEntities = value;
        }

        /// <summary>
        /// NullValueHandling.Ignore omits "unitFont" and "captionFont" from the JSON only when they
        /// are set to null. By default they hold new instances and are written.
        /// </summary>
        [JsonProperty("unitFont", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableUnit InputboxSerializableUnit { get; set; } = new InputboxSerializableUnit();

        [JsonProperty("captionFont", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableCaption InputboxSerializableCaption { get; set; } = new InputboxSerializableCaption();

        [JsonProperty("cellRatio")]
        public InputboxSerializableCellRatio InputboxSerializableCellRatio {  get; set; } = new InputboxSerializableCellRatio();

        [JsonProperty("isFontChecked")]
        public bool IsFontChecked { get; set; }

        #endregion Properties
    }
}
