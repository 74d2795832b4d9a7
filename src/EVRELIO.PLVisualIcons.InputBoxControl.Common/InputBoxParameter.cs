/*
 * Holds the settings of an input box (layout, border style, font, background, variable, string,
 * definition, validation and access entities) and serializes them through the base class as JSON
 * or XML under the name "StyleMapping". The constructor fills every entity with a default
 * instance. Clone builds a new instance, lets the base copy its own state, and then replaces all
 * nine entities with the results of their Clone calls. After deserialization,
 * UpdateDeserializedParameters reassigns the shared static class-type lists and the localized
 * header texts. SubscribeEvents then attaches the child entity events and the validation info
 * callback.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using StyleMaps = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using Validation = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
using Localization = EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxDefinitionEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxStyleEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.Layout;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities;

namespace EVRELIO.PLVisualIcons.InputBoxControl.Common
{
    /// <summary>
    /// Represents InputBox parameters to serialize
    /// </summary>
    [JsonObject("StyleMapping")]
    [XmlRoot("StyleMapping")]
    public class InputBoxParameter : GalneraParameterBase, ICloneable
    {
        #region Field Member

        /// <summary>
        /// Backing fields for the serialized entities. The constructor sets each one, so the
        /// getters return non-null until a setter or deserialization assigns null.
        /// </summary>
        private LayoutMapping _LayoutMapping;
        private BackgroundMappingEntity _background;
        private FontMappingEntity _FontMappingEntity;
        private InputboxStyleMapping _InputboxStyleMapping;

        // Variable
        private VariableMappingEntity _VariableMappingEntity;
        private StringCommonEntity _StringCommonEntity;
        private InputboxDefinitionMapping _definitionMapping;
        private AccessMappingEntity _accessMappingEntity;
        private ValidationEntity _ValidationEntity;
        #endregion

        #region Properties

        /// <summary>
        /// Class Type List
        /// </summary>        
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> ClassTypeList = new List<ClassType>
        {
            ClassType.TP_INT,
            ClassType.TP_DECIMAL,
            ClassType.TP_BARCODE
        };

        /// <summary>
        /// Class Type List
        ///</summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> StartVariableClassTypeList = new List<ClassType>();

        /// <summary>
        /// Access Class Type List
        /// </summary>        
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> AccessClassTypeList = new List<ClassType>();

        /// <summary>
        /// Variable validation types
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ValidationType> VariableValidationTypes = new List<ValidationType>
        {
            ValidationType.NoValidation,
            ValidationType.MinRange,
            ValidationType.MaxRange
        };

        /// <summary>
        /// Layout Mapping
        /// </summary>       
        [JsonProperty("LayoutMapping")]
        [XmlElement("LayoutMapping")]
        public LayoutMapping LayoutMapping
        {
            get { return _LayoutMapping; }
            set
            {
                _LayoutMapping = value;
                // Notify fires whenever the setter runs, even if the same instance is assigned
                // again, because there is no equality check first.
                Notify(nameof(LayoutMapping));
            }
        }

        /// <summary>
        /// Gives the target its own LayoutMapping clone so layout edits on the copy do not reach
        /// this instance. A null LayoutMapping throws here, and the as cast leaves null if Clone
        /// returns another type.
        /// </summary>
        private void UpdateLayoutMapping(ref InputBoxParameter inputBoxParameter)
        {
            inputBoxParameter.LayoutMapping = LayoutMapping.Clone() as LayoutMapping;
        }

        /// <summary>
        /// InputboxStyleMapping
        /// </summary>
        [JsonProperty("border")]
        [XmlElement("border")]
        public InputboxStyleMapping InputboxStyleMapping
        {
            get { return _InputboxStyleMapping; }
            set
            {
                _InputboxStyleMapping = value;
                Notify(nameof(InputboxStyleMapping));
            }
        }

        /// <summary>
        /// FontMappingEntity
        /// </summary>
        [JsonProperty("font")]
        [XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return _FontMappingEntity; }
            set
            {
                _FontMappingEntity = value;
                Notify(nameof(FontMappingEntity));
            }
        }

        /// <summary>
        /// Background
        /// </summary>
        [JsonProperty("background")]
        [XmlElement("background")]
        public BackgroundMappingEntity BackgroundEntities
        {
            get { return _background; }
            set
            {
                _background = value;
                Notify(nameof(BackgroundEntities));
            }
        }

        /// <summary>
        /// UpdateStyleMapping
        /// </summary>
        /// <param name="inputBoxParameter"></param>
        private void UpdateStyleMapping(ref InputBoxParameter inputBoxParameter)
        {
            // Replaces the target's background, font and border-style entities with clones of this
            // instance's. Each assignment raises its own notification on the target.
            inputBoxParameter.BackgroundEntities = BackgroundEntities.Clone() as BackgroundMappingEntity;
            inputBoxParameter.FontMappingEntity = FontMappingEntity.Clone() as FontMappingEntity;
            inputBoxParameter.InputboxStyleMapping = InputboxStyleMapping.Clone() as InputboxStyleMapping;
        }

        #region Variable mapping
        /// <summary>
        /// VariableMappingEntity
        /// </summary>
        [JsonProperty("VariableMappingEntity")]
        [XmlElement("VariableMappingEntity")]
        public VariableMappingEntity VariableMappingEntity
        {
            get { return _VariableMappingEntity; }
            set
            {
                _VariableMappingEntity = value;
                Notify(nameof(VariableMappingEntity));
            }
        }

        /// <summary>
        /// StringCommonEntity
        /// </summary>
        [JsonProperty("StringCommonEntity")]
        [XmlElement("StringCommonEntity")]
        public StringCommonEntity StringCommonEntity
        {
            get { return _StringCommonEntity; }
            set
            {
                _StringCommonEntity = value;
                Notify(nameof(StringCommonEntity));
            }
        }

        /// <summary>
        /// DefinitionMapping
        /// </summary>
        [JsonProperty("DefinitionMapping")]
        [XmlElement("DefinitionMapping")]
        public InputboxDefinitionMapping DefinitionMapping
        {
            get { return _definitionMapping; }
            set
            {
                _definitionMapping = value;
                Notify(nameof(DefinitionMapping));
            }
        }

        /// <summary>
        /// Validation Entity
        /// </summary>
        [JsonProperty("ValidationEntity")]
        [XmlElement("ValidationEntity")]
        public ValidationEntity ValidationEntity
        {
            get { return _ValidationEntity; }
            set
            {
                _ValidationEntity = value;
                Notify(nameof(ValidationEntity));
            }
        }

        /// <summary>
        /// Access Mapping Entity
        /// </summary>
        [JsonProperty("AccessMappingEntity")]
        [XmlElement("AccessMappingEntity")]
        public AccessMappingEntity AccessMappingEntity
        {
            get { return _accessMappingEntity; }
            set
            {
                _accessMappingEntity = value;
                // Unlike the other setters, this one notifies with a name taken from a constant
                // rather than nameof, so listeners receive that constant's value as the property
                // name.
                Notify(Constants.Constants.ACCESS_MAPPING_ENTITY);
            }
        }

        #endregion Variable mapping

        /// <summary>
        /// UpdateVariableMapping
        /// </summary>
        /// <param name="inputBoxParameter"></param>
        private void UpdateVariableMapping(ref InputBoxParameter inputBoxParameter)
        {
            // Copies the five data-side entities onto the target. Clone attaches the InfoRequested
            // handler only after this copy.
            inputBoxParameter.VariableMappingEntity = VariableMappingEntity.Clone() as VariableMappingEntity;
            inputBoxParameter.StringCommonEntity = StringCommonEntity.Clone() as StringCommonEntity;
            inputBoxParameter.DefinitionMapping = DefinitionMapping.Clone() as InputboxDefinitionMapping;
            inputBoxParameter.ValidationEntity = ValidationEntity.Clone() as ValidationEntity;
            inputBoxParameter.AccessMappingEntity = AccessMappingEntity.Clone() as AccessMappingEntity;
        }

        #endregion Properties

        /// <summary>
        /// constructor
        /// </summary>
        public InputBoxParameter()
        {
            // Default size of a new input box is 40 high by 275 wide. UpdateDeserializedParameters
            // later passes these base values to the layout.
            base.Height = 40;
            base.Width = 275;
            _ShouldTabStop = true;

            // Variable Mapping
            _VariableMappingEntity = new VariableMappingEntity(Localization.LocalizationManager.GetString(Constants.Constants.INPUT_BOX_VARIABLE_MAPPING))
            {
                VariableClassTypeList = ClassTypeList,
                VariableClassType = ClassTypeList[0]
            };

            _StringCommonEntity = new StringCommonEntity();
            // StartVariableClassTypeList is declared empty. It is static and assigned by
            // reference, so every instance's start-variable mapping uses the same list object.
            StringCommonEntity.StartVariableMapping.VariableClassTypeList = StartVariableClassTypeList;

            _definitionMapping = new InputboxDefinitionMapping();

            // Styles
            _background = new BackgroundMappingEntity(bgBtnImgRotate: ImageRotateValue.NONE,
                                                      bgGroupBx: BgGroupBoxStatus.NONE,
                                                      resetBtn: ResetButtonStatus.NONE,
                                                      bgText: Localization.LocalizationManager.GetString(Constants.Constants.BG_TEXT),
                                                      fillBx: FillBoxStatus.NONE,
                                                      imgSizeType: ImageSizeType.NONE,
                                                      bgImageSource: BackgroundImageSource.AICS_SERVER)
            {
            };
            _FontMappingEntity = new FontMappingEntity(true);
            _InputboxStyleMapping = new InputboxStyleMapping();

            // Layout Mapping
            _LayoutMapping = new LayoutMapping();

            // Access Mapping
            _accessMappingEntity = new AccessMappingEntity();

            // Validation
            _ValidationEntity = new ValidationEntity();
            // Both range bounds get the same ClassTypeList object as the main variable. Since that
            // is a shared reference, a change to it shows in every mapping and every instance.
            ValidationEntity.MaxRangeCommonVarMappingEntity.VarClassTypeList = ClassTypeList;
            ValidationEntity.MinRangeCommonVarMappingEntity.VarClassTypeList = ClassTypeList;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            var inputBoxParameter = new InputBoxParameter();
            // The new instance's constructor defaults exist first. The value returned by the base
            // Clone, cast back to InputBoxParameter, is what the following steps modify, and it is
            // null if that cast fails.
            inputBoxParameter = base.Clone(inputBoxParameter) as InputBoxParameter;

            // Each of the nine entity properties is then replaced by a clone, so no entity slot
            // keeps the instance the constructor or base copy left there.
            UpdateVariableMapping(ref inputBoxParameter);
            UpdateStyleMapping(ref inputBoxParameter);
            UpdateLayoutMapping(ref inputBoxParameter);
            // The handler belongs to the new instance, so info requests from the cloned validation
            // entity read the clone's variable class type, not this instance's.
            inputBoxParameter.ValidationEntity.InfoRequested += inputBoxParameter.ValidationEntity_InfoRequested;
            return inputBoxParameter;
        }

        public override string Serialize()
        {
            // Passing the concrete type lets the base serialize InputBoxParameter's own members,
            // not just the base ones.
            return base.Serialize(typeof(InputBoxParameter));
        }

        public override object DeSerialize(string genericParameters)
        {
            // Returns a new deserialized object rather than filling this one. That result still
            // needs UpdateDeserializedParameters to restore its class-type lists and localized
            // headers.
            return base.DeSerialize(genericParameters, typeof(InputBoxParameter)) as InputBoxParameter;
        }

        /// <summary>
        /// UpdateDeserializedParameters
        /// </summary>
        public override void UpdateDeserializedParameters()
        {
            // Rebuilds the layout from the base Height and Width. For example, it uses 40 by 275
            // if the deserialized data did not replace the constructor defaults.
            LayoutMapping.UpdateLayout(base.Height, base.Width);
            VariableMappingEntity.VariableClassTypeList = ClassTypeList;

            // Validation
            ValidationEntity.MinRangeCommonVarMappingEntity.VarClassTypeList = ClassTypeList;
            ValidationEntity.MaxRangeCommonVarMappingEntity.VarClassTypeList = ClassTypeList;

            StringCommonEntity.StartVariableMapping.VariableClassTypeList = StartVariableClassTypeList;
            // The return-character mapping gets its list from StringCommonEntity itself rather
            // than from one of this class's static lists.
            StringCommonEntity.ReturnCharVariableMapping.VariableClassTypeList = StringCommonEntity.ReturnCharVarClassTypes;
            // The background text and the three mapping headers are read again from localization,
            // so they follow the current language rather than the stored strings.
            _background.BgText = Localization.LocalizationManager.GetString(Constants.Constants.BG_TEXT);

            VariableMappingEntity.VarMappingHeader = Localization.LocalizationManager.GetString(Constants.Constants.INPUT_BOX_VARIABLE_MAPPING);
            StringCommonEntity.StartVariableMapping.VarMappingHeader = Localization.LocalizationManager.GetString(Constants.Constants.START_VALUE_VARIABLE_MAPPING);
            StringCommonEntity.ReturnCharVariableMapping.VarMappingHeader = Localization.LocalizationManager.GetString(Constants.Constants.RETURN_CHAR_VARIABLE_MAPPING);

            // The access mapping may hold no variable entity. Only an existing one receives the
            // access class-type list.
            if (AccessMappingEntity.VariableMappingEntity != null)
            {
                AccessMappingEntity.VariableMappingEntity.VariableClassTypeList = AccessMappingEntity.GalneraVariableAccessClassTypes;
            }
        }

        /// <summary>
        /// Subscribe Events
        /// </summary>
        public override void SubscribeEvents()
        {
            _background.SubscribeEvents();
            _LayoutMapping.SubscribeEvents();
            // Each call adds the handler again, because += does not check for duplicates. Clone
            // already attaches it on the copies it returns.
            ValidationEntity.InfoRequested += ValidationEntity_InfoRequested;
            VariableMappingEntity.SubscribeEvents();
            InputboxStyleMapping.SubscribeEvents();
            AccessMappingEntity.SubscribeEvents();            
        }        

        #region Private Method       
        /// <summary>
        /// Answers the validation entity's info requests. For the data-type key it returns the main
        /// variable's class type (TP_INT by default, from ClassTypeList[0]). Any other key returns
        /// null, and param is not read.
        /// </summary>
        private object ValidationEntity_InfoRequested(string req_type, object param)
        {
            object retVal = null;
            if (req_type == Constants.Constants.INFOREQ_DATATYPE_VAR_VMAPPINGENTITY)
            {
                retVal = VariableMappingEntity.VariableClassType;
            }

            return retVal;
        }
        #endregion Private Method

        #region ClonableParameterBase
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            // Only the background entity gets new identifiers, built from the base ProjectID and
            // ScreenID, with the resource flag passed through unchanged.
            _background.UpdateUniqueIdentifiers(base.ProjectID, base.ScreenID, shouldCloneResources);
        }

        public override List<string> CloneResources()
        {
            // Returns a one-item list holding whatever the background's CloneResources returns,
            // even if that is null.
            return new List<string> { _background.CloneResources() };
        }
        #endregion ClonableParameterBase
    }
}
