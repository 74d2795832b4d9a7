using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using FeatureResources = EVRELIO.PLVisualIcons.ScreenJumper.Constants.Resources;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities
{
    /// <summary>	
    /// class to hold ScreenJumper parameters
    /// </summary>
    public class ScreenJumperParameter : GalneraParameterBase, ICloneable
    {
        #region Property Variable

        private BorderMappingEntity _borderMappingEntity = new BorderMappingEntity();
        private BackgroundMappingEntity _backgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.Normal, BgGroupBoxStatus.Off, ResetButtonStatus.OffDisabled, LocalizationManager.GetString(FeatureResources.ScreenJumper_Caption), FillBoxStatus.CentreCrop, ImageSizeType.Fit, BackgroundImageSource.Default);
        private FontMappingEntity _fontMappingEntity = new FontMappingEntity(true);
        private ScreenJumperDefinitionMapping _screenJumperDefinitionMapping;
        private AccessMappingEntity _accessMapping;
        /// <summary>	
        /// Gets or Sets the key and its corresponding error collection lists for ScreenJumper variable.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, List<string>> ScreenJumperVarMappingErrorCollection;

        #endregion

        #region Initializers
        /// <summary>
        /// constructor
        /// </summary>
        public ScreenJumperParameter()
        {
            this.Height = 40;
            this.Width = 100;
            this._ShouldTabStop = true;

            ScreenJumperVarMappingErrorCollection = new Dictionary<string, List<string>>();
            _screenJumperDefinitionMapping = new ScreenJumperDefinitionMapping();
            _accessMapping = new AccessMappingEntity();
        }
        #endregion

        #region Clone
        /// <summary>	
        /// Creates a deep copy of this ScreenJumper  parameter.
        /// </summary>
        public new object Clone()
        {
            var cloneObject = new ScreenJumperParameter();
            cloneObject = base.Clone(cloneObject) as ScreenJumperParameter; //MUST SET BEFORE OTHERS !!!! OTHERWISE GET THE Disable SUBSCRIBE ERROR !!!

            CloneScreenJumperMappings(ref cloneObject);
            CloneMappings(ref cloneObject);
            return cloneObject;
        }
        #endregion

        #region Serialize

        /// <summary>
        /// This method will be responsible to serialize the complete SerializableScreenJumperObj
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            return base.Serialize(typeof(ScreenJumperParameter));
        }

        #endregion

        #region Deserialize
        /// <summary>
        /// This method will deSerialize the json String
        /// </summary>
        /// <param name="genericParameters"></param>
        /// <returns></returns>
        public override object DeSerialize(string genericParameters)
        {
            return base.DeSerialize(genericParameters, typeof(ScreenJumperParameter));
        }

        #endregion

        #region Clone Resources

        /// <summary>
        /// method to clone resources like images 
        /// </summary>
        /// <returns></returns>
        public override List<string> CloneResources()
        {
            List<string> newIDs = new List<string>();
            newIDs.Add(BackgroundMappingEntity.CloneResources());

            return newIDs;
        }
        #endregion

        #region SubscribeEvents

        /// <summary>
        /// Re subscribes mappings events.
        /// </summary>
        public override void SubscribeEvents()
        {
            this.BorderMappingEntity.SubscribeEvents();
            this.BackgroundMappingEntity.SubscribeEvents();
            this.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.SubscribeEvents();
            this._accessMapping.SubscribeEvents();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the parameter to provide border.
        /// </summary>
        [JsonProperty("border")]
        [XmlElement("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return _borderMappingEntity; }
            set
            {
                _borderMappingEntity = value;
                this.Notify("BorderMappingEntity");
            }
        }

        /// <summary>
        /// Gets or sets the mappings to provide Background.
        /// </summary>
        [JsonProperty("background")]
        [XmlElement("background")]
        public BackgroundMappingEntity BackgroundMappingEntity
        {
            get { return _backgroundMappingEntity; }
            set
            {
                _backgroundMappingEntity = value;
                this.Notify("BackgroundMappingEntity");
            }
        }

        /// <summary>
        /// Gets or sets the mappings to provide font.
        /// </summary>
        [JsonProperty("font")]
        [XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return _fontMappingEntity; }
            set
            {
                _fontMappingEntity = value;
                this.Notify("FontMappingEntity");
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Makes a deep copy of mappings objects.
        /// </summary>
        /// <param name="cloneObject">The newly created object of mappings.</param>
        private void CloneMappings(ref ScreenJumperParameter cloneObject)
        {
            cloneObject.BorderMappingEntity = this.BorderMappingEntity.Clone() as BorderMappingEntity;
            cloneObject.BackgroundMappingEntity = this.BackgroundMappingEntity.Clone() as BackgroundMappingEntity;
            cloneObject.FontMappingEntity = this.FontMappingEntity.Clone() as FontMappingEntity;
        }

        /// <summary>
        /// This method will update the parameters which are deserialized.
        /// </summary>
        public override void UpdateDeserializedParameters()
        {
            this.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VariableClassTypeList = ScreenJumperDefinitionMapping.ClassTypeList;

            if (this._accessMapping.VariableMappingEntity != null)
            {
                this._accessMapping.VariableMappingEntity.VariableClassTypeList = AccessMappingEntity.GalneraVariableAccessClassTypes;
            }

            this._backgroundMappingEntity.BgText = LocalizationManager.GetString(FeatureResources.ScreenJumper_Caption);
            this.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VarMappingHeader = LocalizationManager.GetString(FeatureResources.ScreenJumper_VarMappingHeader);
        }

        /// <summary>
        /// Used to update unique identifier Ids for clone.
        /// </summary>
        /// <param name="shouldCloneResources">A value indicating whether resources should be cloned.</param>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            this.BackgroundMappingEntity.UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
            if (this.BackgroundMappingEntity._BackgroundMappingValueBackup != null)
            {
                this.BackgroundMappingEntity._BackgroundMappingValueBackup.UpdateUniqueIdentifiers(this.ProjectID, this.ScreenID, shouldCloneResources);
            }
        }

        #endregion
        #region Static Constructor
        static ScreenJumperParameter()
        {
        }

        #endregion

        /// <summary>
        /// Gets or sets ScreenJumperDefinitionMapping.
        /// </summary>
         [JsonProperty("ScreenJumperDefinitionMapping")]
        [XmlElement("ScreenJumperDefinitionMapping")]
        public ScreenJumperDefinitionMapping ScreenJumperDefinitionMapping
        {
            get { return _screenJumperDefinitionMapping; }
            set
            {
                _screenJumperDefinitionMapping = value;
                this.Notify("ScreenJumperDefinitionMapping");
            }
        }

        /// <summary>
        /// Gets or sets the access mapping.
        /// </summary>
        [JsonProperty("AccessMappingEntity")]
        [XmlElement("AccessMappingEntity")]
        public AccessMappingEntity AccessMappingEntity
        {
            get { return _accessMapping; }
            set
            {
                _accessMapping = value;
                this.Notify("AccessMappingEntity");
            }
        }

        private void CloneScreenJumperMappings(ref ScreenJumperParameter cloneObject)
        {
            cloneObject.ScreenJumperDefinitionMapping = this.ScreenJumperDefinitionMapping.Clone() as ScreenJumperDefinitionMapping;
            cloneObject.AccessMappingEntity = this.AccessMappingEntity.Clone() as AccessMappingEntity;
        }
    }
}
