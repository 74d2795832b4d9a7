/*
 * Holds a galnera's border settings (line colour, width size, line type) and whether the border is
 * drawn, and raises PropertyChanged for the first three. JSON and XML store the values as
 * camel-case attributes, with enums written as member names. The overrides of the base class's
 * compile, subscribe, resource and dispose steps do nothing, because a border has no resources or
 * state to prepare. The two static lists give the choices offered for width and style.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders
{
    /// <summary>
    /// Border style of a galnera: line colour, width and type.
    /// </summary>
    public class BorderMappingEntity : GalneraParamterEntityBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The width and style lists exclude both from serialisation and fix the order the choices
        /// are shown in.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public static readonly List<BorderWidthSizeType> GalneraBorderSizes = new List<BorderWidthSizeType> { BorderWidthSizeType.Small, BorderWidthSizeType.Medium, BorderWidthSizeType.Large };

        [JsonIgnore, XmlIgnore]
        public static readonly List<BorderStyle> GalneraBorderStyles = new List<BorderStyle> { BorderStyle.Solid, BorderStyle.Dashed, BorderStyle.Dotted };

        /// <summary>
        /// The defaults are the galnera default border colour, Small width and Solid line.
        /// </summary>
        private string _lineColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;
        private BorderWidthSizeType _lineWidth = BorderWidthSizeType.Small;
        private BorderStyle _lineType = BorderStyle.Solid;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The camel-case names in JSON and XML must stay stable, or saved files no longer load
        /// into these properties.
        /// </summary>
        [JsonProperty("lineColor"), XmlAttribute("lineColor")]
        public string LineColor
        {
            get => _lineColor;
            set { _lineColor = value; OnPropertyChanged(nameof(LineColor)); }
        }

        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("lineWidth"), XmlAttribute("lineWidth")]
        public BorderWidthSizeType LineWidth
        {
            get => _lineWidth;
            set { _lineWidth = value; OnPropertyChanged(nameof(LineWidth)); }
        }

        [JsonConverter(typeof(StringEnumConverter)), JsonProperty("lineType"), XmlAttribute("lineType")]
        public BorderStyle LineType
        {
            get => _lineType;
            set { _lineType = value; OnPropertyChanged(nameof(LineType)); }
        }

        /// <summary>
        /// Whether the galnera draws its border (the border panel's option check box).
        /// </summary>
        [JsonProperty("isBorderChecked"), XmlAttribute("isBorderChecked")]
        public bool ISBorderChecked { get; set; }

        /// <summary>
        /// Reports success for any state, because nothing needs to be checked.
        /// </summary>
        public override bool Compile() => true;

        public override void SubscribeEvents()
        {
        }

        /// <summary>
        /// Borders keep no files, so there are no resources to move or copy.
        /// </summary>
        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {
        }

        public override object Clone()
        {
            // Copies the four values and the base class's project and screen ids. PropertyChanged
            // raised during the copy reaches no one.
            return new BorderMappingEntity { LineColor = LineColor, LineWidth = LineWidth, LineType = LineType, ISBorderChecked = ISBorderChecked, _ProjectId = _ProjectId, _ScreenId = _ScreenId };
        }

        public override void Dispose()
        {
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
