/*
 * Describes a text control's style for JSON: size, position and rotation as plain doubles, plus
 * border, background and font entities built with the same defaults TextParameter uses. The five
 * geometry properties simply wrap their fields and raise nothing. Setting any of the three
 * entities stores it and then raises the class's own PropertyChanged event. The event carries the
 * JSON property name, such as "border", not the C# property name, so handlers must match on those
 * strings.
 */
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System.ComponentModel;

namespace EVRELIO.PLVisualIcons.TextControl.Common
{
    public class TextSerializableStyle : SerializableStyleMappingBase
    {
        /// <summary>
        /// Height of the control.
        /// </summary>
        private double _height;

        /// <summary>
        /// Width of the control.
        /// </summary>
        private double _width;

        /// <summary>
        /// Top position of the control.
        /// </summary>
        private double _top;

        /// <summary>
        /// Left position of the control.
        /// </summary>
        private double _left;

        /// <summary>
        /// Rotation angle of the control.
        /// </summary>
        private double _angle;

        /// <summary>
        /// The BorderMappingEntity of the control.
        /// </summary>
        private BorderMappingEntity _borderMappingEntity = new BorderMappingEntity();

        /// <summary>
        /// The BackgroundMappingEntity of the control.
        /// </summary>
        private BackgroundMappingEntity _backgroundMappingEntity =
            new BackgroundMappingEntity(ImageRotateValue.Normal,
                                         BgGroupBoxStatus.Show,
                                         ResetButtonStatus.Enable,
                                         EVRELIO.WELDATEC.Localization.LocalizationString.LBL_BACKGROUND,
                                         FillBoxStatus.Show,
                                         ImageSizeType.Stretch,
                                         BackgroundImageSource.Custom);

        /// <summary>
        /// The FontMappingEntity of the control.
        /// </summary>
        private FontMappingEntity _fontMappingEntity = new FontMappingEntity(true);

        /// <summary>
        /// Geometry stays at 0 and the entities keep the defaults from the field initializers.
        /// </summary>
        public TextSerializableStyle()
        { }

        /// <summary>
        /// Serialized as "height"; neither this nor the other geometry setters raise a change
        /// event.
        /// </summary>
        [JsonProperty(PropertyName = "height")]
        public double TextParamHeight
        {
            get { return _height; }
            set { _height = value; }
        }

        [JsonProperty(PropertyName = "width")]
        public double TextParamWidth
        {
            get { return _width; }
            set { _width = value; }
        }

        [JsonProperty(PropertyName = "top")]
        public double TextParamTop
        {
            get { return _top; }
            set { _top = value; }
        }

        [JsonProperty(PropertyName = "left")]
        public double TextParamLeft
        {
            get { return _left; }
            set { _left = value; }
        }

        [JsonProperty(PropertyName = "angle")]
        public double TextParamAngle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        [JsonProperty(PropertyName = "border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return _borderMappingEntity; }
            set
            {
                _borderMappingEntity = value;
                // Raises "border", the JSON name, rather than "BorderMappingEntity".
                RaisePropertyChangedEvent("border");
            }
        }

        [JsonProperty(PropertyName = "background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get { return _backgroundMappingEntity; }
            set
            {
                _backgroundMappingEntity = value;
                // Raises "background", matching the JSON name above.
                RaisePropertyChangedEvent("background");
            }
        }

        [JsonProperty(PropertyName = "font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return _fontMappingEntity; }
            set
            {
                _fontMappingEntity = value;
                // Raises "font", matching the JSON name above.
                RaisePropertyChangedEvent("font");
            }
        }

        /// <summary>
        /// Raised only by the three entity setters, after the new value is stored.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChangedEvent(string name)
        {
            // The null check skips the call when no handler is attached, since invoking a null
            // delegate would throw.
            if (PropertyChanged != null)
            {
                // The sender is this style object, and the name is whatever string the calling
                // setter passed.
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
