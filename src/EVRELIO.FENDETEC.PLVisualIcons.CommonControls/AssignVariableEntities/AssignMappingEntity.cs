/*
 * Models one assignment: a left, writable VariableMappingEntity receives a value from a right,
 * readable one or from the literal DirectValue, depending on VarTypes. The constructor picks
 * default class types and index 0 for each side, taking the allowed types from the shared static
 * lists. Setters raise PropertyChanged, and SubscribeEvents wires this object and both sides once
 * they exist. Validation through the IDataErrorInfo indexer compares the two sides' class types
 * and keeps any finding as a message in VarMappingWarningCollection, not as a returned error.
 */
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities
{
    public class AssignMappingEntity : INotifyPropertyChanged, ICloneable, IDisposable, IDataErrorInfo
    {
        private VariableTypes varTypes;
        private VariableMappingEntity leftVariableMappingEntity;
        private VariableMappingEntity rightVariableMappingEntity;
        /// <summary>
        /// Literal source used when VarTypes is DirectValue; it is null unless set, since the
        /// constructor empties it only in the DirectValue branch.
        /// </summary>
        private string directValue;
        private bool isValide;

        /// <summary>
        /// Source kinds offered for an assignment; static, so every instance shares it, and kept
        /// out of JSON and XML output.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<VariableTypes> VariableTypeOption = new List<VariableTypes>() { VariableTypes.Variable, VariableTypes.Boolean, VariableTypes.DirectValue };
        /// <summary>
        /// Class types allowed for the written, left side of a numeric assignment.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> VariableClassTypesWriteForNumber = new List<ClassType>() { ClassType.Sio_COUNTER, ClassType.TP_INT, ClassType.TP_DECIMAL };
        /// <summary>
        /// Class types allowed for the read, right side of a numeric assignment.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> VariableClassTypesReadForNumber = new List<ClassType> { ClassType.TP_DECIMAL, ClassType.Sio_TIMER };
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> VariableClassTypesForWriteFlags = new List<ClassType> { ClassType.Sio_FLAG };
        /// <summary>
        /// Flag-like types the read side of a Boolean assignment may use, wider than the
        /// Sio_FLAG-only list for the written side.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ClassType> VariableClassTypesForReadAndWriteFlags = new List<ClassType> { ClassType.Sio_FLAG, ClassType.TP_IN, ClassType.Sio_INPUT,ClassType.Sio_OUTPUT,ClassType.Sio_ETHER };

        /// <summary>
        /// Writes varTypes through the field, so no PropertyChanged is raised, then builds the side
        /// entities for that kind; with Variable both sides start as TP_DECIMAL at index 0, a pair
        /// IsCheckSmall does not flag.
        /// </summary>
        public AssignMappingEntity()
        {
            varTypes = VariableTypes.Variable;
            if (VarTypes == VariableTypes.Variable)
            {
                LeftVariableMappingEntity = new VariableMappingEntity(variableMessages.Modify);
                LeftVariableMappingEntity.VariableClassTypeList = VariableClassTypesWriteForNumber;
                LeftVariableMappingEntity.VariableClassType = ClassType.TP_DECIMAL;
                LeftVariableMappingEntity.Index = 0;
                RightVariableMappingEntity = new VariableMappingEntity(variableMessages.Read);
                RightVariableMappingEntity.VariableClassTypeList = VariableClassTypesReadForNumber;
                RightVariableMappingEntity.VariableClassType = ClassType.TP_DECIMAL;
                RightVariableMappingEntity.Index = 0;
            }
            // Boolean layout: the left side is limited to Sio_FLAG, the right may read any type in
            // VariableClassTypesForReadAndWriteFlags, and both start at Sio_FLAG.
            if (VarTypes == VariableTypes.Boolean)
            {
                LeftVariableMappingEntity = new VariableMappingEntity(variableMessages.Modify);
                LeftVariableMappingEntity.VariableClassTypeList = VariableClassTypesForWriteFlags;
                LeftVariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
                LeftVariableMappingEntity.Index = 0;
                RightVariableMappingEntity = new VariableMappingEntity(variableMessages.Read);
                RightVariableMappingEntity.VariableClassTypeList = VariableClassTypesForReadAndWriteFlags;
                RightVariableMappingEntity.VariableClassType = ClassType.Sio_FLAG;
                RightVariableMappingEntity.Index = 0;
            }
            // DirectValue layout creates only the left side and sets RightVariableMappingEntity
            // nowhere, while SubscribeEvents and Clone dereference it.
            if (VarTypes == VariableTypes.DirectValue)
            {
                LeftVariableMappingEntity = new VariableMappingEntity(variableMessages.Modify);
                LeftVariableMappingEntity.VariableClassTypeList = VariableClassTypesWriteForNumber;
                LeftVariableMappingEntity.VariableClassType = ClassType.TP_DECIMAL;
                LeftVariableMappingEntity.Index = 0;
                DirectValue = string.Empty;
            }
        }

        /// <summary>
        /// Both side entities must be non-null; each call adds another handler, so call it once per
        /// instance, including once on a clone, which gets no handlers copied.
        /// </summary>
        public void SubscribeEvents()
        {
            PropertyChanged += PropertyChangedHandler;
            LeftVariableMappingEntity.SubscribeEvents();
            RightVariableMappingEntity.SubscribeEvents();
        }
        public void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
        }
        #region Properties


        /// <summary>
        /// Saved as the enum name in JSON and as an XML attribute; changing it does not rebuild the
        /// side entities, which only the constructor sets up.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("VarTypes")]
        [XmlAttribute("VarTypes")]
        public VariableTypes VarTypes
        {
            get { return varTypes; }
            set
            {
                varTypes = value;
                OnPropertyChanged(nameof(VarTypes));
            }
        }
        /// <summary>
        /// Replacing a side does not call SubscribeEvents on the new entity.
        /// </summary>
        [JsonProperty("LeftVariableMappingEntity")]
        [XmlElement("LeftVariableMappingEntity")]
        public VariableMappingEntity LeftVariableMappingEntity
        {
            get { return leftVariableMappingEntity; }
            set
            {
                leftVariableMappingEntity = value;
                OnPropertyChanged(nameof(LeftVariableMappingEntity));
            }
        }

        [JsonProperty("RightVariableMappingEntity")]
        [XmlElement("RightVariableMappingEntity")]
        public VariableMappingEntity RightVariableMappingEntity
        {
            get { return rightVariableMappingEntity; }
            set
            {
                rightVariableMappingEntity = value;
                OnPropertyChanged(nameof(RightVariableMappingEntity));
            }
        }
        [JsonProperty("DirectValue")]
        [XmlElement("DirectValue")]
        public string DirectValue
        {
            get { return directValue; }
            set
            {
                directValue = value;
                OnPropertyChanged(nameof(DirectValue));
            }
        }

        /// <summary>
        /// Property names IsValid checks; VarTypes is the only one.
        /// </summary>
        readonly string[] ValidatableAssignEntityProperties = { "VarTypes" };
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> assignEntityErrorCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// Same shape as VarMappingWarningCollection and likewise not serialized.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> AssignEntityErrorCollection
        {
            get { return assignEntityErrorCollection; }
            set
            {
                assignEntityErrorCollection = value;
                OnPropertyChanged(nameof(AssignEntityErrorCollection));
            }
        }
        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            // Runs validation for each listed name on every read, which can add or remove warnings
            // as a side effect; it returns false only when a validator returns a non-null message.
            get
            {
                bool foundError = true;
                foreach (var item in ValidatableAssignEntityProperties)
                {
                    var error = ValidateAssignEntityMappingData(item);
                    if (error != null)
                    {
                        RmeoveAssignEntityErroItem(item);
                        foundError = false;
                    }
                }

                return foundError;
            }
            // Only stores isValide and notifies; the getter never reads that field.
            set
            {
                isValide = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        /// <summary>
        /// No whole-object message; reporting is per property through the indexer.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string Error => null;

        /// <summary>
        /// IDataErrorInfo entry point used by binding validation; passes any property name to
        /// ValidateAssignEntityMappingData.
        /// </summary>
        public string this[string propertyName] => ValidateAssignEntityMappingData(propertyName);

        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> varMappingWarningCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// Keyed by property name, messages newest first; a key exists only while its list holds at
        /// least one message.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> VarMappingWarningCollection
        {
            get { return varMappingWarningCollection; }
            set
            {
                varMappingWarningCollection = value;
                OnPropertyChanged(nameof(VarMappingWarningCollection));
            }
        }
        #endregion
        /// <summary>
        /// Builds a new instance, whose constructor makes its own sides, then overwrites them with
        /// clones of this object's sides; warning and error collections start empty, and reading
        /// IsValid here re-runs validation on this object.
        /// </summary>
        public object Clone()
        {
            AssignMappingEntity clone = new AssignMappingEntity()
            {
                VarTypes = VarTypes,
                LeftVariableMappingEntity = LeftVariableMappingEntity.Clone() as VariableMappingEntity,
                RightVariableMappingEntity = RightVariableMappingEntity.Clone() as VariableMappingEntity,
                DirectValue = DirectValue,
                IsValid = IsValid,
            };
            return clone;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// For VarTypes, calls IsCheckSmall with the right side as source and the left as target,
        /// adding the localized message as a warning on true and removing it otherwise; the return
        /// value is null for every name.
        /// </summary>
        private string ValidateAssignEntityMappingData(String propertyName)
        {
            string error = null;

            if (propertyName == nameof(VarTypes))
            {
                if (IsCheckSmall(RightVariableMappingEntity, LeftVariableMappingEntity))
                {
                    error = LocalizationManager.GetString("ReadVariableTypeMSV_MustBeLargerAssignVariableTypeSMSV");
                    AddAssignEntityWarningItem(nameof(VarTypes), error);
                }
                else
                {
                    // Removal matches the message text just fetched, so it only clears a warning
                    // added under the same localization.
                    RemoveAssignEntityWarningItem(nameof(VarTypes), LocalizationManager.GetString("ReadVariableTypeMSV_MustBeLargerAssignVariableTypeSMSV"));
                    error = null;
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the list on first use, skips duplicates and puts new messages at the front.
        /// </summary>
        private void AddAssignEntityWarningItem(string property, string error)
        {
            if (!VarMappingWarningCollection.ContainsKey(property))
                varMappingWarningCollection[property] = new List<string>();
            if (!varMappingWarningCollection[property].Contains(error))
                varMappingWarningCollection[property].Insert(0, error);
        }

        /// <summary>
        /// Deletes the key once its last message goes, keeping the non-empty-list rule.
        /// </summary>
        private void RemoveAssignEntityWarningItem(string property, string error)
        {
            if (VarMappingWarningCollection.ContainsKey(property) && varMappingWarningCollection[property].Contains(error))
            {
                varMappingWarningCollection[property].Remove(error);
                if (varMappingWarningCollection[property].Count == 0) varMappingWarningCollection.Remove(property);
            }
        }

        /// <summary>
        /// Same add and remove rules as the warning pair, applied to AssignEntityErrorCollection.
        /// </summary>
        private void AddAssignEntityErrorItem(string property, string error)
        {
            if (!AssignEntityErrorCollection.ContainsKey(property))
                assignEntityErrorCollection[property] = new List<string>();
            if (!assignEntityErrorCollection[property].Contains(error))
                assignEntityErrorCollection[property].Insert(0, error);
        }

        private void RemoveAssignEntityErrorItem(string property, string error)
        {
            if (AssignEntityErrorCollection.ContainsKey(property) && assignEntityErrorCollection[property].Contains(error))
            {
                assignEntityErrorCollection[property].Remove(error);
                if (assignEntityErrorCollection[property].Count == 0) assignEntityErrorCollection.Remove(property);
            }
        }

        private void RmeoveAssignEntityErroItem(string propertyName)
        {

        }

        #endregion

        /// <summary>
        /// Holds nothing to release; sides and subscriptions stay as they are.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// True only when target b is TP_DECIMAL and source a is TP_INT or Sio_TIMER; for example
        /// left TP_DECIMAL with right Sio_TIMER gives true, while right TP_DECIMAL, or a TP_INT
        /// left, gives false. b must be non-null, and a too when b is TP_DECIMAL.
        /// </summary>
        private bool IsCheckSmall(VariableMappingEntity a, VariableMappingEntity b)
        {
            if (b.VariableClassType == ClassType.TP_DECIMAL)
            {
                if (a.VariableClassType == ClassType.TP_INT || a.VariableClassType == ClassType.Sio_TIMER)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
