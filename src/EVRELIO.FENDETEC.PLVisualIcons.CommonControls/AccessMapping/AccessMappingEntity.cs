/*
 * Holds the access-mapping settings of one item: whether access is applied, the flag type, and a
 * VariableMappingEntity that names a variable class, index and UDN index. Every property setter
 * raises PropertyChanged. Once SubscribeEvents has run, or on a copy made by Clone, the entity
 * listens to its own events and reacts only to IsAccessApplied. Clearing it saves the current
 * mapping into a backup entity and writes the disabled values. Setting it copies the saved mapping
 * back. Static default and disabled entities, built once, supply the values both paths write. The
 * validation members report no errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Newtonsoft.Json;

using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping
{
    /// <summary>
    /// Setters raise change events with the property name. The private handler turns an
    /// IsAccessApplied change into a save-and-disable or a restore of the mapping values.
    /// </summary>
    public class AccessMappingEntity: INotifyPropertyChanged, ICloneable, IDisposable, IDataErrorInfo
    {

    #region Access Mapping common attributes

        /// <summary>
        /// Each entity built with the parameterless constructor gets this same list object as its
        /// VariableClassTypeList, so changing the list changes the choices for every entity.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> GalneraVariableAccessClassTypes;

        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<AccessOnFlagType> AllowAccessFlagTypes;


    #endregion

    #region Private member Variables

        private bool isValid = false;

        private bool bIsAccessApplied;

        /// <summary>
        /// Starts as AccessOnFlagType.True in the parameterless constructor. It is stored and
        /// serialized only; it plays no part in the disable and restore logic.
        /// </summary>
        private AccessOnFlagType enAccessOnFlagType;

        /// <summary>
        /// Holds the user's mapping while access is not applied. It is null on entities built with
        /// the bool constructor, so those cannot restore values.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public AccessMappingEntity _AccessMappingValueBackup;

        /// <summary>
        /// Supplies the class type and index for SetDefaultValues. It is readonly only as a
        /// reference; its mapping object can still be changed, and that would shift the defaults
        /// for all entities.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public static readonly AccessMappingEntity _DefaultAccessMappingValue;

        [XmlIgnore]
        [JsonIgnore]
        public static readonly AccessMappingEntity _DisabledAccessMappingValue;

        private bool canUserProvideInputToGalnera;

        /// <summary>
        /// The field initializer also runs for the bool constructor. This gives backup entities a
        /// mapping object to copy into, even though that constructor sets nothing.
        /// </summary>
        private VariableMappingEntity _VariableMappingEntity = new VariableMappingEntity();

        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> errorDictionary = new Dictionary<string, List<string>>();

        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> warningDictionary = new Dictionary<string, List<string>>();

    #endregion

        /// <summary>
        /// Both shared entities use the bool constructor, so they get no backup and no class type
        /// list. They differ only in UDNIndex: only the disabled one sets it to (0, empty string).
        /// </summary>
        static AccessMappingEntity()
        {
            GalneraVariableAccessClassTypes = new List<ClassType>();
            GalneraVariableAccessClassTypes.Add(ClassType.TP_IN);
            GalneraVariableAccessClassTypes.Add(ClassType.Sio_INPUT);
            GalneraVariableAccessClassTypes.Add(ClassType.Sio_OUTPUT);
            GalneraVariableAccessClassTypes.Add(ClassType.Sio_ETHER);
            GalneraVariableAccessClassTypes.Add(ClassType.Sio_FLAG);

            AllowAccessFlagTypes = new List<AccessOnFlagType>();
            AllowAccessFlagTypes.Add(AccessOnFlagType.True);
            AllowAccessFlagTypes.Add(AccessOnFlagType.False);

            _DefaultAccessMappingValue = new AccessMappingEntity(true);
            _DisabledAccessMappingValue = new AccessMappingEntity(true);
            _DefaultAccessMappingValue.VariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
            _DefaultAccessMappingValue.VariableMappingEntity.Index = 0;

            _DisabledAccessMappingValue.VariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
            _DisabledAccessMappingValue.VariableMappingEntity.Index = 0;
            _DisabledAccessMappingValue.VariableMappingEntity.UDNIndex = new KeyValuePair<int, string>(0, string.Empty);
        }

        /// <summary>
        /// Lightweight form used for backups and the shared default and disabled entities. It
        /// leaves the flags at false and the default enum value, and leaves the backup reference
        /// null.
        /// </summary>
        public AccessMappingEntity(bool isBackupEntity)
        {

        }
        public AccessMappingEntity()
        {
            // The setter raises PropertyChanged, but nothing is subscribed yet, so no reset or
            // disable logic runs during construction.
            VariableMappingEntity = new VariableMappingEntity();
            VariableMappingEntity.VariableClassTypeList = GalneraVariableAccessClassTypes;
            VariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
            VariableMappingEntity.Index = 0;

            //Access Mapping Member variables initialization
            bIsAccessApplied = false;
            enAccessOnFlagType = AccessOnFlagType.True;

            //Back up values
            this._AccessMappingValueBackup = new AccessMappingEntity(true);
            
            //Set all Access Mapping Entity members to their default values
            SetDefaultValues();            

            //Set back up entity members to their default values
            this._AccessMappingValueBackup.SetDefaultValues();
                       
            // bIsAccessApplied was set to false above, so this branch runs on every construction.
            if (!bIsAccessApplied)
            {
                CanUserProvideInputToGalnera = true;
            }
        }

        /// <summary>
        /// Must be called before toggling IsAccessApplied has any effect on the mapping. Clone
        /// subscribes its copy directly instead of calling this method.
        /// </summary>
        public void SubscribeEvents()
        {
            this.PropertyChanged += new PropertyChangedEventHandler(OnAccessMappingValueChanged);
            this.VariableMappingEntity.SubscribeEvents();
        }

        /// <summary>
        /// Saves the current class type, index and UDN index into the backup's mapping. The backup
        /// keeps its own mapping object, so the values are copied across rather than the object
        /// being shared.
        /// </summary>
        private void OnAccessMappingValueChanged()
        {
            if (this._AccessMappingValueBackup != null)
            {
                this._AccessMappingValueBackup.VariableMappingEntity.VariableClassType = this.VariableMappingEntity.VariableClassType;
                this._AccessMappingValueBackup.VariableMappingEntity.Index = this.VariableMappingEntity.Index;
                this._AccessMappingValueBackup.VariableMappingEntity.UDNIndex = this.VariableMappingEntity.UDNIndex;
            }
        }

        /// <summary>
        /// Restores the values saved by the no-argument overload. It assumes a backup exists, which
        /// holds only for entities built with the parameterless constructor.
        /// </summary>
        private void ResetUserMappingValues()
        {
            this.VariableMappingEntity.VariableClassType = this._AccessMappingValueBackup.VariableMappingEntity.VariableClassType;
            this.VariableMappingEntity.Index = this._AccessMappingValueBackup.VariableMappingEntity.Index;
            this.VariableMappingEntity.UDNIndex = this._AccessMappingValueBackup.VariableMappingEntity.UDNIndex;
        }

        /// <summary>
        /// Unlike SetDisabledValues, this does not touch UDNIndex, so the current UDN index is left
        /// as it was.
        /// </summary>
        public void SetDefaultValues()
        {
            this.VariableMappingEntity.VariableClassType = _DefaultAccessMappingValue.VariableMappingEntity.VariableClassType;
            this.VariableMappingEntity.Index = _DefaultAccessMappingValue.VariableMappingEntity.Index;
        }
        public void SetDisabledValues()
        {
            this.VariableMappingEntity.VariableClassType = _DisabledAccessMappingValue.VariableMappingEntity.VariableClassType;
            this.VariableMappingEntity.Index = _DisabledAccessMappingValue.VariableMappingEntity.Index;
            this.VariableMappingEntity.UDNIndex = _DisabledAccessMappingValue.VariableMappingEntity.UDNIndex;
        }

        /// <summary>
        /// Example: the user has Sio_INPUT with index 5, and IsAccessApplied is set to false. The
        /// backup saves Sio_INPUT and 5, and the entity becomes Sio_FLAG, 0 and (0, empty string).
        /// Setting it to true then brings back Sio_INPUT and 5.
        /// </summary>
        private void OnAccessMappingValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ("IsAccessApplied"))
            {
                // The setter raises the event even when the value does not change. Setting true
                // again therefore restores the backup again.
                if (bIsAccessApplied)
                {
                    ResetUserMappingValues();
                }
                else
                {
                    // The save must come before the disable. In the other order, the disabled
                    // values would overwrite the user's choice in the backup.
                    OnAccessMappingValueChanged();
                    SetDisabledValues();
                }
            }
        }

        #region Public Properties
        
        [JsonIgnore]
        [XmlIgnore]
        public bool CanUserProvideInputToGalnera
        {
            get
            {
                return canUserProvideInputToGalnera;
            }
            set
            {
                canUserProvideInputToGalnera = value;
                this.OnAccessMappingValueChanged("CanUserProvideInputToGalnera");
            }
        }

        [JsonProperty("IsAccessApplied")]
        [XmlAttribute("IsAccessApplied")]
        public bool IsAccessApplied
        {
            get
            {
                return bIsAccessApplied;
            }
            set
            {
                bIsAccessApplied = value;
                this.OnAccessMappingValueChanged("IsAccessApplied");
            }
        }
        
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("AllowAccessFlagType")]
        [XmlAttribute("AllowAccessFlagType")]
        public AccessOnFlagType AllowAccessFlagType
        {
            get
            {
                return enAccessOnFlagType;
            }
            set
            {
                enAccessOnFlagType = value;
                this.OnAccessMappingValueChanged("AllowAccessFlagType");
            }
        }
        
        [JsonProperty("VariableMappingEntity")]
        [XmlElement("VariableMappingEntity")]
        public VariableMappingEntity VariableMappingEntity
        {
            get
            {
                return _VariableMappingEntity;
            }
            set
            {
                _VariableMappingEntity = value;
                this.OnAccessMappingValueChanged("VariableMappingEntity");
            }
        }
        /// <summary>
        /// The getter checks only the "Error" key through GetValidationError, which returns null,
        /// so the getter yields true. The setter stores into isValid, which Clone copies but the
        /// getter does not read.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                bool isEntityValid = true;
                
                string[] errorProperties = new[] {"Error"};

                foreach (var errorProperty in errorProperties)
                {
                    if (GetValidationError(errorProperty) != null)
                    {
                        isEntityValid = false;
                    }
                }
                return isEntityValid;
            }
            set
            {
                isValid = value;
                this.OnAccessMappingValueChanged("IsValid");
            }
        }


    #endregion

    #region Defintion Validation attributes

        //***Specific for case where we required a Dictionary definition***

        /// <summary>
        /// Specific only for those error which require some Dictionary collection of with respondent errors
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> DefinitionErroCollection
        {
            get
            {
                return errorDictionary;
            }
            set
            {
                errorDictionary = value;
                this.OnAccessMappingValueChanged("DefinitionErroCollection");
            }
        }

        /// <summary>
        /// Specific only for those Warnings which require some Dictionary collection of with respondent warnings
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> DefinitionWarningCollection
        {
            get
            {
                return warningDictionary;
            }
            set
            {
                warningDictionary = value;
                this.OnAccessMappingValueChanged("DefinitionWarningCollection");
            }
        }

    #endregion

    #region ICloneable implementation

        public object Clone()
        {
            // The new entity builds its own defaults and backup first. No handler is attached yet,
            // so the assignments below do not trigger save, restore or disable.
            AccessMappingEntity copy = new AccessMappingEntity();

            copy.IsAccessApplied = this.IsAccessApplied;
            copy.VariableMappingEntity = this.VariableMappingEntity;
            copy.AllowAccessFlagType = this.AllowAccessFlagType;
            copy.IsValid = this.isValid;
            // Replaces the shared reference from the earlier assignment with a separate clone, so
            // edits to the copy's mapping do not reach this entity.
            copy.VariableMappingEntity = this.VariableMappingEntity.Clone() as VariableMappingEntity;
            // A backup has a null backup of its own, so this recursion stops after one level.
            if (this._AccessMappingValueBackup != null)
            {
                copy._AccessMappingValueBackup = this._AccessMappingValueBackup.Clone() as AccessMappingEntity;
            }
            // Attached last so the copy reacts to later IsAccessApplied changes. The copy's
            // mapping entity does not get SubscribeEvents here.
            copy.PropertyChanged += new PropertyChangedEventHandler(copy.OnAccessMappingValueChanged);

            return copy;
        }

    #endregion

    #region IDisposable implementation

        public void Dispose()
        {

        }

    #endregion

    #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event 
        private void OnAccessMappingValueChanged(string name)
        {
            // Raises the event only when there are handlers. Before SubscribeEvents or Clone,
            // setter calls go unheard.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

    #endregion

    #region IDataErrorInfo implementation
        
        #region IDataErrorInfo interface members implementation

        [JsonIgnore]
        [XmlIgnore]
        public string Error
        {
            // Returning null means no error is reported for the object as a whole.
            get { return null; }
        }

        public string this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }
        #endregion

        /// <summary>
        /// Returns null for every property name, so binding sees no property errors.
        /// </summary>
        public string GetValidationError(string propertyName)
        {
            string error = null;

            return error;
        }

        //***Specific for case where we required a Dictionary definition***

        private void AddErrorToDefinition(string errorKey, string errorMessage)
        {
            // Creates the list the first time a key is used. The check below keeps a message from
            // being added twice; new messages go to the front, so the newest appears first.
            if (!this.DefinitionErroCollection.ContainsKey(errorKey))
            {
                this.DefinitionErroCollection[errorKey] = new List<string>();
            }
            if (!this.DefinitionErroCollection[errorKey].Contains(errorMessage))
            {
                this.DefinitionErroCollection[errorKey].Insert(0, errorMessage);
            }
        }

        private void RemoveErrorFromDefinition(string errorKey, string errorMessage)
        {
            if (this.DefinitionErroCollection.ContainsKey(errorKey) && this.DefinitionErroCollection[errorKey].Contains(errorMessage))
            {
                this.DefinitionErroCollection[errorKey].Remove(errorMessage);
                // Drops the key once its last message is removed, so a key is present only while
                // it has at least one message.
                if (this.DefinitionErroCollection[errorKey].Count == 0) this.DefinitionErroCollection.Remove(errorKey);
            }
        }

        private void AddWarningToDefinition(string warningKey, string warningMessage)
        {
            if (!this.DefinitionWarningCollection.ContainsKey(warningKey))
            {
                this.DefinitionWarningCollection[warningKey] = new List<string>();
            }
            // Same as the error case: duplicates are skipped and the newest warning is placed
            // first.
            if (!this.DefinitionWarningCollection[warningKey].Contains(warningMessage))
            {
                this.DefinitionWarningCollection[warningKey].Insert(0, warningMessage);
            }
        }

        private void RemoveWarningFromDefinition(string warningKey, string warningMessage)
        {
            if (this.DefinitionWarningCollection.ContainsKey(warningKey) && this.DefinitionWarningCollection[warningKey].Contains(warningMessage))
            {
                this.DefinitionWarningCollection[warningKey].Remove(warningMessage);
                // An empty warning list is removed together with its key, like the error
                // dictionary.
                if (this.DefinitionWarningCollection[warningKey].Count == 0) this.DefinitionWarningCollection.Remove(warningKey);
            }
        }

        #endregion
    }
}
