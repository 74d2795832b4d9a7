/*
 * Holds an indicator control's editable settings: border, background and font mappings, plus a
 * variable mapping limited to a fixed list of variable class types. Each property setter passes
 * the changed property's name to Notify. Clone builds a new instance, runs the base Clone on it,
 * then replaces each embedded mapping with that mapping's own clone. After loading,
 * UpdateDeserializedParameters puts back the class type list and localized header.
 * SubscribeEvents, identifier updates and resource cloning are forwarded to the embedded entities,
 * the last two only to the off and on background entities.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;
using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.WELDATEC.Localization;


namespace EVRELIO.PLVisualIcons.IndicatorControl.Common
{
    /// <summary>
    /// XmlRoot names the XML root element StyleMapping; the same string is given to JsonObject.
    /// </summary>
    [JsonObject("StyleMapping"), XmlRoot("StyleMapping")]
    public class IndicatorControlParameter : GalneraParameterBase, ICloneable
    {
        #region  Constructor.
        /// <summary>
        /// Defaults are 40 high, 120 wide and out of the tab order. The variable mapping gets the
        /// text for key VARIABLE, the shared class type list, and its first entry, TP_IN, as
        /// default; this works because C# runs the static constructor before the first instance is
        /// built.
        /// </summary>
        public IndicatorControlParameter()
        {
            this.Height = 40;
            this.Width = 120;
            _ShouldTabStop = false;
            _VariableMappingEntity = new VariableMappingEntity(LocalizationManager.GetString("VARIABLE"));
            _VariableMappingEntity.VariableClassTypeList = ClassTypeList;
            _VariableMappingEntity.VariableClassType = ClassTypeList[0];
        }
        #endregion

        #region Embedded objects.
        BorderMappingEntity _BorderMappingEntity = new BorderMappingEntity();
        [JsonProperty("border"), XmlElement("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get { return this._BorderMappingEntity; }
            set { this._BorderMappingEntity = value; this.Notify("BorderMappingEntity"); }
        }


        IndicatorBackgroundMapping _IndicatorBackgroundMapping = new IndicatorBackgroundMapping();
        [JsonProperty("background"), XmlElement("background")]
        public IndicatorBackgroundMapping IndicatorBackgroundMapping
        {
            get { return this._IndicatorBackgroundMapping; }
            set { this._IndicatorBackgroundMapping = value; this.Notify("IndicatorBackgroundMapping"); }
        }

        FontMappingEntity _FontMappingEntity = new FontMappingEntity(false);
        [JsonProperty("font"), XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get { return this._FontMappingEntity; }
            set { this._FontMappingEntity = value; this.Notify("FontMappingEntity"); }
        }
        #endregion Embedded objects.

        #region Embedded objects related methods.
        /// <summary>
        /// Gives the copy border, background and font objects taken from each source entity's
        /// Clone; because of the as casts, a Clone returning another type leaves that property
        /// null.
        /// </summary>
        private void _GenerateEmbeddedLabelClone(ref IndicatorControlParameter irValueToClone)
        {
            irValueToClone.BorderMappingEntity = ((GalneraParamterEntityBase)this.BorderMappingEntity).Clone() as BorderMappingEntity;
            irValueToClone.IndicatorBackgroundMapping = this.IndicatorBackgroundMapping.Clone() as IndicatorBackgroundMapping;
            irValueToClone.FontMappingEntity = ((GalneraParamterEntityBase)this.FontMappingEntity).Clone() as FontMappingEntity;
        }
        #endregion Embedded objects related methods.

        #region Variable Mapping
        VariableMappingEntity _VariableMappingEntity;
        [JsonProperty("VariableMappingEntity")]
        [XmlElement("VariableMappingEntity")]
        public VariableMappingEntity VariableMappingEntity
        {
            get { return this._VariableMappingEntity; }
            set { this._VariableMappingEntity = value; this.Notify("VariableMappingEntity"); }
        }

        private void _GenerateEmbeddedVariableClone(ref IndicatorControlParameter irValueToClone)
        {
            irValueToClone.VariableMappingEntity = ((GalneraParamterEntityBase)this.VariableMappingEntity).Clone() as VariableMappingEntity;
        }

        /// <summary>
        /// Static and ignored by both serializers, so it never reaches JSON or XML; the constructor
        /// and UpdateDeserializedParameters hand it to the variable mapping.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public static readonly List<ClassType> ClassTypeList;
        [JsonIgnore, XmlIgnore]
        public static readonly List<FillType> FillTypeList;
        /// <summary>
        /// Runs once before the type is first used. The order of ClassTypeList matters, since the
        /// instance constructor takes index 0 as the default class type. FillTypeList holds
        /// UserDefined then Image.
        /// </summary>
        static IndicatorControlParameter()
        {
            ClassTypeList = new List<ClassType>();
            ClassTypeList.Add(ClassType.TP_IN);
            ClassTypeList.Add(ClassType.Sio_INPUT);
            ClassTypeList.Add(ClassType.Sio_OUTPUT);
            ClassTypeList.Add(ClassType.Sio_ETHER);
            ClassTypeList.Add(ClassType.Sio_FLAG);
            
            FillTypeList = new List<FillType>();
            FillTypeList.Add(FillType.UserDefined);
            FillTypeList.Add(FillType.Image);
        }
        #endregion Variable Mapping.

        #region Parameter related methods.
        /// <summary>
        /// Order matters: the base Clone runs first on the fresh instance, then the variable and
        /// label clone steps overwrite whatever embedded mappings the copy holds at that point.
        /// </summary>
        public object Clone()
        {
            IndicatorControlParameter lstRetValue = new IndicatorControlParameter();
            lstRetValue = base.Clone(lstRetValue) as IndicatorControlParameter;
            _GenerateEmbeddedVariableClone(ref lstRetValue);
            _GenerateEmbeddedLabelClone(ref lstRetValue);
            return lstRetValue as object;
        }

        /// <summary>
        /// Passes the concrete type so the base builds an IndicatorControlParameter; callers get it
        /// back as object.
        /// </summary>
        public override object DeSerialize(string genericParameters)
        {
            return base.DeSerialize(genericParameters, typeof(IndicatorControlParameter));
        }

        public override string Serialize()
        {
            return base.Serialize(typeof(IndicatorControlParameter));
        }

        /// <summary>
        /// Reaches the background state entities through IndicatorBackgroundMapping, so that
        /// mapping and both of its state entities must be set when this runs.
        /// </summary>
        public override void SubscribeEvents()
        {
            ((GalneraParamterEntityBase)this._BorderMappingEntity).SubscribeEvents();
            ((GalneraParamterEntityBase)this._FontMappingEntity).SubscribeEvents();
            ((GalneraParamterEntityBase)this._VariableMappingEntity).SubscribeEvents();
            ((GalneraParamterEntityBase)this._IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity).SubscribeEvents();
            ((GalneraParamterEntityBase)this._IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity).SubscribeEvents();
        }
        /// <summary>
        /// Puts back the static class type list and fetches the header text again, so a loaded
        /// control uses the current list and current language.
        /// </summary>
        public override void UpdateDeserializedParameters()
        {
            this._VariableMappingEntity.VariableClassTypeList = ClassTypeList;
            this._VariableMappingEntity.VarMappingHeader = LocalizationManager.GetString("VARIABLE");
        }

        /// <summary>
        /// Only the off and on background entities receive ProjectID and ScreenID;
        /// shouldCloneResources is passed through unchanged.
        /// </summary>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            ((GalneraParamterEntityBase)this.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity).UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
            ((GalneraParamterEntityBase)this.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity).UpdateUniqueIdentifiers(ProjectID, ScreenID, shouldCloneResources);
        }

        /// <summary>
        /// Returns exactly two entries, the off state's result first and the on state's second;
        /// callers that pair them by index rely on this order.
        /// </summary>
        public override List<string> CloneResources()
        {
            return new List<string>
            {
                this.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.CloneResources(),
                this.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.CloneResources()
            };
        }
        #endregion Parameter related methods.
    }
}
