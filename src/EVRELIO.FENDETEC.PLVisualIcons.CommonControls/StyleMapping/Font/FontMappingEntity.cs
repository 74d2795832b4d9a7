/*
 * Holds the font settings of a galnera's text and serializes them to JSON and XML under short
 * names. The three enum properties are written to JSON as strings. Each style property's setter
 * stores into its backing field and then raises PropertyChanged, so bound editors refresh after
 * every assignment. The static lists hold the choices for size, style and alignment and are kept
 * out of both formats. Clone produces an independent entity, and the remaining base overrides do
 * no work because the entity has nothing to compile, subscribe or store.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font
{
    /// <summary>
    /// Font style of a galnera's text: size, family, style, colour and alignment.
    /// </summary>
    public class FontMappingEntity : GalneraParamterEntityBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Font sizes offered, in ascending order from 8 to 72. The list is static, so all
        /// instances share it and it is never part of a saved entity.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public static readonly List<double> GalneraFontSizes = new List<double> { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

        [JsonIgnore, XmlIgnore]
        public static readonly List<GalneraFontStyleEnum> GalneraFontStyles = new List<GalneraFontStyleEnum> { GalneraFontStyleEnum.Regular, GalneraFontStyleEnum.Bold, GalneraFontStyleEnum.Italic, GalneraFontStyleEnum.Underline };

        [JsonIgnore, XmlIgnore]
        public static readonly List<IfHorizontalAlignment> GalneraHorizontalAlignments = new List<IfHorizontalAlignment> { IfHorizontalAlignment.Left, IfHorizontalAlignment.Center, IfHorizontalAlignment.Right };

        [JsonIgnore, XmlIgnore]
        public static readonly List<IfVerticalAlignment> GalneraVerticalAlignments = new List<IfVerticalAlignment> { IfVerticalAlignment.Top, IfVerticalAlignment.Center, IfVerticalAlignment.Bottom };

        /// <summary>
        /// A new entity starts at size 12, Arial and regular style, with its colour from a shared
        /// galnera constant, centred on both axes.
        /// </summary>
        private double _textFontSize = 12;
        private IfFontFamily _textFontType = new IfFontFamily { FamilyName = "Arial" };
        private GalneraFontStyleEnum _textFontStyle = GalneraFontStyleEnum.Regular;
        private string _textFontColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;
        private IfHorizontalAlignment _hAlignment = IfHorizontalAlignment.Center;
        private IfVerticalAlignment _vAlignment = IfVerticalAlignment.Center;

        public FontMappingEntity() { }

        /// <summary>
        /// The owner decides whether the font colour is editable; the parameterless constructor
        /// leaves it false. The flag is written as an XML attribute but ignored in JSON.
        /// </summary>
        public FontMappingEntity(bool isShowFont)
        {
            IsFontColorEnabled = isShowFont;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Whether the configuration lets the user choose the font colour
        /// </summary>
        [JsonIgnore, XmlAttribute("isFontColorEnabled")]
        public bool IsFontColorEnabled { get; set; }

        [JsonProperty("fontSize"), XmlAttribute("fontSize")]
        public double TextFontSize
        {
            get => _textFontSize;
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one; the other style setters follow the same pattern.
            set { _textFontSize = value; OnPropertyChanged(nameof(TextFontSize)); }
        }

        [JsonProperty("fontType"), XmlElement("fontType")]
        public IfFontFamily TextFontType
        {
            get => _textFontType;
            set { _textFontType = value; OnPropertyChanged(nameof(TextFontType)); }
        }

        /// <summary>
        /// StringEnumConverter writes the enum by its member name, such as Bold, instead of its
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("fontStyle"), XmlAttribute("fontStyle")]
        public GalneraFontStyleEnum TextFontStyle
        {
            get => _textFontStyle;
            set { _textFontStyle = value; OnPropertyChanged(nameof(TextFontStyle)); }
        }

        [JsonProperty("fontColor"), XmlAttribute("fontColor")]
        public string TextFontColor
        {
            get => _textFontColor;
            set { _textFontColor = value; OnPropertyChanged(nameof(TextFontColor)); }
        }

        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("hAlignment"), XmlAttribute("hAlignment")]
        public IfHorizontalAlignment HAlignment
        {
            get => _hAlignment;
            set { _hAlignment = value; OnPropertyChanged(nameof(HAlignment)); }
        }

        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("vAlignment"), XmlAttribute("vAlignment")]
        public IfVerticalAlignment VAlignment
        {
            get => _vAlignment;
            set { _vAlignment = value; OnPropertyChanged(nameof(VAlignment)); }
        }

        /// <summary>
        /// There are no settings to validate, so compiling always succeeds.
        /// </summary>
        public override bool Compile() => true;

        public override void SubscribeEvents()
        {
        }

        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {
        }

        public override object Clone()
        {
            // The constructor carries over IsFontColorEnabled. The font family is rebuilt through
            // a new IfFontFamily so the clone does not hold the same instance, and a null family
            // stays null. The other values are strings, numbers and enums assigned directly.
            return new FontMappingEntity(IsFontColorEnabled)
            {
                TextFontSize = TextFontSize,
                TextFontType = TextFontType == null ? null : new IfFontFamily(TextFontType),
                TextFontStyle = TextFontStyle,
                TextFontColor = TextFontColor,
                HAlignment = HAlignment,
                VAlignment = VAlignment,
                _ProjectId = _ProjectId,
                _ScreenId = _ScreenId
            };
        }

        public override void Dispose()
        {
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
