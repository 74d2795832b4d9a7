/*
 * JSON shape the numeric label's edit galnera fills when compiling for run mode. It holds position
 * and size as fractions of the project size, plus rotation, inner and outer border, font,
 * background, caption/unit fonts and column ratios. Every part is created by its initializer, so a
 * fresh instance serializes defaults even for parts that are never assigned.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.Common
{
    /// <summary>
    /// Compiled style of the numeric label (geometry as fractions of the project size); the
    /// border, caption, unit and cell-ratio parts share the input box's shapes.
    /// </summary>
    public class NumericLabelSerializableStyle : SerializableStyleMappingBase
    {
        /// <summary>
        /// Height divided by project height; for example, 40 pixels in an 800-pixel-high project
        /// gives 0.05. Width and left are taken against project width.
        /// </summary>
        [JsonProperty("height")]
        public double NumericLabelParamHeight { get; set; }

        [JsonProperty("width")]
        public double NumericLabelParamWidth { get; set; }

        /// <summary>
        /// Written as "top" and computed against project height, like the height.
        /// </summary>
        [JsonProperty("top")]
        public double NumericLabelParaamTop { get; set; }

        [JsonProperty("left")]
        public double NumericLabelParamLeft { get; set; }

        /// <summary>
        /// The angle is copied in its own unit, not scaled by the project size.
        /// </summary>
        [JsonProperty("angle")]
        public double NumericLabelParamAngle { get; set; }

        /// <summary>
        /// Line colour, width and type are stored as strings taken from the parameter's border
        /// mapping.
        /// </summary>
        [JsonProperty("innerBorder")]
        public InputboxSerializableInnerBorder NumericLabelSerializableInnerBorder { get; set; } = new InputboxSerializableInnerBorder();

        [JsonProperty("outerBorder")]
        public InputboxSerializableOuterBorder NumericLabelSerializableOuterBorder { get; set; } = new InputboxSerializableOuterBorder();

        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity { get; set; } = new FontMappingEntity(true);

        /// <summary>
        /// Default background has every option NONE and an empty text; the edit galnera replaces it
        /// with a clone of the parameter's background.
        /// </summary>
        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundEntities { get; set; } = new BackgroundMappingEntity(bgBtnImgRotate: ImageRotateValue.NONE,
                                                     bgGroupBx: BgGroupBoxStatus.NONE,
                                                     resetBtn: ResetButtonStatus.NONE,
                                                     bgText: string.Empty,
                                                     fillBx: FillBoxStatus.NONE,
                                                     imgSizeType: ImageSizeType.NONE,
                                                     bgImageSource: BackgroundImageSource.AICS_SERVER);

        /// <summary>
        /// A null unit or caption part is left out of the JSON. The initializers make them non-null
        /// unless a caller assigns null.
        /// </summary>
        [JsonProperty("unitFont", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableUnit NumericLabelSerializableUnit { get; set; } = new InputboxSerializableUnit();

        [JsonProperty("captionFont", NullValueHandling = NullValueHandling.Ignore)]
        public InputboxSerializableCaption NumericLabelSerializableCaption { get; set; } = new InputboxSerializableCaption();

        /// <summary>
        /// Filled with column widths read after the layout's GetCellRatioSummedToOne call.
        /// </summary>
        [JsonProperty("cellRatio")]
        public InputboxSerializableCellRatio NumericLabelSerializableCellRatio { get; set; } = new InputboxSerializableCellRatio();

        /// <summary>
        /// Tells run mode whether the caption and unit font fields were filled; when false, those
        /// fields keep their default values.
        /// </summary>
        [JsonProperty("isFontChecked")]
        public bool IsFontChecked { get; set; }
    }
}
