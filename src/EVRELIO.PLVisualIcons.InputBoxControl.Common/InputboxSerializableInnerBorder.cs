/*
 * Describes the inner border line as three strings under the JSON keys color, width and type. No
 * null handling is set, so under default serializer settings an unset member is written as JSON
 * null. The width is kept as text, not as a number.
 */
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableInnerBorder
    {
        #region Properties


        private string innerLineColor;
        [JsonProperty("color")]
        public string InnerLineColor
        {
            set { innerLineColor = value; }
            get { return innerLineColor; }
        }

        private string innerLineWidth;
        [JsonProperty("width")]
        public string InnerLineWidth
        {
            set { innerLineWidth = value; }
            get { return innerLineWidth; }
        }

        private string innerLinetype;
        [JsonProperty("type")]
        public string InnerLineType
        {
            set { innerLinetype = value; }
            get { return innerLinetype; }
        }

        #endregion

    }
}
