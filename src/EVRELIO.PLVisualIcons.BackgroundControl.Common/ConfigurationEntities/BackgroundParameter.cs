using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;

namespace EVRELIO.PLVisualIcons.BackgroundControl.Common.ConfigurationEntities
{
    /// <summary>
    /// Parameter class to store serializable data. The object will be serialized into string.
    /// </summary>
    /// <remarks>
    /// If any property of this class is a custom class type then 
    /// that class must inherit <see cref="GalneraParamterEntityBase"/> and should have a parameterless constructor.
    /// Serialization: The string contents are visible when visualicon is exported as XML file and opened in a text editor.
    /// Getter and setter of each property must be implemented as follows:
    /// 
    /// private DoubleValue _rotatorValue = new DoubleValue(0, 360, "");
    /// 
    /// <example>
    /// public DoubleValue RotatorAngle
    //  {
    //      get => _rotatorValue;
    //      set { _rotatorValue = value; NotifyPropertyChanged(nameof(RotatorAngle)); }
    //  } 
    /// 
    /// To make the Visual Attribute show up in the Attributes view of Runtime UI, implement <see cref="IGalneraEventHandler"/>
    /// 
    /// </example>
    /// </remarks>
    public class BackgroundParameter : GalneraParameterBase, ICloneable
    {
        private BackgroundMappingEntity _backgroundCommonEntities = new BackgroundMappingEntity(ImageRotateValue.Screen, BgGroupBoxStatus.Background, ResetButtonStatus.Enable, Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT, FillBoxStatus.Disable, ImageSizeType.Fit, BackgroundImageSource.Custom);

        /// <summary>
        /// Initial values for editor placement
        /// </summary>
        public BackgroundParameter()
        {
            Height = 200;
            Width = 300;

            //this will make visicon non focusable in the visu runtime 
            _ShouldTabStop = false;

            //this will make visicon non-editable in the visu runtime 
            _GalneraEditState = GalneraEditStates.NonEditable;
        }

        public object Clone()
        {
            BackgroundParameter objClone = new BackgroundParameter();
            objClone = base.Clone(objClone) as BackgroundParameter;

            CopyTo(ref objClone);

            return objClone;
        }
        /// <summary>
        /// This method serializes parameter object onto string
        /// </summary>
        public override string Serialize()
        {
            return base.Serialize(typeof(BackgroundParameter));
        }

        /// <summary>
        /// This method de-serializes the state of Parameter object which has been earlier serialized
        /// </summary>
        public override object DeSerialize(string genericParameters)
        {
            return base.DeSerialize(genericParameters, typeof(BackgroundParameter));
        }

        /// <see cref="IGalneraParameter.CloneResources"/>
        public override List<string> CloneResources()
        {
            List<string> objResourceIDs = new List<string>();
            
            objResourceIDs.Add(BackgroundCommonEntities.CloneResources());

            return objResourceIDs;
        }

        /// <see cref="GalneraParameterBase.SubscribeEvents"/>
        public override void SubscribeEvents()
        {
            _backgroundCommonEntities.SubscribeEvents();
        }

        /// <summary>
        /// Entities for effect, reset button, image toggle buttons and image chooser
        /// </summary>
        [JsonProperty("background")]
        [XmlElement("background")]
        public BackgroundMappingEntity BackgroundCommonEntities
        {
            get => _backgroundCommonEntities;
            set { _backgroundCommonEntities = value; Notify(nameof(BackgroundCommonEntities)); }
        }

        private void CopyTo(ref BackgroundParameter objParameter)
        {
            objParameter.BackgroundCommonEntities = (BackgroundCommonEntities.Clone() as BackgroundMappingEntity);
        }

        public override void UpdateDeserializedParameters()
        {
            _backgroundCommonEntities.BgText = LocalizationManager.GetString(Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT);
        }

        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            BackgroundCommonEntities.UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
        }
    }
}
