/*
 * Holds the caption text's font and alignment settings as a Json.NET data object with short JSON
 * keys. Every property carries NullValueHandling.Ignore, so a member left null is omitted when the
 * object is written. When the object is read, a JSON null leaves the field unchanged. An absent
 * key likewise leaves the field null, which marks a setting that was not given.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    /// <summary>
    /// inputbox 위에 쓰이는 캡션 글씨의 font properties.
    /// </summary>
    public class InputboxSerializableCaption
    {
        #region Properties
                
        private string captionFontColor;
        [JsonProperty("color", NullValueHandling = NullValueHandling.Ignore)]
        public string CaptionFontColor
        {
            get { return captionFontColor; }
            set { captionFontColor = value; }
        }
 
        private string captionFontType;
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string CaptionFontType
        {
            get { return captionFontType; }
            set { captionFontType = value; }
        }

        private string captionFontStyle;
        [JsonProperty("style", NullValueHandling = NullValueHandling.Ignore)]
        public string CaptionFontStyle
        {
            get { return captionFontStyle; }
            set { captionFontStyle = value; }
        }

        /// <summary>
        /// Nullable so that a size left unset can be told apart from zero; a size of 0 is still
        /// written, and only null is left out.
        /// </summary>
        private double? captionFontSize;
        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public double? CaptionFontSize
        {
            get { return captionFontSize; }
            set { captionFontSize = value; }
        }

        /// <summary>
        /// StringEnumConverter writes the alignment as its enum member name rather than its number.
        /// Because the field is nullable, an unset alignment is dropped from the output instead of
        /// being written as the enum's zero member.
        /// </summary>
        private IfHorizontalAlignment? captionHorizontalAlignment;
        [JsonProperty("hAlign", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IfHorizontalAlignment? CaptionHorizontalAlignment
        {
            set { captionHorizontalAlignment = value; }
            get { return captionHorizontalAlignment; }
        }

        private IfVerticalAlignment? captionVerticalAlignment;
        [JsonProperty("vAlign", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IfVerticalAlignment? CaptionVerticalAlignment
        {
            set { captionVerticalAlignment = value; }
            get { return captionVerticalAlignment; }
        }

        #endregion


    }
}
