/*
 * Carries three column widths under the JSON keys caption, input and unit. The values are plain
 * doubles, so a key missing from the JSON reads as 0, and all three are always written.
 */
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    public class InputboxSerializableCellRatio
    {
        #region Properties

          
        private double captionColWidth;
        [JsonProperty("caption")]
        public double CaptionColWidth
        {
            set { captionColWidth = value; }
            get { return captionColWidth; }
        }

        private double inputColWidth;
        [JsonProperty("input")]
        public double InputColWidth
        {
            set { inputColWidth = value; }
            get { return inputColWidth; }
        }

        private double unitColWidth;
        [JsonProperty("unit")]
        public double UnitColWidth
        {
            set { unitColWidth = value; }
            get { return unitColWidth; }
        }


        #endregion

    }
}
