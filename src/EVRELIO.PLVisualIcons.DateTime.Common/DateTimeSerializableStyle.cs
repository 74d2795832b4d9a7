/*
 * Defines the JSON shape of a date-time item's style: height, width, top, left and angle, plus
 * border, background and font entities, all under lower-case keys. Only the three entity setters
 * raise PropertyChanged, through an event whose handler list is updated lock-free. Unlike
 * DateTimeParameter, the background entity here starts with already localized text.
 */
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System.ComponentModel;

namespace EVRELIO.PLVisualIcons.DateTime.Common
{
    /// <summary>
    /// 数据库序列化实体，因为系统类中仅支持json序列化，而序列化的字段名需要重新定义。
    /// </summary>
    public class DateTimeSerializableStyle : SerializableStyleMappingBase
    {
        private double _height;
        private double _width;
        private double _top;
        private double _left;
        private double _angle;
        private BorderMappingEntity borderMappingEntity = new BorderMappingEntity();
        /// <summary>
        /// GetString runs once for each new instance, so the text reflects the language that is
        /// active when the object is created.
        /// </summary>
        private BackgroundMappingEntity backgroundMappingEntity = new BackgroundMappingEntity((ImageRotateValue)1, (BgGroupBoxStatus)0, (ResetButtonStatus)0,
            LocalizationManager.GetString("Precision_GroupBox_BG_Text"), (FillBoxStatus)0, (EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType)0, (BackgroundImageSource)0);
        private FontMappingEntity fontMappingEntity = new FontMappingEntity(isShowFont: true);


        /// <summary>
        /// The five geometry properties store plain doubles and raise no PropertyChanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("height")]
        public double DateTimeParamHeight { get { return _height; } set { _height = value; } }

        [Newtonsoft.Json.JsonProperty("width")]
        public double DateTimeParamWidth { get { return _width; } set { _width = value; } }

        [Newtonsoft.Json.JsonProperty("top")]
        public double DateTimeParreamTop { get { return _top; } set { _top = value; } }

        [Newtonsoft.Json.JsonProperty("left")]
        public double DateTimeParamLeft { get { return _left; } set { _left = value; } }

        [Newtonsoft.Json.JsonProperty("angle")]
        public double DateTimeParamAngle { get { return _angle; } set { _angle = value; } }


        /// <summary>
        /// Only the border has NullValueHandling.Ignore. A null border is left out, while a null
        /// background or font is written as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("border", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return borderMappingEntity;
            }
            set
            {
                borderMappingEntity = value;
                RaisePropertyChanged("BorderMappingEntity");
            }
        }

        [Newtonsoft.Json.JsonProperty("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get
            {
                return backgroundMappingEntity;
            }
            set
            {
                backgroundMappingEntity = value;
                RaisePropertyChanged("BackgroundMappingEntity");
            }
        }


        [Newtonsoft.Json.JsonProperty("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return fontMappingEntity;
            }
            set
            {
                fontMappingEntity = value;
                RaisePropertyChanged("FontMappingEntity");
            }
        }

        /// <summary>
        /// Holds the combined handler delegate; it is null while no handler is attached.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;
        /// <summary>
        /// The accessor takes a snapshot of the field and builds the combined delegate.
        /// CompareExchange stores the result only if the field still equals the snapshot. If
        /// another thread changed it in between, the returned value differs and the loop retries
        /// from it. For example, when two threads add at once, one exchange fails and is retried on
        /// the updated list, so neither handler is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler PropertyChangedEventHandler = _PropertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler;
                do
                {
                    propertyChangedEventHandler = PropertyChangedEventHandler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler, value);
                    PropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChangedEventHandler);
                }
                while (PropertyChangedEventHandler != propertyChangedEventHandler);
            }
            // Uses the same retry loop with Delegate.Remove. Removing a handler that is not
            // attached leaves the list unchanged, and removing the last handler stores null.
            remove
            {
                PropertyChangedEventHandler PropertyChangedEventHandler = _PropertyChanged;
                PropertyChangedEventHandler propertyChangedEventHandler;
                do
                {
                    propertyChangedEventHandler = PropertyChangedEventHandler;
                    var value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler, value);
                    PropertyChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, propertyChangedEventHandler);
                }
                while (PropertyChangedEventHandler != propertyChangedEventHandler);
            }
        }

        /// <summary>
        /// Fires only when at least one handler is attached. The event arguments carry the name
        /// that the setter passed.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
