/*
 * Holds an assign control's full configuration on top of GalneraParameterBase. It covers the
 * assignment variables, the access variable, and the border, background, font and two-state
 * background styles. Serializing and deserializing are handed to the base class along with this
 * type. After deserializing, UpdateDeserializedParameters sets the allowed variable class-type
 * lists that match the chosen variable type and reloads the localized background label. Clone
 * starts from the base copy, then swaps in copies of the assign, access, border, two-state
 * background and font entities made by their own Clone methods.
 */
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

namespace EVRELIO.PLVisualIcons.AssignControl.Common.ConfigurationEntities
{
    public class AssignParameter : GalneraParameterBase, ICloneable
    {
        #region Members

        /// <summary>
        /// Both entities are created in the instance constructor; Clone, SubscribeEvents and
        /// UpdateDeserializedParameters use them through the field or the property.
        /// </summary>
        private AssignMappingEntity _AssignMappingEntity;
        private AccessMappingEntity _AccessMappingEntity;

        /// <summary>
        /// Shared list of class types, filled once by the static constructor and skipped by JSON
        /// and XML serialization; readonly fixes only the reference, so code can still change the
        /// list's contents.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> ClassTypeList;

        /// <summary>
        /// Holds only NONE and PLAINCOLOR once the static constructor has run.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<FillType> FillTypeList;

        private BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        /// <summary>
        /// Built with fixed options and the resource key "GALNERA_Background". No property exposes
        /// this entity and Clone does not copy it. SubscribeEvents and UpdateDeserializedParameters
        /// use the field directly.
        /// </summary>
        private BackgroundMappingEntity _BackgroundMappingEntity = new BackgroundMappingEntity(ImageRotateValue.rotate0,
            BgGroupBoxStatus.Disabled, ResetButtonStatus.Disabled, "GALNERA_Background", FillBoxStatus.Disabled, ImageSizeType.ImageStretch, BackgroundImageSource.External);
        private FontMappingEntity _FontMappingEntity = new FontMappingEntity(false);
        private AssignBackgroundMapping _AssignBackgroundMapping = new AssignBackgroundMapping();

        #endregion Members

        #region Constructor

        /// <summary>
        /// Runs once before the type is first used, so both lists are complete before any instance
        /// exists: 17 class types and 2 fill types.
        /// </summary>
        static AssignParameter()
        {
            ClassTypeList = new List<ClassType>();
            ClassTypeList.Add(ClassType.TP_IN);
            ClassTypeList.Add(ClassType.TP_INT);
            ClassTypeList.Add(ClassType.TP_DECIMAL);
            ClassTypeList.Add(ClassType.TP_BARCODE);
            ClassTypeList.Add(ClassType.TP_TIME_DATE);
            ClassTypeList.Add(ClassType.Sio_INPUT);
            ClassTypeList.Add(ClassType.Sio_OUTPUT);
            ClassTypeList.Add(ClassType.Sio_ETHER);
            ClassTypeList.Add(ClassType.Sio_FLAG);
            ClassTypeList.Add(ClassType.Sio_TIMER);
            ClassTypeList.Add(ClassType.Sio_COUNTER);
            ClassTypeList.Add(ClassType.Sio_SERIAL);
            ClassTypeList.Add(ClassType.Sio_BARCODE);
            ClassTypeList.Add(ClassType.Sio_BARCODE_MASTER);
            ClassTypeList.Add(ClassType.Sio_BARCODELOG);
            ClassTypeList.Add(ClassType.Sio_TIME_DATE);
            ClassTypeList.Add(ClassType.Sio_MATCH_NO);

            FillTypeList = new List<FillType>();
            FillTypeList.Add(FillType.NONE);
            FillTypeList.Add(FillType.PLAINCOLOR);
        }

        /// <summary>
        /// Gives a new control a default width of 100 and height of 40, then creates the assign and
        /// access entities that the rest of the class reads without null checks.
        /// </summary>
        public AssignParameter()
        {
            Height = 40;
            Width = 100;

            _AssignMappingEntity = new AssignMappingEntity();
            _AccessMappingEntity = new AccessMappingEntity();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// The entities that the constructor creates for newParams are discarded once the variable
        /// and style entities are replaced. The clone therefore ends up with copies of this
        /// instance's entities rather than defaults. Variable entities are copied before style
        /// entities.
        /// </summary>
        public object Clone()
        {
            AssignParameter newParams = new AssignParameter();
            newParams = base.Clone(newParams) as AssignParameter;
            CloneVariableParams(ref newParams);
            CloneStyleParams(ref newParams);
            return newParams;
        }

        public override string Serialize()
        {
            // The base class does the work; the type argument names AssignParameter as the type to
            // serialize.
            string serializedParams = base.Serialize(typeof(AssignParameter));

            return serializedParams;
        }

        public override object DeSerialize(string genericParameters)
        {
            // The 'as' cast turns a base result of any other type into null, which is returned as
            // is.
            AssignParameter assignParameters = base.DeSerialize(genericParameters, typeof(AssignParameter)) as AssignParameter;

            return assignParameters;
        }

        public override void UpdateDeserializedParameters()
        {
            //Handling different Variable option based on persisted Assign control entity

            if (_AssignMappingEntity.VarTypes == VariableTypes.SingleVariable)
            {
                // For a single variable, the left side gets the writable number class types and
                // the right side the readable ones, both taken from static lists on
                // AssignMappingEntity. All three checks test the same VarTypes value, so at most
                // one branch runs. A value matching none of them leaves both lists as they were.
                _AssignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList = AssignMappingEntity.VariableClassTypesWriteForNumber;
                _AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = AssignMappingEntity.VariableClassTypesReadForNumber;
            }

            if (_AssignMappingEntity.VarTypes == VariableTypes.FlagsVariable)
            {
                // For flags, the left side is limited to writable flag types and the right side
                // may use flags that are readable and writable.
                _AssignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList = AssignMappingEntity.VariableClassTypesForWriteFlags;
                _AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = AssignMappingEntity.VariableClassTypesForReadAndWriteFlags;
            }

            // When no right Variable selected then set assignto fixed value case as direct value type selected
            if (_AssignMappingEntity.VarTypes == VariableTypes.DirectValue)
            {
                // For a direct value, only the left side gets a list, the writable number types;
                // the right side's list is not touched.
                _AssignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList = AssignMappingEntity.VariableClassTypesWriteForNumber;
            }

            // Skipped when the access entity has no variable mapping, which keeps the next line
            // from dereferencing null; the access entity itself must be non-null here.
            if (AccessMappingEntity.VariableMappingEntity != null)
            {
                _AccessMappingEntity.VariableMappingEntity.VariableClassTypeList = AccessMappingEntity.GalneraVariableAccessClassTypes;
            }

            // Reloads the background label from the localization resource on every call, so it
            // follows the current language rather than any earlier value.
            _BackgroundMappingEntity.BgText = LocalizationManager.GetString("GALNERA_Background");
        }

        /// <summary>
        /// Returns two entries, off state first, each being whatever that state's background entity
        /// returns from CloneResources.
        /// </summary>
        public override List<string> CloneResources()
        {
            return new List<string>()
            {
                AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.CloneResources(),
                AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.CloneResources(),
            };
        }

        /// <summary>
        /// Font and the two-state background mapping are not subscribed here; the plain background
        /// entity is subscribed even though no property exposes it.
        /// </summary>
        public override void SubscribeEvents()
        {
            _BorderMappingEntity.SubscribeEvents();
            _BackgroundMappingEntity.SubscribeEvents();

            _AssignMappingEntity.SubscribeEvents();
            _AccessMappingEntity.SubscribeEvents();
        }

        /// <summary>
        /// Passes this parameter's ProjectID and ScreenID to both background states, off state
        /// first, and forwards shouldCloneResources unchanged.
        /// </summary>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
            AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
        }

        #endregion Methods

        #region Properties

        [JsonProperty("background")]
        [XmlElement("background")]
        public AssignBackgroundMapping AssignBackgroundMapping
        {
            get
            {
                return _AssignBackgroundMapping;
            }
            set
            {
                // Each style and variable setter stores the value and then calls Notify with the
                // property name; the Clone helpers assign through these setters, so cloning raises
                // them on the new instance.
                _AssignBackgroundMapping = value;
                Notify("AssignBackgroundMapping");
            }
        }

        [JsonProperty("border")]
        [XmlElement("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return _BorderMappingEntity;
            }
            set
            {
                _BorderMappingEntity = value;
                Notify("BorderMappingEntity");
            }
        }

        [JsonProperty("font")]
        [XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return _FontMappingEntity;
            }
            set
            {
                _FontMappingEntity = value;
                Notify("FontMappingEntity");
            }
        }

        /// <summary>
        /// Copies go through the public setters of the new instance, leaving this instance's
        /// entities untouched; border, two-state background and font are copied, the plain
        /// background entity is not.
        /// </summary>
        private void CloneStyleParams(ref AssignParameter assignParameter)
        {
            assignParameter.BorderMappingEntity = this.BorderMappingEntity.Clone() as BorderMappingEntity;
            assignParameter.AssignBackgroundMapping = this.AssignBackgroundMapping.Clone() as AssignBackgroundMapping;
            assignParameter.FontMappingEntity = this.FontMappingEntity.Clone() as FontMappingEntity;
        }

        [JsonProperty("AssignMappingEntity")]
        [XmlElement("AssignMappingEntity")]
        public AssignMappingEntity AssignMappingEntity
        {
            get
            {
                return _AssignMappingEntity;
            }
            set
            {
                _AssignMappingEntity = value;
                Notify("AssignMappingEntity");
            }
        }

        [JsonProperty("AccessMappingEntity")]
        [XmlElement("AccessMappingEntity")]
        public AccessMappingEntity AccessMappingEntity
        {
            get
            {
                return _AccessMappingEntity;
            }
            set
            {
                _AccessMappingEntity = value;
                Notify("AccessMappingEntity");
            }
        }

        /// <summary>
        /// Each entity makes its own copy through Clone, so how deep the copy goes depends on those
        /// types; the 'as' cast stores null if a Clone returns another type.
        /// </summary>
        private void CloneVariableParams(ref AssignParameter assignParameter)
        {
            assignParameter.AssignMappingEntity = this.AssignMappingEntity.Clone() as AssignMappingEntity;
            assignParameter.AccessMappingEntity = this.AccessMappingEntity.Clone() as AccessMappingEntity;
        }              

        #endregion Properties        
    }
}
