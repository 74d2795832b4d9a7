/*
 * Describes the outer border line with the same three JSON keys as the inner border class, color,
 * width and type, so both border objects share one JSON shape. All three members are strings, and
 * under default settings a null member is written as JSON null.
 */
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableOuterBorder
    {
        #region Properties


        private string outerLineColor;
        [JsonProperty("color")]
        public string OuterLineColor
        {
            set { outerLineColor = value; }
            get { return outerLineColor; }
        }

        private string outerLineWidth;
        [JsonProperty("width")]
        public string OuterLineWidth
        {
            set { outerLineWidth = value; }
            get { return outerLineWidth; }
        }

        private string outerLinetype;
        [JsonProperty("type")]
        public string OuterLineType
        {
            set { outerLinetype = value; }
            get { return outerLinetype; }
        }

        #endregion

    }
}
