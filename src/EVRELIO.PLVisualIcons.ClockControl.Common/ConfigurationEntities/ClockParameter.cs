using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using EVRELIO.PLVisualIcons;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CkockVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;

namespace EVRELIO.PLVisualIcons.ClockControl.Common.ConfigurationEntities
{
    public class ClockParameter : GalneraParameterBase, ICloneable
    {
        #region PrivateModes
        private BorderMappingEntity m_BorderMappingEntity = new BorderMappingEntity();
        private BackgroundMappingEntity m_BackgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.One, BgGroupBoxStatus.Unchecked, ResetButtonStatus.Disable, DefaultValues.DefaultTouchTitle_StrType,
                                                                                                FillBoxStatus.Unchecked, ImageSizeType.BestFit, BackgroundImageSource.LOL_logo);
        private FontMappingEntity m_FontMappingEntity = new FontMappingEntity(true);

        private ClockVariableMappingEntity m_ClockVariableMappingEntity = new ClockVariableMappingEntity();
        #endregion PrivateModes
        #region Default Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ClockParameter"/> class.
        /// </summary>
        public ClockParameter()
        {
            Height = 50d;
            Width = 150d;
            _ShouldTabStop = false;
        }

        #endregion Default Constructor

        #region Public Event Methods


        /// <summary>
        /// Clones the elements of ClockParameter.
        /// </summary>
        public object Clone()
        {
            ClockParameter clockParameter = new ClockParameter();
            clockParameter = base.Clone(clockParameter) as ClockParameter;
            CloneVariableMappingEntitys(ref clockParameter);
            CloneMappingEntitys(ref clockParameter);
            return clockParameter;
        }

        /// <summary>
        /// Deserializes the Clock parameter's elements.
        /// </summary>
        /// <param name="genericParameters">Clock parameters.</param>
        public override object DeSerialize(string genericParameters)
        {
            return base.DeSerialize(genericParameters, typeof(ClockParameter)) as ClockParameter;
        }


        /// <summary>
        /// Serializes the Clock parameter's elements.
        /// </summary>
        public override string Serialize()
        {
            return base.Serialize(typeof(ClockParameter));
        }

        /// <summary>
        /// Returns the list of resources from the clock parameter.
        /// </summary>
        /// <returns></returns>
        public override List<string> CloneResources()
        {
            return new List<string>() { BackgroundMappingEntity.CloneResources()};
        }



        #endregion Public Event Methods

        #region Internal Event Methods
        /// <summary>
        /// Gets the clock border UI's style mapping entity which has the <see cref="StyleMapping.Borders.BorderMappingEntity"/>.
        /// </summary>
        [JsonProperty("border")]
        [XmlElement("border")]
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

        /// <summary>
        /// Gets the clock background UI's style mapping entity which has the <see cref="StyleMapping.Background.BackgroundMappingEntity"/>.
        /// </summary>
        [JsonProperty("background")]
        [XmlElement("background")]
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

        /// <summary>
        /// Gets the clock font UI's style mapping entity which has the <see cref="StyleMapping.Font.FontMappingEntity"/>.
        /// </summary>
        [JsonProperty("font")]
        [XmlElement("font")]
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


        /// <summary>
        /// Sets required configurations for Clock parameter.
        /// </summary>
        
        private void CloneMappingEntitys(ref ClockParameter clockParameter)
        {
            clockParameter.BorderMappingEntity = (BorderMappingEntity as GalneraParamterEntityBase).Clone() as BorderMappingEntity;
            clockParameter.BackgroundMappingEntity = (BackgroundMappingEntity as GalneraParamterEntityBase).Clone() as BackgroundMappingEntity;
            clockParameter.FontMappingEntity = (FontMappingEntity as GalneraParamterEntityBase).Clone() as FontMappingEntity;

        }

        #endregion Internal Event Methods

        #region Private Event Methods

        /// <summary>
        /// Updates the languages at Localization for the fields declared with unique identifiers. Localization's LoadPredefinedModuleTypeStrings method loads the localization strings predefined for module types
        /// to the cache. For the fields declared with unique identifiers need to set localization strings in while de-serializing.
        /// </summary>
        public override void UpdateDeserializedParameters()
        {
            BackgroundMappingEntity.BgText = LocalizationManager.GetString(DefaultTouchConstants.defaultTouchbackgroundText);

        }

        /// <summary>
        /// Updates the unique identifiers used in the Clock.
        /// </summary>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            (this.m_BackgroundMappingEntity as GalneraParamterEntityBase).UpdateUniqueIdentifiers(this.ProjectID, this.ScreenID, shouldCloneResources);
        }

        /// <summary>
        /// Subscribes events to the entities.
        /// </summary>
       
        public override void SubscribeEvents()
        {
            (this.m_BorderMappingEntity as GalneraParamterEntityBase).SubscribeEvents();
            (this.m_BackgroundMappingEntity as GalneraParamterEntityBase).SubscribeEvents();

        }
            #endregion Private Event Methods

            #region Public GUI 變數型態 Properties

            /// <summary>
            /// Gets the clock variable mapping entity which has the <see cref="CkockVariableEntities.ClockVariableMappingEntity"/>.
            /// </summary>
        [JsonProperty("variable")]
        [XmlElement("variable")]
        public ClockVariableMappingEntity ClockVariableMappingEntity
        {
            get
            {
                return m_ClockVariableMappingEntity;
            }

            set
            {
                m_ClockVariableMappingEntity = value;
                Notify(nameof(ClockVariableMappingEntity));
            }
        }

        #endregion 112
        #region Private Event Methods
        /// <summary>
        /// Sets required configurations for clock variable mapping.
        /// </summary>
        private void CloneVariableMappingEntitys(ref ClockParameter clockParameter)
        {
            clockParameter.ClockVariableMappingEntity = ClockVariableMappingEntity.Clone() as ClockVariableMappingEntity;
        }
        #endregion Private Event Methods


    }
}
