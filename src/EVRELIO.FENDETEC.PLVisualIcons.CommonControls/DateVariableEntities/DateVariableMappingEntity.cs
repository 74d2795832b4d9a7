/*
 * Describes how a date value is mapped: the date class it comes from, the variable class and index
 * that supply it, and which of four formats renders it. The constructor attaches
 * On_PropertyChanged to the entity's own PropertyChanged event. From construction on, changing the
 * variable class resets the index and selection and reloads user-defined names from
 * GalneraValidationUtilityEditMode. IDataErrorInfo is implemented, but GetValidationError only
 * clears the error dictionary and returns null, so no property reports an error and IsValid reads
 * true. Clone rebuilds an equivalent entity through the same setters, and their cascades run
 * during the copy.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities
{
    /// <summary>
    /// These are .NET custom date format strings, all in day-month-year order. MMM gives the
    /// culture's abbreviated month name and yy a two-digit year; otherwise they differ only in
    /// separators.
    /// </summary>
    public class DateFormatType
    {
        public static readonly string DATE_FORMAT_1 = "dd-MMM-yyyy";
        public static readonly string DATE_FORMAT_2 = "dd-MM-yyyy";
        public static readonly string DATE_FORMAT_3 = "dd/MM/yyyy";
        public static readonly string DATE_FORMAT_4 = "dd/MM/yy";
    }
    // stores the data required for mapping date variables 
    public class DateVariableMappingEntity : INotifyPropertyChanged, ICloneable, IDataErrorInfo
    {
        #region "Instance Variables"
        /// <summary>
        /// New entities start as GlobalString with the first format and index 0.
        /// </summary>
        private DateClassType _DateClassType = DateClassType.GlobalString;
        private string _VarDateFormat = DateFormatType.DATE_FORMAT_1;
        private ClassType _ClassType;
        private int? _Index = 0;
        private bool _IsValid = false;
        private Dictionary<int, string> _userDefinedNames;
        /// <summary>
        /// Holds only SystemDate. DateGalneraClassType below points to this same list instance
        /// rather than a copy.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private static readonly List<DateClassType> _DateClassType_ = new List<DateClassType>
        {
            DateClassType.SystemDate
        };
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<DateClassType> DateGalneraClassType = _DateClassType_;

        /// <summary>
        /// The offered formats, in order. The default format is the first entry.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private static readonly List<string> _FormatTypes_ = new List<string>
        {
            DateFormatType.DATE_FORMAT_1,
            DateFormatType.DATE_FORMAT_2,
            DateFormatType.DATE_FORMAT_3,
            DateFormatType.DATE_FORMAT_4,
        };
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<string> DateGalneraFormatTypes = _FormatTypes_;

        /// <summary>
        /// Starts empty, and nothing in this class adds to it.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> DateClassTypes = new List<ClassType>();
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> _varMappingErroCollection = new Dictionary<string, List<string>>();
        /// <summary>
        /// IsValid validates only this one name.
        /// </summary>
        private readonly string[] _validatingPropColl = new string[] { "Index" };
        private KeyValuePair<int, string> _userDefinedNameIndex;
        /// <summary>
        /// The tooltip fields are view state and are never serialized.
        /// </summary>
        private string _toolTipString;
        private bool _isToolTipEnable;
        #endregion

        #region"Constructor"
        /// <summary>
        /// Initalize the argumanet variables.
        /// </summary>
        public DateVariableMappingEntity()
        {
            _DateClassType = DateClassType.GlobalString;
            _VarDateFormat = DateFormatType.DATE_FORMAT_1;
            _Index = 0;
            // Attached here, so property assignments in an object initializer, as in Clone,
            // already trigger the cascades.
            PropertyChanged += new PropertyChangedEventHandler(On_PropertyChanged);
        }
        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A variable class change sets Index to 0, then resets the selection. That raises
        /// UDNIndex, which re-enters this handler and writes 0 to _Index again; the names then
        /// reload for the new class. A DateClassType change reloads names for the unchanged
        /// variable class.
        /// </summary>
        private void On_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string changedProp = e.PropertyName;
            if (changedProp == "VariableClassType")
            {
                Index = 0;
                UDNIndex = new KeyValuePair<int, string>(0, string.Empty);
                UpdateUserDefinedName();
            }
            else if (changedProp == "DateClassType")
            {
                UpdateUserDefinedName();
            }
            else if (changedProp == "UDNIndex")
            {
                // Writes the backing field so picking a name does not raise another Index
                // notification.
                _Index = _userDefinedNameIndex.Key;
            }
        }
        #endregion

        /// <summary>
        /// Gets or Set class type for Date clock, For instance SystemDate.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("ClassType")]
        [XmlAttribute("ClassType")]
        public ClassType VariableClassType
        {
            get
            {
                return _ClassType;
            }
            set
            {
                _ClassType = value;
                OnPropertyChanged("VariableClassType");
            }
        }

        /// <summary>
        /// Gets or Set Class Index Value.
        /// </summary>
        [JsonProperty("Index")]
        [XmlElement("Index", IsNullable = true)]
        public int? Index
        {
            get { return _Index; }
            set
            {
                // Unlike the common-variable mapping, the index is accepted whatever the date
                // class.
                _Index = value;
                OnPropertyChanged("Index");
            }
        }
        /// <summary>
        /// Get or Set Date Class Type, Global or Local.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("DateClassType")]
        [XmlAttribute("DateClassType")]
        public DateClassType DateClassType
        {
            get
            {
                return _DateClassType;
            }
            set
            {
                _DateClassType = value;
                OnPropertyChanged("DateClassType");
            }
        }

        /// <summary>
        /// Gets or Set the Date format type.
        /// </summary>
        [JsonIgnore]
        [XmlElement("DateFormat")]
        public string DateFormat
        {
            get
            {
                return _VarDateFormat;
            }
            set
            {
                _VarDateFormat = value;
                OnPropertyChanged("DateFormat");
            }
        }
        /// <summary>
        /// Gets or Set List of Collection of UserDefined names from VariableDeclaration entity.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<int, string> UserDefinedNames
        {
            get
            {
                // Loads lazily on first read, for the current variable class.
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
        /// Gets or Set Current IndexName that user has selected.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public KeyValuePair<int, string> UDNIndex
        {
            get
            {
                // Example: with Index 3 and names containing key 3, a cached pair keyed 0 becomes
                // (3, names[3]). With no key 3 it becomes (0, empty string). The cache is
                // rewritten without a notification.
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
                // Only stores the pair. The handler then copies its key into _Index.
                _userDefinedNameIndex = value;
                OnPropertyChanged("UDNIndex");
            }
        }
        /// <summary>
        /// Gets list of User defined names
        /// </summary>
        private void UpdateUserDefinedName()
        {
            // Replaces the dictionary through its setter, which raises UserDefinedNames.
            UserDefinedNames = GalneraValidationUtilityEditMode.Instance.GetUserDefinedNames(_ClassType);
        }

        #region "Error Properties"
        /// <summary>
        /// Gets or Sets the bool value for entity configuration validated.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public bool IsValid
        {
            get
            {
                // Recomputed on each read. Because GetValidationError returns null, this is true
                // every time, and each read also clears the error dictionary.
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
                // The stored field is not consulted by the getter.
                _IsValid = value;
                OnPropertyChanged("IsValid");
            }
        }
        /// <summary>
        /// Gets or Sets the Error collection.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public Dictionary<string, List<string>> VarMappingErroCollection
        {
            get
            {
                return _varMappingErroCollection;
            }
            set
            {
                _varMappingErroCollection = value;
                OnPropertyChanged("VarMappingErroCollection");
            }
        }
        /// <summary>
        /// Gets or Sets the Tooltip string
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public string ToolTipString
        {
            // These are for binding only. No code here sets them from validation.
            get { return _toolTipString; }
            set { _toolTipString = value; OnPropertyChanged("ToolTipString"); }
        }
        /// <summary>
        /// Gets or Sets the true if Tooltip is Enabled.
        /// </summary>
        [JsonIgnore()]
        [XmlIgnore()]
        public bool IsToolTipEnable
        {
            get { return _isToolTipEnable; }
            set { _isToolTipEnable = value; OnPropertyChanged("IsToolTipEnable"); }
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
                // No entity-wide message; the indexer handles per-property queries.
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Validation for date mapping entity.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string this[string propertyName]
        {
            get
            {
                // Each binding query for "Index" clears the error dictionary. Every other name
                // returns null without side effects.
                return GetValidationError(propertyName);
            }
        }
        /// <summary>
        /// Validation works by getvalidationerror.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private string GetValidationError(string propertyName)
        {
            string _errorCode = null;
            // The error code is never assigned in this method, so the result is null for every
            // property.
            if (propertyName == "Index")
            {
                _varMappingErroCollection.Clear();
                if (DateClassType == DateClassType.GlobalString)
                {
                    _varMappingErroCollection.Clear();
                }
            }
            return _errorCode;
        }
        /// <summary>
        /// Same bookkeeping as the common-variable mapping: create on first message, skip
        /// duplicates, newest first.
        /// </summary>
        private void AddDataOnErrorCollection(string fieldName, string commonErrorCode)
        {
            if (!_varMappingErroCollection.ContainsKey(fieldName))
                _varMappingErroCollection[fieldName] = new List<string>();

            if (!_varMappingErroCollection[fieldName].Contains(commonErrorCode))
                _varMappingErroCollection[fieldName].Insert(0, commonErrorCode);
        }

        /// <summary>
        /// Drops the field's key once its last message is removed.
        /// </summary>
        private void ClearDataOnErrorCollection(string fieldName, string commonErrorCode)
        {
            if (_varMappingErroCollection.ContainsKey(fieldName) && _varMappingErroCollection[fieldName].Contains(commonErrorCode))
            {
                _varMappingErroCollection[fieldName].Remove(commonErrorCode);
                if (_varMappingErroCollection[fieldName].Count == 0)
                    _varMappingErroCollection.Remove(fieldName);
            }
        }

        /// <summary>
        /// There are no cases, so IsValid never resets a property here.
        /// </summary>
        private void UpdateErrorChanges(string propertyName)
        {
            switch (propertyName)
            {
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The initializer's setters cascade through the handler. Trace with a source pair keyed 3
        /// and source index 3: setting VariableClassType resets the index to 0, assigning the pair
        /// sets _Index to 3, and the final Index assignment leaves 3. The last word therefore comes
        /// from the source's stored index.
        /// </summary>
        public object Clone()
        {
            DateVariableMappingEntity _cloneEntity = new DateVariableMappingEntity
            {
                DateClassType = this.DateClassType,
                DateFormat = this.DateFormat,
                VariableClassType = this._ClassType,
                UDNIndex = this._userDefinedNameIndex,
                Index = this._Index,
            };
            // Reloads the copy's names for its class, independent of the source's dictionary.
            _cloneEntity.UpdateUserDefinedName();
            // Reads the source's IsValid getter, which clears the source's error dictionary and
            // yields true. The clone's setter then stores that value.
            _cloneEntity.IsValid = this.IsValid;
            return _cloneEntity;
        }
    }
}
