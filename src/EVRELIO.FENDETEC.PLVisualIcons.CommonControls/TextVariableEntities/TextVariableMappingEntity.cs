/*
 * Holds one text-variable mapping setting and serializes it to JSON and to XML attributes. The
 * setting has a start position in a variable class, an optional end position and an optional
 * character count. Every setter stores its value and raises PropertyChanged. A cloned entity also
 * listens to its own events, so changing a class type there resets the input type and index and
 * reloads the user-defined name table from GalneraValidationUtilityEditMode. Validation runs
 * through the IDataErrorInfo indexer and IsValid, which call GetValidationError; each call returns
 * a localized message and also adds or removes that message in a shared per-property error
 * dictionary. The index setters depend on IsGlobalString and IsEndIndex, so those flags must be
 * set before the indices.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TextEntities
{
    /// <summary>
    /// Overrides for Compile, Dispose, SubscribeEvents and UpdateResourcesFolder at the bottom have
    /// constant or empty bodies. The behavior of this entity lives in its setters, its
    /// self-subscribed change handler and its validation methods.
    /// </summary>
    public class TextVariableMappingEntity : GalneraParamterEntityBase, INotifyPropertyChanged, IDataErrorInfo
    {
        #region Members

        private string caption;
        private bool isEntry;
        /// <summary>
        /// Gates StartIndex: while false, the StartIndex setter stores null. GetValidationError
        /// also skips all three of its checks and returns null.
        /// </summary>
        private bool isGlobalString;
        /// <summary>
        /// Gates EndIndex the same way. Together with isGlobalString, it enables validation of the
        /// end position.
        /// </summary>
        private bool isEndIndex;
        /// <summary>
        /// Together with isGlobalString, enables the CharacterCount range check.
        /// </summary>
        private bool isCharCount;
        private int characterCount;
        private bool isValid;

        /// <summary>
        /// Start-position state. The class type picks the user-defined name table, and the input
        /// type chooses whether StartIndex or StartUDNIndex.Key is validated. startUDNIndex caches
        /// the selected key/name pair.
        /// </summary>
        private ClassType startClassType;
        private InputType startInputType;
        private int? startIndex;
        private Dictionary<int, string> startUserDefinedNames;
        private KeyValuePair<int, string> startUDNIndex;

        /// <summary>
        /// Mirror of the start fields for the end position; they are validated only while both
        /// isGlobalString and isEndIndex are true.
        /// </summary>
        private ClassType endClassType;
        private InputType endInputType;
        private int? endIndex;
        private Dictionary<int, string> endUserDefinedNames;
        private KeyValuePair<int, string> endUDNIndex;



        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<InputType> TextGalneraVariableInputTypes;
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> TextGalneraVariableClassTypes;

        static TextVariableMappingEntity()
        {
            // The two input types offered for text variables are the generic name and the
            // user-defined name.
            TextGalneraVariableInputTypes = new List<InputType>();
            TextGalneraVariableInputTypes.Add(InputType.GenericName);
            TextGalneraVariableInputTypes.Add(InputType.UserDefinedName);

            // Left empty here; nothing in this class adds to it.
            TextGalneraVariableClassTypes = new List<ClassType>();
        }

        /// <summary>
        /// Maps a property name to its current validation messages, newest first. Start-side errors
        /// are filed under StartIndex and end-side errors under EndIndex, not under the input-type
        /// names that GetValidationError is asked about. It is not serialized, and Clone does not
        /// copy it.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> textVarMappingErroCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// The names IsValid iterates over. Each matches a case in GetValidationError; a name added
        /// here without a case there would always pass.
        /// </summary>
        private readonly string[] _validatedProperties = { nameof(StartInputType), nameof(EndInputType), nameof(CharacterCount) };
        #endregion Members

        #region Constructor

        /// <summary>
        /// Defaults: the entry flag is on, the character count is enabled and both input types are
        /// GenericName. The indices are written to the fields as 0, bypassing setters that would
        /// store null while isGlobalString and isEndIndex are false. No event has a listener yet at
        /// this point.
        /// </summary>
        public TextVariableMappingEntity():base()
        {
            this.caption = string.Empty;
            this.isEntry = true;
            this.isGlobalString = false;
            this.isEndIndex = false;
            this.isCharCount = true;

            this.startInputType = InputType.GenericName;
            this.startIndex = 0;

            this.endInputType = InputType.GenericName;
            this.endIndex = 0;

            this.characterCount = 0;
        }
        #endregion Constructor

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reacts to this entity's own notifications; Clone subscribes it, so it runs only on
        /// cloned instances. A class-type change invalidates the old position, so the handler
        /// resets the input type to GenericName, sets the index to 0 and reloads the name table.
        /// The input-type assignment raises its own event, which reloads the table once more before
        /// the explicit refresh.
        /// </summary>
        private void TextVariableMappingEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            switch (propertyName)
            {
                case nameof (StartClassType):
                    {
                        this.StartInputType = InputType.GenericName;
                        // Goes through the setter, so the stored value is 0 only while
                        // IsGlobalString is true; otherwise it becomes null.
                        this.StartIndex = 0;
                        this.RefreshStartUserDefinedNames();
                    }
                    break;
                case nameof(EndClassType):
                    {
                        this.EndInputType = InputType.GenericName;
                        this.EndIndex = 0;
                        this.RefreshEndUserDefinedNames();
                    }
                    break;
                case nameof (StartInputType):
                    // A new input type may need the name table again, so it is reloaded for the
                    // current start class type.
                    this.RefreshStartUserDefinedNames();
                    break;
                case nameof(EndInputType):
                    RefreshEndUserDefinedNames();
                    break;
                case nameof(StartUDNIndex):
                    // Writes the field, not StartIndex, so the IsGlobalString gate is skipped and
                    // no StartIndex notification is raised.
                    startIndex = this.startUDNIndex.Key;
                    break;
                case nameof(EndUDNIndex):
                    // Same as the start side: the field is written directly, bypassing the
                    // IsEndIndex gate in the EndIndex setter.
                    endIndex = this.endUDNIndex.Key;
                    break;
            }
        }
        # endregion INotifyPropertyChanged Implementation

        #region Properties

        [JsonProperty("caption")]
        [XmlAttribute("caption")]
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
                OnPropertyChanged("Caption");
            }
        }

        [JsonProperty("IsEntry")]
        [XmlAttribute("IsEntry")]
        public bool IsEntry
        {
            get
            {
                return this.isEntry;
            }
            set
            {
                this.isEntry = value;
                OnPropertyChanged("IsEntry");
            }
        }

        [JsonProperty("IsGlobalString")]
        [XmlAttribute("IsGlobalString")]
        public bool IsGlobalString
        {
            get
            {
                return this.isGlobalString;
            }
            set
            {
                this.isGlobalString = value;
                OnPropertyChanged("IsGlobalString");
            }
        }

        [JsonProperty("IsEndIndex")]
        [XmlAttribute("IsEndIndex")]
        public bool IsEndIndex
        {
            get
            {
                return this.isEndIndex;
            }
            set
            {
                this.isEndIndex = value;
                OnPropertyChanged("IsEndIndex");
            }
        }

        [JsonProperty("IsCharCount")]
        [XmlAttribute("IsCharCount")]
        public bool IsCharCount
        {
            get
            {
                return this.isCharCount;
            }
            set
            {
                this.isCharCount = value;
                OnPropertyChanged("IsCharCount");
            }
        }

        [JsonProperty("CharacterCount")]
        [XmlAttribute("CharacterCount")]
        public int CharacterCount
        {
            get
            {
                return this.characterCount;
            }
            set
            {
                this.characterCount = value;
                OnPropertyChanged(nameof(CharacterCount));
            }
        }


        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("StartClassType")]
        [XmlAttribute("StartClassType")]
        public ClassType StartClassType
        {
            get
            {
                return this.startClassType;
            }
            set
            {
                this.startClassType = value;
                OnPropertyChanged(nameof(StartClassType));
            }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("StartInputType")]
        [XmlAttribute("StartInputType")]
        public InputType StartInputType
        {
            get
            {
                return this.startInputType;
            }
            set
            {
                this.startInputType = value;
                OnPropertyChanged(nameof(StartInputType));
            }
        }

        [JsonProperty("StartIndex")]
        [XmlElement("StartIndex", IsNullable = true)]
        public int? StartIndex
        {
            get
            {
                return this.startIndex;
            }
            set
            {
                // Example: with IsGlobalString false, assigning 5 stores null. Later reads through
                // GetValueOrDefault treat that null as 0.
                if (isGlobalString == false)
                {
                    this.startIndex = null;
                }
                else
                {
                    this.startIndex = value;
                }
                OnPropertyChanged(nameof(StartIndex));
            }
        }

        /// <summary>
        /// Returns the same dictionary that AddErrorCollection and RemoveErrorCollection modify.
        /// Replacing it through the setter raises a notification, but changes to its contents do
        /// not.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> TextVarMappingErroCollection
        {
            get
            {
                return this.textVarMappingErroCollection;
            }
            set
            {
                this.textVarMappingErroCollection = value;
                OnPropertyChanged(nameof(TextVarMappingErroCollection));
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<int, string> StartUserDefinedNames
        {
            get
            {
                // The table is loaded lazily on the first read for the current start class type.
                // After that it changes only when the refresh method or the setter runs.
                if (startUserDefinedNames == null)
                {
                    RefreshStartUserDefinedNames();
                }
                return this.startUserDefinedNames;
            }
            set
            {
                this.startUserDefinedNames = value;
                OnPropertyChanged(nameof(StartUserDefinedNames));
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public KeyValuePair<int, string> StartUDNIndex
        {
            // Derives the selected pair from StartIndex instead of trusting the cache. An index
            // missing from the table yields the pair 0 with an empty string, and a cached key that
            // differs from the index is rebuilt from the table. Example: StartIndex 3, a table
            // holding key 3, and a cached key of 0 return the pair 3 with the table's name.
            get
            {
                // A null index counts as 0 here. The lookup may also trigger the lazy table load.
                bool keyExists = this.StartUserDefinedNames.ContainsKey(this.StartIndex.GetValueOrDefault());

                if (!keyExists)
                {
                    this.startUDNIndex = new KeyValuePair<int, string>(0, string.Empty);
                }
                else if (startUDNIndex.Key != startIndex.GetValueOrDefault())
                {
                    this.startUDNIndex = new KeyValuePair<int, string>(this.StartIndex.GetValueOrDefault(), this.StartUserDefinedNames[this.StartIndex.GetValueOrDefault()]);
                }

                return this.startUDNIndex;
            }
            set
            {
                // Stores only the cache and raises the event. In a clone, the handler then copies
                // Key into startIndex.
                this.startUDNIndex = value;
                OnPropertyChanged(nameof(StartUDNIndex));
            }
        }
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("EndClassType")]
        [XmlAttribute("EndClassType")]
        public ClassType EndClassType
        {
            get
            {
                return this.endClassType;
            }
            set
            {
                this.endClassType = value;
                OnPropertyChanged(nameof(EndClassType));
            }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("EndInputType")]
        [XmlAttribute("EndInputType")]
        public InputType EndInputType
        {
            get
            {
                return this.endInputType;
            }
            set
            {
                this.endInputType = value;
                OnPropertyChanged(nameof(EndInputType));
            }
        }

        [JsonProperty("EndIndex")]
        [XmlElement("EndIndex", IsNullable = true)]
        public int? EndIndex
        {
            get
            {
                return this.endIndex;
            }
            set
            {
                // Example: with IsEndIndex false, any assignment stores null, even when
                // IsGlobalString is true.
                if (isEndIndex == false)
                {
                    this.endIndex = null;
                }
                else
                {
                    this.endIndex = value;
                }
                OnPropertyChanged(nameof(EndIndex));
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<int, string> EndUserDefinedNames
        {
            get
            {
                // The end table is loaded lazily on first read, using the end class type.
                if (endUserDefinedNames == null)
                {
                    RefreshEndUserDefinedNames();
                }
                return this.endUserDefinedNames;
            }
            set
            {
                this.endUserDefinedNames = value;
                OnPropertyChanged(nameof(EndUserDefinedNames));
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public KeyValuePair<int, string> EndUDNIndex
        {
            get
            {
                // Same derivation as StartUDNIndex, done against EndIndex and the end table.
                bool keyExists = this.EndUserDefinedNames.ContainsKey(this.EndIndex.GetValueOrDefault());

                if (!keyExists)
                {
                    this.endUDNIndex = new KeyValuePair<int, string>(0, string.Empty);
                }
                else if (endUDNIndex.Key != endIndex.GetValueOrDefault())
                {
                    this.endUDNIndex = new KeyValuePair<int, string>(this.EndIndex.GetValueOrDefault(), this.EndUserDefinedNames[this.EndIndex.GetValueOrDefault()]);
                }

                return this.endUDNIndex;
            }
            set
            {
                this.endUDNIndex = value;
                OnPropertyChanged(nameof(EndUDNIndex));
            }
        }


        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                // Recomputed on every read from the three validated properties, and every check
                // runs even after the first failure. Each check also updates
                // TextVarMappingErroCollection, so reading IsValid refreshes that dictionary.
                bool isValid = true;

                foreach (var property in _validatedProperties)
                {
                    if (GetValidationError(property) != null)
                    {
                        isValid = false;
                    }
                }
                return isValid;
            }
            set
            {
                this.isValid = value;
                OnPropertyChanged(nameof(this.IsValid));
            }
        }





        private void RefreshEndUserDefinedNames()
        {
            // Replaces the whole table through the setter, which raises EndUserDefinedNames. It
            // reads the endClassType field directly.
            this.EndUserDefinedNames = GalneraValidationUtilityEditMode.Instance.GetUserDefinedNames(this.endClassType);
        }



        private void RefreshStartUserDefinedNames()
        {
            // Start-side counterpart: replaces StartUserDefinedNames for the startClassType field
            // and raises its notification.
            this.StartUserDefinedNames = GalneraValidationUtilityEditMode.Instance.GetUserDefinedNames(this.startClassType);
        }

        [JsonIgnore]
        [XmlIgnore]
        public string Error
        {
            get
            {
                // No object-level error is ever reported; per-property messages come from the
                // indexer.
                return null;
            }
        }

        /// <summary>
        /// IDataErrorInfo indexer used by bindings. Property names without a case in
        /// GetValidationError return null.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }

        /// <summary>
        /// Returns the localized message for the property when its check fails, otherwise null. It
        /// keeps TextVarMappingErroCollection in step by adding or removing that same message. Each
        /// check is skipped, returning null, unless IsGlobalString is true, plus IsEndIndex for the
        /// end side or IsCharCount for the count.
        /// </summary>
        string GetValidationError(string propertyName)
        {
            string error = null;
            switch (propertyName)
            {
                case nameof(this.StartInputType):
                    if (this.isGlobalString)
                    {
                        if (this.StartInputType == InputType.GenericName)
                        {
                            GalneraValidationStatus startGenericIndexStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(StartClassType, this.StartIndex.GetValueOrDefault());
                            // The message is fetched before the check so that the same string can
                            // be added or removed. Removal matches by exact text.
                            error = LocalizationManager.GetString(Constants.TextVariableMapping_GenericCountValidationMessage);

                            if (startGenericIndexStatus.Status == CompilationStatusInfo.Error)
                            {
                                AddErrorCollection(nameof(this.StartIndex), error);
                            }
                            else
                            {
                                RemoveErrorCollection(nameof(this.StartIndex), error);
                                error = null;
                            }
                        }
                        else if (this.StartInputType == InputType.UserDefinedName)
                        {
                            // The user-defined branch sends the key of the selected name pair
                            // through the same generic-input check as the generic branch.
                            GalneraValidationStatus startUDNIndexStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(StartClassType, this.StartUDNIndex.Key);
                            error = LocalizationManager.GetString(Constants.TextVariableMapping_UDNCountValidationMessage);

                            if (startUDNIndexStatus.Status == CompilationStatusInfo.Error)
                            {
                                AddErrorCollection(nameof(this.StartIndex), error);
                            }
                            else
                            {
                                RemoveErrorCollection(nameof(this.StartIndex), error);
                                error = null;
                            }
                        }
                    }
                    break;
                case nameof(this.EndInputType):
                    // The end position is checked only while both the global-string flag and the
                    // end-index flag are set.
                    if (this.isGlobalString && this.isEndIndex)
                    {
                        if (this.EndInputType == InputType.GenericName)
                        {
                            GalneraValidationStatus endGenericIndexStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(this.EndClassType, this.EndIndex.GetValueOrDefault());
                            error = LocalizationManager.GetString(Constants.TextVariableMapping_EndGenericCountValidationMessage);

                            if (endGenericIndexStatus.Status == CompilationStatusInfo.Error)
                            {
                                AddErrorCollection(nameof(this.EndIndex), error);
                            }
                            else
                            {
                                RemoveErrorCollection(nameof(this.EndIndex), error);
                                error = null;
                            }
                        }
                        else if (this.EndInputType == InputType.UserDefinedName)
                        {
                            // Reading EndUDNIndex may realign its cached pair with EndIndex before
                            // the key is validated.
                            GalneraValidationStatus endUDNIndexStatus = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(this.EndClassType, this.EndUDNIndex.Key);
                            error = LocalizationManager.GetString(Constants.TextVariableMapping_EndUDNCountValidationMessage);

                            if (endUDNIndexStatus.Status == CompilationStatusInfo.Error)
                            {
                                AddErrorCollection(nameof(this.EndIndex), error);
                            }
                            else
                            {
                                RemoveErrorCollection(nameof(this.EndIndex), error);
                                error = null;
                            }
                        }
                    }
                    break;
                case nameof(this.CharacterCount):
                    // Fails when the count is 0 or exceeds the global string size. Example: with a
                    // reported size of 80, the values 0 and 81 fail, while 1 and 80 pass.
                    if (this.isGlobalString && this.isCharCount)
                    {
                        error = LocalizationManager.GetString(Constants.TextVariableMapping_CharCountValidationMessage);
                        // The size is fetched on every check, so a change in the reported size
                        // affects the next validation.
                        int globalStringSize = GalneraValidationUtilityEditMode.Instance.GetGlobalStringSize();
                        if (this.CharacterCount > globalStringSize)
                        {
                            AddErrorCollection(nameof(this.CharacterCount), error);
                        }
                        else if (this.CharacterCount == 0)
                        {
                            AddErrorCollection(nameof(this.CharacterCount), error);
                        }
                        else
                        {
                            // Fetches the same message again, so that the removal below matches
                            // the stored text.
                            error = LocalizationManager.GetString(Constants.TextVariableMapping_CharCountValidationMessage);
                            RemoveErrorCollection(nameof(this.CharacterCount), error);
                            error = null;
                        }
                    }
                    break;
            }

            return error;
        }

        /// <summary>
        /// Creates the list on first use and puts the message at the front only if it is absent.
        /// Repeated validation of the same failure therefore leaves a single entry.
        /// </summary>
        private void AddErrorCollection(string propertyName, string error)
        {
            if (!TextVarMappingErroCollection.ContainsKey(propertyName))
            {
                TextVarMappingErroCollection[propertyName] = new List<string>();
            }

            if (!TextVarMappingErroCollection[propertyName].Contains(error))
            {
                TextVarMappingErroCollection[propertyName].Insert(0, error);
            }
        }
        /// <summary>
        /// Drops the message and, once the list is empty, the whole key. A key exists only while it
        /// has at least one message.
        /// </summary>
        private void RemoveErrorCollection(string propertyName, string error)
        {
            if (TextVarMappingErroCollection.ContainsKey(propertyName) && TextVarMappingErroCollection[propertyName].Contains(error))
            {
                TextVarMappingErroCollection[propertyName].Remove(error);
                if (TextVarMappingErroCollection[propertyName].Count == 0)
                {
                    TextVarMappingErroCollection.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// Resets the value tied to a validated property name. The index resets go through the
        /// setters, so they end as 0 only while IsGlobalString or IsEndIndex is set; otherwise they
        /// end as null.
        /// </summary>
        private void ClearData(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(this.StartInputType):
                    if ((this.StartInputType == InputType.GenericName) || (this.StartInputType == InputType.UserDefinedName))
                        this.StartIndex = 0;
                    break;
                case nameof(this.EndInputType):
                    if ((this.EndInputType == InputType.GenericName) || (this.EndInputType == InputType.UserDefinedName))
                        this.EndIndex = 0;
                    break;
                case nameof(this.CharacterCount):
                    this.CharacterCount = 0;
                    break;
            }

        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Copies through the setters of a fresh instance that has no listeners yet, so the
        /// self-handler's resets do not fire while copying. The flags come first in the initializer
        /// so the StartIndex setter keeps the copied value instead of storing null. Reading
        /// this.IsValid runs validation on the source and updates the source's error dictionary;
        /// the clone's own dictionary starts empty.
        /// </summary>
        public override object Clone()
        {
            TextVariableMappingEntity cloneObj = new TextVariableMappingEntity
            {
                Caption = this.Caption,
                IsEntry = this.IsEntry,
                IsGlobalString = this.IsGlobalString,
                IsEndIndex = this.IsEndIndex,
                IsCharCount = this.IsCharCount,
                CharacterCount = this.CharacterCount,
                IsValid = this.IsValid,
                StartClassType = this.startClassType,
                StartInputType = this.startInputType,
                StartIndex = this.startIndex,
                StartUDNIndex = this.startUDNIndex
            };

            // The cached pair is copied as stored. The name table is then loaded for the copied
            // start class type.
            cloneObj.RefreshStartUserDefinedNames();
            // The end values are assigned after the initializer, where IsEndIndex is already set.
            // This still happens before the handler is subscribed, so setting EndClassType does
            // not reset EndInputType or EndIndex.
            cloneObj.EndClassType = this.endClassType;
            cloneObj.EndInputType = this.endInputType;
            cloneObj.EndIndex = this.endIndex;
            cloneObj.EndUDNIndex = this.endUDNIndex;

            cloneObj.RefreshEndUserDefinedNames();
            // Subscribed last. From here on, class-type, input-type and UDN changes on the clone
            // trigger the resets and reloads in the handler.
            cloneObj.PropertyChanged += new PropertyChangedEventHandler(cloneObj.TextVariableMappingEntity_PropertyChanged);
            return cloneObj;
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Raises PropertyChanged only when there is at least one listener. In a clone, that
        /// listener includes the entity's own handler.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override bool Compile()
        {
            // Reports success unconditionally. This entity's checks run through the indexer and
            // IsValid, not here.
            return true;
        }

        public override void SubscribeEvents()
        {
        }

        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {
        }
        #endregion Methods
    }
}
