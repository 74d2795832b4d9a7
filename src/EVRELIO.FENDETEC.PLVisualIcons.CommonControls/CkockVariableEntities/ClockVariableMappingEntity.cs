/*
 * Holds the chosen clock format string for a mapped clock, plus tooltip text and a tooltip flag. A
 * static constructor fills the shared format list once, instances start on the first format, and
 * setters raise PropertyChanged. Validation runs through the IDataErrorInfo indexer and IsValid,
 * and for ClockFormat it empties VarMappingErroCollection and reports no error. Clone copies the
 * chosen format and attaches a handler to the copy's own PropertyChanged.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CkockVariableEntities
{
    public class ClockVariableMappingEntity : INotifyPropertyChanged, ICloneable , IDataErrorInfo
    {
        /// <summary>
        /// Format options shared by every instance and not serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<string> ClockGalneraFormatTypes = new List<string>();
        /// <summary>
        /// Static and not serialized; the static constructor adds nothing to it.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> ClockClassTypes = new List<ClassType>();
                

        /// <summary>
        /// Runs once before first use of the type and adds Clock_FORMAT_1 then Clock_FORMAT_2, so
        /// index 0 holds the default format.
        /// </summary>
        static ClockVariableMappingEntity()
        {
            ClockGalneraFormatTypes.Add(ClockVariableEntities.ClockFormatType.Clock_FORMAT_1);
            ClockGalneraFormatTypes.Add(ClockVariableEntities.ClockFormatType.Clock_FORMAT_2);            
        }
        #region Properties


        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> varMappingErroCollection = new Dictionary<string, List<string>>();
        /// <summary>
        /// Names IsValid walks; ClockFormat is the only one.
        /// </summary>
        readonly string[] ValidatableProperties = { nameof(ClockFormat) };
        /// <summary>
        /// Sets fields directly, so construction raises no PropertyChanged.
        /// </summary>
        public ClockVariableMappingEntity()
        {
            clockFormat = ClockVariableEntities.ClockFormatType.Clock_FORMAT_1;
            index = 0;
        }


        private string clockFormat;
        /// <summary>
        /// Written to XML but skipped by JSON, so a JSON round trip leaves the default
        /// Clock_FORMAT_1.
        /// </summary>
        [JsonIgnore]
        [XmlElement("ClockFormat")]
        public string ClockFormat
        {
            get { return clockFormat; }
            set
            {
                clockFormat = value;
                OnPropertyChanged(nameof(ClockFormat));
            }
        }
        private int? index;
        private bool isValid;
        private KeyValuePair<int, string> selectedClassType;
        [XmlIgnore]
        [JsonIgnore]
        public bool IsValid
        {
            // Re-runs validation on every read, clearing VarMappingErroCollection, and returns
            // false only when a validator returns a non-null message.
            get
            {
                bool foundError = true;
                foreach (var item in ValidatableProperties)
                {
                    var error = ValidateAssignEntityMappingData(item);
                    if (error != null)
                    {
                        RemoveVarMappingErrorItem(item);
                        foundError = false;
                    }
                }

                return foundError;

            }
            // Only stores isValid and notifies; the getter never reads that field.
            set
            {
                isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> VarMappingErroCollection
        {
            get { return varMappingErroCollection; }
            set
            {
                varMappingErroCollection = value;
                OnPropertyChanged(nameof(VarMappingErroCollection));
            }
        }

        #endregion
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Validation

        [JsonIgnore]
        [XmlIgnore]
        public string Error => null;

        public string this[string propertyName] => ValidateAssignEntityMappingData(propertyName);

        private string bitPosition;

        /// <summary>
        /// Tooltip text kept in the bitPosition field; neither it nor IsToolTipEnable is
        /// serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string ToolTipString
        {
            get { return bitPosition; }
            set { bitPosition = value; OnPropertyChanged(nameof(ToolTipString)); }
        }
        private bool isToolTipEnable;

        [JsonIgnore]
        [XmlIgnore]
        public bool IsToolTipEnable
        {
            get { return isToolTipEnable; }
            set { isToolTipEnable = value; OnPropertyChanged(nameof(IsToolTipEnable)); }
        }

        /// <summary>
        /// Clears every key of VarMappingErroCollection, not just ClockFormat's, and returns null
        /// for every name, so the indexer never reports an error.
        /// </summary>
        private string ValidateAssignEntityMappingData(string propertyName)
        {
            if (propertyName == nameof(ClockFormat))
            {
                VarMappingErroCollection.Clear();                
                VarMappingErroCollection.Clear();
            }
            return null;
        }

        /// <summary>
        /// Creates the list on first use, skips duplicates and puts new messages at the front.
        /// </summary>
        private void AddVarMappingErrorItem(string property, string error)
        {

            if (!VarMappingErroCollection.ContainsKey(property))
                varMappingErroCollection[property] = new List<string>();
            if (!varMappingErroCollection[property].Contains(error))
                varMappingErroCollection[property].Insert(0, error);
        }

        /// <summary>
        /// Deletes the key once its last message goes, so a present key always has messages.
        /// </summary>
        private void RemoveVarMappingErrorItem(string property, string error)
        {
            if (VarMappingErroCollection.ContainsKey(property) && varMappingErroCollection[property].Contains(error))
            {
                varMappingErroCollection[property].Remove(error);
                if (varMappingErroCollection[property].Count == 0) varMappingErroCollection.Remove(property);
            }
        }

        private void RemoveVarMappingErrorItem(string propertyName)
        {

        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Index, tooltip state and the error collection start fresh in the copy.
        /// </summary>
        public object Clone()
        {
            var clone = new ClockVariableMappingEntity()
            {
                ClockFormat = ClockFormat,
                IsValid = IsValid
            };
            // The clone listens to its own changes, not to those of the source object.
            clone.PropertyChanged += clone.OnSourcePropertyChanged;
            return clone;
        }

        /// <summary>
        /// Acts only on a change named "UDNIndex", copying the key of selectedClassType into index.
        /// </summary>
        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VariableMappingEntity.UDNIndex))
            {
                index = selectedClassType.Key;
            }
        }
    }
}
