/*
 * Extends the indicator background entity with the options a background panel shows: rotation,
 * group box, reset button, fill box, image size, image source, caption key, thumb type and image
 * angle. The option values are set through the constructors and written only to XML, as
 * attributes. Only ThumbType and ImageAngle also go to JSON. BackgroundPathCollection and
 * BackgroundErroCollection are aliases for base-class members. Clone copies the options and the
 * base values, then calls SubscribeEvents on the new object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    /// <summary>
    /// Background style of a galnera: the indicator background (fill, colour, image, opacity, validation, resources)
    /// plus the options the background configuration shows (rotation, fill box, reset button, caption text).
    /// </summary>
    public class BackgroundMappingEntity : IndicatorBackgroundCommonEntity
    {
        /// <summary>
        /// The fill choices offered for a galnera background: none, colour or image.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public static readonly List<FillType> GalneraBackgroundOptions = new List<FillType> { FillType.NoFill, FillType.Color, FillType.Image };

        private double _imageAngle;
        private ThumbType _thumbType;

        /// <summary>
        /// Public and excluded from JSON and XML, so it exists only at run time. Clone does not
        /// copy it.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public BackgroundMappingEntity _BackgroundMappingValueBackup;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Here every option keeps its
        /// type's default value.
        /// </summary>
        public BackgroundMappingEntity() { }

        /// <summary>
        /// Uses Large as the image size and Style as the image source.
        /// </summary>
        public BackgroundMappingEntity(ImageRotateValue bgBtnImgRotate, BgGroupBoxStatus bgGroupBx, ResetButtonStatus resetBtn, string bgText, FillBoxStatus fillBx)
            : this(bgBtnImgRotate, bgGroupBx, resetBtn, bgText, fillBx, ImageSizeType.Large, BackgroundImageSource.Style)
        {
        }

        /// <summary>
        /// Newtonsoft fills each parameter from the JSON property whose name matches. A parameter
        /// with no match gets its type's default. The option properties are JsonIgnore, so JSON
        /// written by this class does not contain them.
        /// </summary>
        [JsonConstructor]
        public BackgroundMappingEntity(ImageRotateValue bgBtnImgRotate, BgGroupBoxStatus bgGroupBx, ResetButtonStatus resetBtn, string bgText, FillBoxStatus fillBx, ImageSizeType imgSizeType, BackgroundImageSource bgImageSource)
        {
            EnableRotate = bgBtnImgRotate;
            BgGroupBoxStatus = bgGroupBx;
            ResetButtonStatus = resetBtn;
            BgText = bgText;
            FillBoxStatus = fillBx;
            ImageSizeType = imgSizeType;
            BackgroundImageSource = bgImageSource;
        }

        /// <summary>
        /// Unlike the base class's properties, these two use plain backing fields and raise no
        /// PropertyChanged.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("thumbType"), XmlAttribute("thumbType")]
        public ThumbType ThumbType
        {
            get => _thumbType;
            set => _thumbType = value;
        }

        [JsonProperty("imageAngle"), XmlAttribute("imageAngle")]
        public double ImageAngle
        {
            get => _imageAngle;
            set => _imageAngle = value;
        }

        [JsonIgnore, XmlAttribute("enableRotate")]
        public ImageRotateValue EnableRotate { get; set; }

        [JsonIgnore, XmlAttribute("bgGroupBoxStatus")]
        public BgGroupBoxStatus BgGroupBoxStatus { get; set; }

        [JsonIgnore, XmlAttribute("resetButtonStatus")]
        public ResetButtonStatus ResetButtonStatus { get; set; }

        [JsonIgnore, XmlAttribute("fillBoxStatus")]
        public FillBoxStatus FillBoxStatus { get; set; }

        [JsonIgnore, XmlAttribute("bgImageSource")]
        public BackgroundImageSource BackgroundImageSource { get; set; }

        /// <summary>
        /// Localisation key of the background group caption
        /// </summary>
        [JsonIgnore, XmlAttribute("bgText")]
        public string BgText { get; set; }

        /// <summary>
        /// The angle input is shown only when rotation is set to Enable.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public bool IsImgAngleInputBoxVisible => EnableRotate == ImageRotateValue.Enable;

        /// <summary>
        /// Another name for BackgroundPathCollectionForOFFState, so reading or setting either name
        /// reaches the same collection.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public ObservableCollection<string> BackgroundPathCollection
        {
            get => BackgroundPathCollectionForOFFState;
            set => BackgroundPathCollectionForOFFState = value;
        }

        /// <summary>
        /// Returns the base class's error dictionary itself, not a copy.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public Dictionary<string, List<string>> BackgroundErroCollection => IndicatorBackgroundErrorCollection;

        /// <summary>
        /// The collections are passed to the clone's setters as they are, without calling Clone on
        /// them. _BackgroundMappingValueBackup and the error dictionary are not set.
        /// </summary>
        public override object Clone()
        {
            BackgroundMappingEntity cloneObject = new BackgroundMappingEntity(EnableRotate, BgGroupBoxStatus, ResetButtonStatus, BgText, FillBoxStatus, ImageSizeType, BackgroundImageSource)
            {
                FillType = this.FillType,
                Caption = this.Caption,
                Opacity = this.Opacity,
                IsReset = this.IsReset,
                UserSelectedBackgroundColor = this.UserSelectedBackgroundColor,
                BackgroundColor = this.BackgroundColor,
                UserSelectedFontColor = this.UserSelectedFontColor,
                FontColor = this.FontColor,
                BackgroundImageFullPath = this.BackgroundImageFullPath,
                BackgroundImageFileName = this.BackgroundImageFileName,
                CompiledBackgroundImageFullPath = this.CompiledBackgroundImageFullPath,
                _ProjectId = this._ProjectId,
                _ScreenId = this._ScreenId,
                ResourcesFolder = this.ResourcesFolder,
                BackgroundPathCollectionForOFFState = this.BackgroundPathCollectionForOFFState,
                BackgroundPathCollectionForONState = this.BackgroundPathCollectionForONState,
                FinalBackgroundImageFilePath = this.FinalBackgroundImageFilePath,
                BackgroundPathCollectionForTrigger = this.BackgroundPathCollectionForTrigger,
                MaintainListOfTriggers = this.MaintainListOfTriggers,
                ThumbType = this.ThumbType,
                ImageAngle = this.ImageAngle
            };

            // Runs after the initialiser has set every property, so any handlers it attaches do
            // not see those assignments.
            cloneObject.SubscribeEvents();
            return cloneObject;
        }
    }
}
