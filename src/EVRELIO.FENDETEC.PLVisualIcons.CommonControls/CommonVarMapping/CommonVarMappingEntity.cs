/*
 * Holds one common-variable mapping for an icon parameter. The value is either a typed-in number
 * or a reference to a variable chosen by class, input type, index or user-defined name, plus a
 * position. Setters raise PropertyChanged. Once SubscribeEvents (or Clone) attaches
 * On_PropertyChanged, changing the class or input type resets the index and reloads user-defined
 * names from GalneraValidationUtilityEditMode. GetValidationError is reached from the
 * IDataErrorInfo indexer and from IsValid, and records messages per field in the error dictionary.
 * The Index and DirectValue setters only accept values in the matching ValuesType mode, so
 * ValuesType must be set before them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping
{
    /// <summary>
    /// The class is serialized to JSON and XML under the same root name. Members marked JsonIgnore
    /// and XmlIgnore are runtime view state and are rebuilt after loading, not persisted.
    /// </summary>
    [JsonObject("CommonVarMappingEntity")]
    [XmlRoot("CommonVarMappingEntity")]
    public class CommonVarMappingEntity : GalneraParamterEntityBase, INotifyPropertyChanged, IDataErrorInfo
    {
        #region "Instance Variables"
        private ValuesType _ValuesType;
        private ClassType _ClassType;
        private InputType _InputType = InputType.GenericName;
        /// <summary>
        /// This is nullable. Wherever the index is used as a dictionary key or validated, null is
        /// read as 0.
        /// </summary>
        private int? _Index = 0;
        /// <summary>
        /// The IsValid setter stores this field, and the VarPosition check reads it as a status
        /// marker. The IsValid getter does not return it.
        /// </summary>
        private bool _IsValid = false;
        private Dictionary<int, string> _userDefinedNames;
        /// <summary>
        /// These are the two input types under which the VarPosition check runs. The list is shared
        /// by every instance and is not serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<InputType> GalneraVariableInputTypes = new List<InputType>
        {
            InputType.GenericName,
            InputType.UserDefinedName
        };
        /// <summary>
        /// Maps a field name to its messages, newest first. Keys are "DirectValue", "Index",
        /// "UDNIndex" or "VarPosition".
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> _commonVarMappingErroCollection = new Dictionary<string, List<string>>();
        /// <summary>
        /// The order in which IsValid validates. The DirectValue and Index passes each clear the
        /// whole dictionary, so after IsValid it mostly reflects the later checks.
        /// </summary>
        private readonly string[] _validatingPropColl = new string[] { "DirectValue", "Index", "VarPosition" };
        /// <summary>
        /// Caches the selected user-defined name. The UDNIndex getter rebuilds it lazily from
        /// Index.
        /// </summary>
        private KeyValuePair<int, string> _userDefinedNameIndex;
        private double? _DirectValue = 0;
        private List<ClassType> _ClassTypeList;
        double _Value;
        int? _VarPosition = 0;
        #endregion
        #region Constructor
        /// <summary>
        /// Initialize the argument variables
        /// </summary>
        public CommonVarMappingEntity()
        {
            // Fields are assigned directly, so the mode-guarded Index and DirectValue setters
            // cannot drop the defaults, and no events fire. No handler is attached here, so
            // cascades start only after SubscribeEvents.
            _ValuesType = ValuesType.DirectValue;
            _InputType = InputType.GenericName;
            _Index = 0;
            _DirectValue = 0;
            _VarPosition = 0;
        }
        #endregion

        #region "Instance Properties"
        /// <summary>
        /// Gets or Set current Common Variable value Initialize default or last update values.
        /// </summary>
        public double Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
        #endregion
        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Reacts to this entity's own notifications. A class change first sets VarInputType to
        /// GenericName, which re-enters this handler and reloads the names. It then sets Index to
        /// 0, which only takes effect in VariableValue mode, and reloads the names again for the
        /// new class.
        /// </summary>
        private void On_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string changedProp = e.PropertyName;
            if (changedProp == "VarClassType")
            {
                VarInputType = InputType.GenericName;
                Index = 0;
                UpdateUserDefinedName();
            }
            else if (changedProp == "VarInputType")
            {
                UpdateUserDefinedName();
            }
            else if (changedProp == "UDNIndex")
            {
                // Writes the backing field rather than Index. Picking a name therefore updates the
                // index in either mode and does not raise a further Index notification.
                _Index = _userDefinedNameIndex.Key;
            }
        }
        #endregion
        /// <summary>
        /// Gets or Set ValuesType. Used to determine User has selected value from Variable.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("ValuesType")]
        [XmlAttribute("ValuesType")]
        public ValuesType ValuesType
        {
            get
            {
                return _ValuesType;
            }
            set
            {
                // Switching mode leaves the other mode's stored value untouched. Only the guards
                // on Index and DirectValue change.
                _ValuesType = value;
                OnPropertyChanged("ValuesType");
            }
        }
        /// <summary>
        /// Gets or Set Current Common Variable class.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("ClassType")]
        [XmlAttribute("ClassType")]
        public ClassType VarClassType
        {
            get
            {
                return _ClassType;
            }
            set
            {
                _ClassType = value;
                OnPropertyChanged("VarClassType");
            }
        }
        /// <summary>
        /// Gets or Sets list of ClassTypes to be binded.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<ClassType> VarClassTypeList
        {
            // Not serialized. Clone hands the same list instance to the copy.
            get { return _ClassTypeList; }
            set { _ClassTypeList = value; OnPropertyChanged("VarClassTypeList"); }
        }
        /// <summary>
        /// Gets or Set Current Common Variable Input Type value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("InputType")]
        [XmlAttribute("InputType")]
        public InputType VarInputType
        {
            get
            {
                return _InputType;
            }
            set
            {
                _InputType = value;
                OnPropertyChanged("VarInputType");
            }
        }
        /// <summary>
        /// Gets or Set Index of UserDefined name.
        /// </summary>
        [JsonProperty("Index")]
        [XmlElement("Index", IsNullable = true)]
        public int? Index
        {
            get { return _Index; }
            set
            {
                // Writes outside VariableValue mode are dropped silently. For example, in
                // DirectValue mode, Index = 5 leaves the old index and raises no event.
                if (ValuesType == ValuesType.VariableValue)
                {
                    _Index = value;
                    OnPropertyChanged("Index");
                }
            }
        }

        /// <summary>
        /// Gets or Set VariablePosition value in CommonVariable.
        /// </summary>
        [JsonProperty("VarPosition")]
        [XmlElement("VarPosition", IsNullable = true)]
        public int? VarPosition
        {
            get
            {
                return _VarPosition;
            }
            set
            {
                // Unlike Index and DirectValue, this setter accepts values in either mode.
                _VarPosition = value;
                OnPropertyChanged("VarPosition");
            }
        }
        /// <summary>
        /// Gets or Set Direct value from user if User selects DirectValue.
        /// </summary>
        [JsonProperty("DirectValue")]
        [XmlElement("DirectValue", IsNullable = true)]
        public double? DirectValue
        {
            get { return _DirectValue; }
            set
            {
                // In VariableValue mode, assignments here are ignored without notice, including
                // the null reset from UpdateErrorChanges.
                if (ValuesType == ValuesType.DirectValue)
                {
                    _DirectValue = value;
                    OnPropertyChanged("DirectValue");
                }
            }
        }
        /// <summary>
        /// Gets or Set list of Collection of UserDefined names from VariabaleDeclaration entity.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<int, string> UserDefinedNames
        {
            get
            {
                // Loads lazily on first read, using the current class. The assignment goes through
                // the setter and raises UserDefinedNames.
                if (_userDefinedNames == null)
                    UpdateUserDefinedName();
                return _userDefinedNames;
            }
            set
            {
                _userDefinedNames = value;
                OnPropertyChanged("UserDefinedNames");
            }
        }
        /// <summary>
        /// Gets or Set Current index of UserDefinedname
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public KeyValuePair<int, string> UDNIndex
        {
            get
            {
                // Example: with Index 2 and names containing key 2, a cached pair keyed 0 is
                // replaced by (2, names[2]). With Index 5 and no key 5, the pair becomes (0, empty
                // string). The getter rewrites the cache without raising PropertyChanged.
                if (!UserDefinedNames.ContainsKey(Index ?? default(int)))
                {
                    _userDefinedNameIndex = new KeyValuePair<int, string>(0, string.Empty);
                }
                else
                {
                    if (_userDefinedNameIndex.Key != (_Index ?? default(int)))
                    {
                        _userDefinedNameIndex = new KeyValuePair<int, string>(Index ?? default(int), UserDefinedNames[Index ?? default(int)]);
                    }
                }
                return _userDefinedNameIndex;
            }
            set
            {
                // Only stores the pair. Copying its key into the index happens in
                // On_PropertyChanged, so without a subscribed handler the index stays as it was.
                _userDefinedNameIndex = value;
                OnPropertyChanged("UDNIndex");
            }
        }
        /// <summary>
        /// Gets list of User defined names
        /// </summary>
        private void UpdateUserDefinedName()
        {
            // Replaces the whole dictionary for _ClassType, so the class must already be set when
            // this runs.
            UserDefinedNames = GalneraValidationUtilityEditMode.Instance.GetUserDefinedNames(_ClassType);
        }

        #region "Error Properties"

        /// <summary>
        /// Gets or Set bool value for Validation of configuration.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public bool IsValid
        {
            get
            {
                // Recomputed on every read using a local variable. Reading has side effects: it
                // rewrites the error dictionary, and a failing DirectValue is set to null by
                // UpdateErrorChanges.
                bool _IsValid = true;
                foreach (string property in _validatingPropColl)
                {
                    if (GetValidationError(property) != null)
                    {
                        UpdateErrorChanges(property);
                        _IsValid = false;
                    }
                }

                return _IsValid;
            }
            set
            {
                _IsValid = value;
                OnPropertyChanged("IsValid");
            }
        }
        /// <summary>
        /// Gets or sets the common variable mapping's Error collections.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public Dictionary<string, List<string>> CommonVarMappingErroCollection
        {
            get
            {
                return _commonVarMappingErroCollection;
            }
            set
            {
                _commonVarMappingErroCollection = value;
                OnPropertyChanged("CommonVarMappingErroCollection");
            }
        }
        /// <summary>
        /// Gets the entity level error message.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public string Error
        {
            get
            {
                // No entity-wide message exists. Errors are reported per property through the
                // indexer.
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Common VarMapping entity fields data validation.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string this[string propertyName]
        {
            get
            {
                // Bindings call this for each bound property name. Every call revalidates and can
                // rewrite the error dictionary. Names not handled in the switch return null.
                return GetValidationError(propertyName);
            }
        }
        /// <summary>
        /// Validation work for entity.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string GetValidationError(string propertyName)
        {
            string _errorCode = null;

            switch (propertyName)
            {
                case "DirectValue":
                    if (ValuesType == ValuesType.DirectValue)
                    {
                        // Clears every field's messages, not only DirectValue's, before
                        // revalidating.
                        _commonVarMappingErroCollection.Clear();
                        // A null DirectValue renders as an empty string here.
                        GalneraValidationStatus _validationStatus = GalneraValidationUtilityEditMode.Instance.ValidateRegex(DirectValue.ToString(), GalneraConstants.REGEX_DIRECTVALUE_INPUT_DECIMAL);
                        // The message is preset so the EXCEPTION branch records and returns it.
                        _errorCode = LocalizationManager.GetString("GalneRa_Error_Common_InvalidDirectValue");
                        if (_validationStatus.Status == CompilationStatusInfo.EXCEPTION)
                        {
                            AddDataOnErrorCollection("DirectValue", _errorCode);
                        }
                        else if (_validationStatus.Status == CompilationStatusInfo.SUCCESS)
                        {
                            _errorCode = LocalizationManager.GetString("GalneRa_Error_Common_DirectValueEmpty");
                            // If the rendered value contains DOT_STRING it is parsed as float,
                            // otherwise as int. A failed parse records the empty-value message and
                            // returns it.
                            if (!(DirectValue.ToString().Contains(GalneraConstants.DOT_STRING) ? float.TryParse(DirectValue.ToString(), out float result) : int.TryParse(DirectValue.ToString(), out int result1)))
                            {
                                AddDataOnErrorCollection("DirectValue", _errorCode);
                            }
                            else
                            {
                                // On success only the empty-value message is removed, and null is
                                // returned.
                                ClearDataOnErrorCollection("DirectValue", _errorCode);
                                _errorCode = null;
                            }
                        }
                    }
                    break;
                case "Index":
                    // Both input-type branches ask the utility to check the class and index pair.
                    // The generic branch uses Index (null as 0). The user-defined branch uses the
                    // selected pair's key and files its message under "UDNIndex".
                    if (ValuesType == ValuesType.VariableValue)
                    {
                        if (VarInputType == InputType.GenericName)
                        {
                            _commonVarMappingErroCollection.Clear();
                            GalneraValidationStatus _validationStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(VarClassType, Index ?? default(int));
                            _errorCode = LocalizationManager.GetString("GalneRa_Error_Common_InvalidGlobalVariable");
                            if (_validationStatus.Status == CompilationStatusInfo.EXCEPTION)
                            {
                                AddDataOnErrorCollection("Index", _errorCode);
                            }
                            else
                            {
                                ClearDataOnErrorCollection("Index", _errorCode);
                                _errorCode = null;
                            }
                        }
                        else if (VarInputType == InputType.UserDefinedName)
                        {
                            _commonVarMappingErroCollection.Clear();
                            GalneraValidationStatus _validationStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(VarClassType, UDNIndex.Key);
                            _errorCode = LocalizationManager.GetString("GalneRa_Error_Common_UserDefinedNameEmpty");
                            if (_validationStatus.Status == CompilationStatusInfo.EXCEPTION)
                            {
                                AddDataOnErrorCollection("UDNIndex", _errorCode);
                            }
                            else
                            {
                                ClearDataOnErrorCollection("UDNIndex", _errorCode);
                                _errorCode = null;
                            }
                        }
                    }
                    break;
                case "VarPosition":
                    if (ValuesType == ValuesType.VariableValue)
                    {
                        if (VarInputType == InputType.GenericName || VarInputType == InputType.UserDefinedName)
                        {
                            // Removes only its own key, so messages left by the earlier Index
                            // check survive.
                            _commonVarMappingErroCollection.Remove("VarPosition");
                            string _posStr = VarPosition.ToString();
                            CommonGalneraValidationStatus _validationStatus = new CommonGalneraValidationStatus();
                            // The status starts as the text of _IsValid, "True" or "False". Later
                            // steps compare against it to tell that no check has failed yet.
                            _validationStatus.Status = _IsValid.ToString();
                            // A null position (empty text), a zero position, or a zero Index all
                            // count as empty. Example: VarPosition 4 with Index 0 still records
                            // the empty-position message.
                            if (string.IsNullOrEmpty(_posStr)
                                || VarPosition == 0
                                || Index == 0)
                            {
                                _errorCode = LocalizationManager.GetString("GalneRa_Error_Common_EmptyVariabesPosition");
                                _validationStatus.Status = "EMPTY";
                                _validationStatus.Message = LocalizationManager.GetString("GalneRa_Error_Common_EmptyVariabesPosition");
                            }
                            else
                            {
                                List<int> _variabesCountList = null;
                                if (!int.TryParse(_posStr, out int pos))
                                {
                                    _errorCode = "EMPTY";
                                    _validationStatus.Status = CompilationStatusInfo.FAILURE.ToString();
                                    _validationStatus.Message = "GalneRa_Error_Common_EmptyVariabesPosition";
                                }
                                // Example: VarPosition 4 and Index 2. "4" parses, the status still
                                // equals the marker, the message is cleared and null is returned.
                                if (_validationStatus.Status == _IsValid.ToString())
                                {
                                    if (_variabesCountList == null || _variabesCountList.Contains(pos))
                                    {
                                        ClearDataOnErrorCollection("VarPosition", _errorCode);
                                        _errorCode = null;
                                    }
                                    else
                                    {
                                        _validationStatus.Status = "EMPTY";
                                        _validationStatus.Message = LocalizationManager.GetString("GalneRa_Error_Common_EmptyVariabesPosition");
                                        _errorCode = LocalizationManager.GetString("GalneRa_Info_Common_NotfoundValuesType");
                                        AddDataOnErrorCollection("VarPosition", _errorCode);
                                        _VarPosition = 0;
                                        break;
                                    }
                                }
                            }
                            // Final sync of the dictionary. An EMPTY status adds the message under
                            // VarPosition; any other status removes it.
                            if (_validationStatus.Status == "EMPTY")
                                AddDataOnErrorCollection("VarPosition", _validationStatus.Message);
                            else
                                ClearDataOnErrorCollection("VarPosition", _validationStatus.Message);
                        }
                    }
                    break;
            }
            // Null also results when the property name is unknown or the current mode skips its
            // check.
            return _errorCode;
        }
        /// <summary>
        /// Creates the list on a field's first message and skips duplicates. It inserts at the
        /// front, so the newest message comes first.
        /// </summary>
        private void AddDataOnErrorCollection(string fieldName, string commonErrorCode)
        {
            if (!_commonVarMappingErroCollection.ContainsKey(fieldName))
                _commonVarMappingErroCollection[fieldName] = new List<string>();

            if (!_commonVarMappingErroCollection[fieldName].Contains(commonErrorCode))
                _commonVarMappingErroCollection[fieldName].Insert(0, commonErrorCode);
        }

        /// <summary>
        /// Removes one message, and drops the key once its list is empty. A present key therefore
        /// always means at least one message.
        /// </summary>
        private void ClearDataOnErrorCollection(string fieldName, string commonErrorCode)
        {
            if (_commonVarMappingErroCollection.ContainsKey(fieldName) && _commonVarMappingErroCollection[fieldName].Contains(commonErrorCode))
            {
                _commonVarMappingErroCollection[fieldName].Remove(commonErrorCode);
                if (_commonVarMappingErroCollection[fieldName].Count == 0)
                    _commonVarMappingErroCollection.Remove(fieldName);
            }
        }

        /// <summary>
        /// Resets the values related to the given property.
        /// </summary>
        /// <param name="propertyName"></param>
        private void UpdateErrorChanges(string propertyName)
        {
            // When called from IsValid, names come from _validatingPropColl, so only the
            // DirectValue case can match. Setting it to null passes the DirectValue guard, because
            // that error only arises in DirectValue mode.
            switch (propertyName)
            {
                case "VarInputType":
                    // Index = 0 only takes effect in VariableValue mode, because of the setter
                    // guard.
                    if (VarInputType == InputType.GenericName || VarInputType == InputType.UserDefinedName)
                        Index = 0;
                    break;
                case "DirectValue":
                    DirectValue = null;
                    break;
            }
        }

        /// <summary>
        /// Raise the valuechanged event handler
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #region "parameters supported interface"
        /// <summary>
        /// The entity holds nothing that needs releasing.
        /// </summary>
        public override void Dispose()
        {
        }

        public override object Clone()
        {
            // Order matters. ValuesType comes first so the copy's guarded setters accept the value
            // for its mode; the other mode's value stays at the constructor default of 0. UDNIndex
            // is assigned before any handler exists, so it does not overwrite Index.
            CommonVarMappingEntity _CloneEntity = new CommonVarMappingEntity
            {
                ValuesType = ValuesType,
                Index = _Index,
                DirectValue = DirectValue,
                VarClassType = _ClassType,
                VarInputType = _InputType,
                VarClassTypeList = VarClassTypeList,
                UDNIndex = _userDefinedNameIndex,
            };
            // Loads the copy's own name dictionary for its class instead of sharing the source's.
            _CloneEntity.UpdateUserDefinedName();
            // Copies the stored field, not a freshly computed validation result.
            _CloneEntity.IsValid = _IsValid;
            _CloneEntity.VarPosition = _VarPosition;
            // Unlike a newly constructed entity, the copy has its cascade handler attached and
            // reacts to changes without SubscribeEvents.
            _CloneEntity.PropertyChanged += new PropertyChangedEventHandler(_CloneEntity.On_PropertyChanged);
            return _CloneEntity;
        }

        public override bool Compile()
        {
            // Reports success without any checks; validation happens through IsValid and the
            // indexer.
            return true;
        }

        public override void SubscribeEvents()
        {
            // Each call attaches another handler, so calling it twice runs every cascade twice per
            // change.
            this.PropertyChanged += new PropertyChangedEventHandler(On_PropertyChanged);
        }
        /// <summary>
        /// This entity has no resource folder to update.
        /// </summary>
        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {

        }
        #endregion
    }
}
