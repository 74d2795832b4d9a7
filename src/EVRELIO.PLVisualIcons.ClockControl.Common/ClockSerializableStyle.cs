using Newtonsoft.Json;
using System;
using System.ComponentModel;
using EVRELIO.PLVisualIcons;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CkockVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.ClockControl.Common
{
    /// <summary>
    /// Serializable style entity of the clock.
    /// </summary>
    public class ClockSerializableStyle : SerializableStyleMappingBase
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public ClockSerializableStyle()
        {
        }

        #endregion Constructor

        #region Properties

        private double m_clockParamHeight;

        /// <summary>
        /// Gets or sets the height of the clock.
        /// </summary>
        [JsonProperty("height")]
        public double ClockParamHeight
        {
            get
            {
                return m_clockParamHeight;
            }

            set
            {
                m_clockParamHeight = value;
            }
        }

        private double m_clockParamWidth;

        /// <summary>
        /// Gets or sets the width of the clock.
        /// </summary>
        [JsonProperty("width")]
        public double ClockParamWidth
        {
            get
            {
                return m_clockParamWidth;
            }

            set
            {
                m_clockParamWidth = value;
            }
        }

        private double m_clockParamTop;

        /// <summary>
        /// Gets or sets the top of the clock.
        /// </summary>
        [JsonProperty("top")]
        public double ClockParamTop
        {
            get
            {
                return m_clockParamTop;
            }

            set
            {
                m_clockParamTop = value;
            }
        }

        private double m_clockParamLeft;

        /// <summary>
        /// Gets or sets the left of the clock.
        /// </summary>
        [JsonProperty("left")]
        public double ClockParamLeft
        {
            get
            {
                return m_clockParamLeft;
            }

            set
            {
                m_clockParamLeft = value;
            }
        }

        private double m_clockParamAngle;

        /// <summary>
        /// Gets or sets the angle of the clock.
        /// </summary>
        [JsonProperty("angle")]
        public double ClockParamAngle
        {
            get
            {
                return m_clockParamAngle;
            }

            set
            {
                m_clockParamAngle = value;
            }
        }

        private BorderMappingEntity m_BorderMappingEntity = new BorderMappingEntity();
        /// <summary>
        /// Serializable entity of the clock border UI's style.
        /// </summary>
        [JsonProperty("border", NullValueHandling = NullValueHandling.Ignore)]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return m_BorderMappingEntity;
            }

            set
            {
                m_BorderMappingEntity = value;
                Notify(nameof(BorderMappingEntity));
            }
        }

        private BackgroundMappingEntity m_BackgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.One, BgGroupBoxStatus.Unchecked, ResetButtonStatus.Disable, DefaultValues.Default_DefaultTextBlockText,
                                                                                                FillBoxStatus.Unchecked, ImageSizeType.BestFit, BackgroundImageSource.LOL_logo);
        /// <summary>
        /// Serializable entity of the clock background UI's style.
        /// </summary>
        [JsonProperty("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get
            {
                return m_BackgroundMappingEntity;
            }

            set
            {
                m_BackgroundMappingEntity = value;
                Notify(nameof(BackgroundMappingEntity));
            }
        }

        private FontMappingEntity m_FontMappingEntity = new FontMappingEntity(false);
        /// <summary>
        /// Serializable entity of the clock font's style.
        /// </summary>
        [JsonProperty("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return m_FontMappingEntity;
            }

            set
            {
                m_FontMappingEntity = value;
                Notify(nameof(FontMappingEntity));
            }
        }


        #endregion Properties

        #region Public Events

        ///<inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Private Events

        /// <summary>
        /// Notifies the given property to the subscribed events.
        /// </summary>
        private void Notify(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Private Events
    }
}
