/*
 * Holds the persisted settings of a switch control: border, background, font, switch definition,
 * variable mapping, access mapping and switch type, each raising Notify with its property name
 * when replaced. The constructor sets size and tab-stop defaults and ties the variable mapping to
 * the single allowed class type. Serialize and DeSerialize pass this class's own type to the base
 * helpers. Clone first runs the base Clone on a fresh instance, then overwrites every nested
 * entity with the result of that entity's own Clone. After loading, UpdateDeserializedParameters
 * restores the class type lists and the localized header; when pasting, UpdateUniqueIdentifiers
 * and CloneResources work only on the on- and off-state background entities.
 */
namespace EVRELIO.PLVisualIcons.SwitchControl.Common
{
    using Newtonsoft.Json;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchDefinitionEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
    using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// The JSON and XML root names are both "StyleMapping", so the serialized element name differs
    /// from the class name.
    /// </summary>
    [JsonObject("StyleMapping")]
    [XmlRoot("StyleMapping")]
    public class SwitchControlParameter : GalneraParameterBase, System.ICloneable
    {
        #region Fields
        /// <summary>
        /// The list holds only Sio_FLAG. The constructor takes its first entry as the default class
        /// type, so an empty list would throw there.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]

        public static readonly List<ClassType> ClassTypeList = new List<ClassType>()
        {
            ClassType.Sio_FLAG
        };

        /// <summary>
        /// The background fill choices offered for a switch, Image first and then Color.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<FillType> FillTypeList = new List<FillType>()
        {
            FillType.Image,
            FillType.Color
        };
        #endregion

        #region Constructor
        /// <summary>
        /// A new instance is 40 high and 120 wide, can be reached with Tab, and gets fresh
        /// definition, variable and access mappings.
        /// </summary>
        public SwitchControlParameter()
        {
            Height = 40;
            Width = 120;
            _ShouldTabStop = true;
            _switchDefinitionMapping = new SwitchDefinitionMapping();
            // The header is read from the localization manager when the object is built.
            // UpdateDeserializedParameters reads it again after loading, so the header follows the
            // current language.
            _variableMappingEntity = new VariableMappingEntity(LocalizationManager.GetString("SwitchControlTriStateHeaderVariables"));
            _accessMappingEntity = new AccessMappingEntity();
            // The list of class types is assigned before the default class type, and the default
            // is taken from that same list, so both stay consistent.
            _variableMappingEntity.VariableClassTypeList = ClassTypeList;
            _variableMappingEntity.VariableClassType = ClassTypeList[0];
        }
        #endregion

        #region Properties

        /// <summary>
        /// Starts with a new instance, so the property is not null on an object built with the
        /// constructor.
        /// </summary>
        private BorderMappingEntity _borderMappingEntity = new BorderMappingEntity();

        [JsonProperty("border")]
        [XmlElement("border")]
        public BorderMappingEntity BorderMappingEntity
        {
            get
            {
                return this._borderMappingEntity;
            }
            set
            {
                this._borderMappingEntity = value;
                // Notify runs after the field is set, so listeners read the new value.
                this.Notify("BorderMappingEntity");
            }
        }

        private SwitchBackgroundMapping _switchBackgroundMapping = new SwitchBackgroundMapping();

        [JsonProperty("background")]
        [XmlElement("background")]
        public SwitchBackgroundMapping SwitchBackgroundMapping
        {
            get
            {
                return this._switchBackgroundMapping;
            }
            set
            {
                this._switchBackgroundMapping = value;
                this.Notify("SwitchBackgroundMapping");
            }
        }

        /// <summary>
        /// Despite its name, this also replaces the background and font with their clones. Each
        /// Clone result is cast with "as", so a result of another type would leave the property
        /// null. The setters on the clone raise their notifications.
        /// </summary>
        private void AssignBorderMappingEntity(ref SwitchControlParameter clonedClassInstance)
        {
            clonedClassInstance.BorderMappingEntity = this.BorderMappingEntity.Clone() as BorderMappingEntity;
            clonedClassInstance.SwitchBackgroundMapping = this.SwitchBackgroundMapping.Clone() as SwitchBackgroundMapping;
            clonedClassInstance.FontMappingEntity = this.FontMappingEntity.Clone() as FontMappingEntity;
        }

        private FontMappingEntity _fontMappingEntity = new FontMappingEntity(false);

        [JsonProperty("font")]
        [XmlElement("font")]
        public FontMappingEntity FontMappingEntity
        {
            get
            {
                return this._fontMappingEntity;
            }
            set
            {
                this._fontMappingEntity = value;
                this.Notify("FontMappingEntity");
            }
        }

        /// <summary>
        /// This field has no initializer; the constructor creates it. AssignCopyTo writes into the
        /// clone's SwitchDefinitionMapping and depends on it being non-null.
        /// </summary>
        private SwitchDefinitionMapping _switchDefinitionMapping;
        /// <summary>
        /// Property to hold <see cref="SwitchDefinitionMapping"/>
        /// </summary>
        [JsonProperty("SwitchDefinitionMapping")]
        [XmlElement("SwitchDefinitionMapping")]
        public SwitchDefinitionMapping SwitchDefinitionMapping
        {
            get
            {
                return this._switchDefinitionMapping;
            }
            set
            {
                this._switchDefinitionMapping = value;
                this.Notify("SwitchDefinitionMapping");
            }
        }


        private VariableMappingEntity _variableMappingEntity;
        /// <summary>
        /// Property to hold <see cref="VariableMappingEntity"/>
        /// </summary>
        [JsonProperty("VariableMappingEntity")]
        [XmlElement("VariableMappingEntity")]
        public VariableMappingEntity VariableMappingEntity
        {
            get
            {
                return this._variableMappingEntity;
            }
            set
            {
                this._variableMappingEntity = value;
                this.Notify("VariableMappingEntity");
            }
        }


        private AccessMappingEntity _accessMappingEntity;
        /// <summary>
        /// Property to hold <see cref="AccessMappingEntity"/>
        /// </summary>
        [JsonProperty("AccessMappingEntity")]
        [XmlElement("AccessMappingEntity")]
        public AccessMappingEntity AccessMappingEntity
        {
            get
            {
                return this._accessMappingEntity;
            }
            set
            {
                this._accessMappingEntity = value;
                this.Notify("AccessMappingEntity");
            }
        }

        /// <summary>
        /// Written as the enum name, not its number. This value is kept apart from
        /// SwitchDefinitionMapping.SwitchType, and Clone copies that mapping's value into both.
        /// </summary>
        private SwitchType _switchType;
        /// <summary>
        /// Property to hold <see cref="SwitchType"/>
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("SwitchType")]
        [XmlElement("SwitchType")]
        public SwitchType SwitchType
        {
            get
            {
                return this._switchType;
            }
            set
            {
                this._switchType = value;
                this.Notify("SwitchType");
            }
        }


        #endregion
        #region Methods
        /// <summary>
        /// Copies the variable and access mappings as clones. Only the switch type is carried over
        /// from the definition mapping; the clone keeps the definition mapping object it already
        /// has.
        /// </summary>
        private void AssignCopyTo(ref SwitchControlParameter clonedClassInstance)
        {
            clonedClassInstance.VariableMappingEntity = this.VariableMappingEntity.Clone() as VariableMappingEntity;
            clonedClassInstance.AccessMappingEntity = this.AccessMappingEntity.Clone() as AccessMappingEntity;
            clonedClassInstance.SwitchDefinitionMapping.SwitchType = this.SwitchDefinitionMapping.SwitchType;
            // The clone's own SwitchType comes from the source's definition mapping, not from the
            // source's SwitchType property. Where the two differ, the clone takes the definition
            // mapping's value.
            clonedClassInstance.SwitchType = this.SwitchDefinitionMapping.SwitchType;

        }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// clones this object.
        /// </summary>
        public object Clone()
        {
            // Built with the constructor, so the clone starts with its defaults before the base
            // class fills it.
            SwitchControlParameter toReturn = new SwitchControlParameter();
            toReturn = this.Clone(toReturn) as SwitchControlParameter;
            // Runs after the base Clone, so these nested copies replace whatever the base placed
            // in the same properties.
            this.AssignCopyTo(ref toReturn);
            this.AssignBorderMappingEntity(ref toReturn);
            return toReturn;

        }
        #endregion

        /// <summary>
        /// To deserialize the generic parameters
        /// </summary>
        /// <param name="genericParameters"></param>
        /// <returns></returns>
        public override object DeSerialize(string genericParameters)
        {
            // Passing this type makes the base produce a SwitchControlParameter, not the base
            // parameter type.
            return base.DeSerialize(genericParameters, typeof(SwitchControlParameter));
        }

        /// <summary>
        /// To serialize the Icon parameters
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            return base.Serialize((typeof(SwitchControlParameter)));
        }

        /// <summary>
        /// To Subscribe to the property's PropertyChanged event of the property entities.
        /// </summary>
        public override void SubscribeEvents()
        {
            // Only the border, variable and access entities subscribe here; the background, font
            // and definition mappings are not subscribed by this method.
            this.BorderMappingEntity.SubscribeEvents();
            this.VariableMappingEntity.SubscribeEvents();
            this.AccessMappingEntity.SubscribeEvents();
        }

        public override void UpdateDeserializedParameters()
        {
            // The list is reassigned after loading so that the variable mapping again offers only
            // Sio_FLAG.
            this.VariableMappingEntity.VariableClassTypeList = ClassTypeList;
            // The access mapping's own variable mapping can be null after loading, and then its
            // list is left as it is.
            if (this.AccessMappingEntity.VariableMappingEntity != null)
            {
                this.AccessMappingEntity.VariableMappingEntity.VariableClassTypeList = AccessMappingEntity.GalneraVariableAccessClassTypes;
            }
            // To assign localization sensitive strings
            this.VariableMappingEntity.VarMappingHeader = LocalizationManager.GetString("SwitchControlTriStateHeaderVariables");
        }
        /// <summary>
        /// Adds screenId projectiId to IDs to form the unique id. 
        /// Changes the unique ids of those properties which should be unique for each instance, this method is called when pasting the control
        /// </summary>
        protected override void UpdateUniqueIdentifiers(bool shouldCloneResources)
        {
            // Both states are updated with the same project and screen IDs. The flag passed on
            // decides whether their resources are cloned too.
            this.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.UpdateUniqueIdentifiers(this.ProjectID, this.ScreenID, shouldCloneResources);
            this.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.UpdateUniqueIdentifiers(this.ProjectID, this.ScreenID, shouldCloneResources);
        }

        public override List<string> CloneResources()
        {
            // Returns exactly two entries, the off-state result first and the on-state result
            // second.
            return new List<string>() { this.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.CloneResources(), this.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.CloneResources() };
        }
    }
}
