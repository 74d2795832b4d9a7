/*
 * Carries a date control's style as a flat JSON object: five geometry numbers (height, width, top,
 * left, angle) plus border, background and font entities. The geometry properties only store
 * values and raise nothing, while each entity setter raises this class's own PropertyChanged
 * through Notify. The background entity starts with the same arguments DateParameter uses.
 */
using EVRELIO.PLVisualIcons.DateControl.Common;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
namespace EVRELIO.PLVisualIcons.DateControl.Common
{
    public class DateSerializableStyle : SerializableStyleMappingBase
    {

        /// <summary>
        /// Geometry fields default to 0 and are written under height, width, top, left and angle.
        /// </summary>
        double _dateParamHeight;
        double _dateParamWidth;
        double _dateParamTop;
        double _dateParamLeft;
        double _dateParamAngle;

        BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        BackgroundMappingEntity _BackgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.Rotate0, default(BgGroupBoxStatus), default(ResetButtonStatus), Strings.Text, default(FillBoxStatus), default(ImageSizeType), default(BackgroundImageSource));
        /// <summary>
        /// Constructed with false, whereas DateParameter passes true.
        /// </summary>
        FontMappingEntity _FontMappingEntity = new FontMappingEntity(false);

        /// <summary>
        /// Raised only by the border, background and font setters, with names taken from Strings.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public DateSerializableStyle()
        {
        }

        #region JSON

        /// <summary>
        /// Values are stored as given with no range check, so a negative height goes straight into
        /// the JSON.
        /// </summary>
        [JsonProperty("height")]
        public double DateParamHeight
        {
            get { return _dateParamHeight; }
            set { _dateParamHeight = value; }
        }

        [JsonProperty("width")]
        public double DateParamWidth
        {
            get { return _dateParamWidth; }
            set { _dateParamWidth = value; }
        }

        [JsonProperty("top")]
        public double DateParamTop
        {
            get { return _dateParamTop; }
            set { _dateParamTop = value; }
        }

        [JsonProperty("left")]
        public double DateParamLeft
        {
            get { return _dateParamLeft; }
            set { _dateParamLeft = value; }
        }

        [JsonProperty("angle")]
        public double DateParamAngle
        {
            get { return _dateParamAngle; }
            set { _dateParamAngle = value; }
        }


        /// <summary>
        /// A null border is left out of the JSON output, but background and font are written even
        /// when null.
        /// </summary>
        [JsonProperty("border", NullValueHandling = NullValueHandling.Ignore)]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return _BorderMappingEntity;
            }
            set
            {
                _BorderMappingEntity = value;
                Notify(Strings.BorderMappingEntityNotification);
            }
        }


        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get
            {
                return _BackgroundMappingEntity;
            }
            set
            {
                _BackgroundMappingEntity = value;
                Notify(Strings.BackgroundMappingEntityNotification);
            }
        }

        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return _FontMappingEntity;
            }
            set
            {
                _FontMappingEntity = value;
                Notify(Strings.FontMappingEntityNotification);
            }
        }



        #endregion
        #region Private methods

        /// <summary>
        /// Does nothing when no handler is attached; otherwise it passes info as the changed
        /// property name, for example Strings.FontMappingEntityNotification when FontMappingEntity
        /// is set.
        /// </summary>
        private void Notify(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
