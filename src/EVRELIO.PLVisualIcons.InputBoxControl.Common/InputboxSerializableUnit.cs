/*
 * Holds the unit text's font and alignment settings with the same JSON keys and null handling as
 * the caption settings class, so both serialize to the same shape. Each member is a reference or a
 * nullable value, and NullValueHandling.Ignore drops the unset ones from the output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableUnit
    {
        #region Properties

        private string unitFontColor;
        [JsonProperty("color", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitFontColor
        {
            get { return unitFontColor; }
            set { unitFontColor = value; }
        }

        private string unitFontType;
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitFontType
        {
            get { return unitFontType; }
            set { unitFontType = value; }
        }

        private string unitFontStyle;
        [JsonProperty("style", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitFontStyle
        {
            get { return unitFontStyle; }
            set { unitFontStyle = value; }
        }

        /// <summary>
        /// A size of 0 is still written; only null is left out.
        /// </summary>
        private double? unitFontSize;
        [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
        public double? UnitFontSize
        {
            get { return unitFontSize; }
            set { unitFontSize = value; }
        }

        /// <summary>
        /// Nullable so that an unset alignment is omitted rather than written as the enum's zero
        /// member. When a value is present, StringEnumConverter writes it as the member name.
        /// </summary>
        private IfHorizontalAlignment? unitHorizontalAlignment;
        [JsonProperty("hAlign", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IfHorizontalAlignment? UnitHorizontalAlignment
        {
            set { unitHorizontalAlignment = value; }
            get { return unitHorizontalAlignment; }
        }

        private IfVerticalAlignment? unitVerticalAlignment;
        [JsonProperty("vAlign", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public IfVerticalAlignment? UnitVerticalAlignment
        {
            set { unitVerticalAlignment = value; }
            get { return unitVerticalAlignment; }
        }

        #endregion


    }

}
