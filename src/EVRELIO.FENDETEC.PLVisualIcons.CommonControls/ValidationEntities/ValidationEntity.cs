using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities
{
    public class ValidationEntity : INotifyPropertyChanged, ICloneable, IDisposable
    {
        #region Static
        /// <summary>
        /// Contains list of supported validation type for visicon variable
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<ValidationType> GalneraVariableValidationTypes;

        static ValidationEntity()
        {
            GalneraVariableValidationTypes = new List<ValidationType>();
            GalneraVariableValidationTypes.Add(ValidationType.NA);
            GalneraVariableValidationTypes.Add(ValidationType.Range);
            GalneraVariableValidationTypes.Add(ValidationType.InputList);
        }
        #endregion

        #region Private Variables
        private string m_ListOfInput;

        private List<double> m_ArrayOfListOfInput;

        private ValidationType m_ValidationType;

        private bool m_IsValid;

        private CommonVarMappingEntity m_MaxRangeCommonVarMappingEntity;

        private CommonVarMappingEntity m_MinRangeCommonVarMappingEntity;

        /// <summary>
        /// holds validation error List
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> m_ValidationErroCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// holds validation warning List
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> m_ValidationWarningCollection = new Dictionary<string, List<string>>();
        #endregion

        #region Constructors

        public ValidationEntity()
        {
            m_ValidationType = ValidationType.NA;
            m_ListOfInput = string.Empty;
            m_MaxRangeCommonVarMappingEntity = new CommonVarMappingEntity();
            m_MinRangeCommonVarMappingEntity = new CommonVarMappingEntity();
            m_ArrayOfListOfInput = new List<double>();
        }

        #endregion

        /// <summary>
        /// Handler used to request information while validating the ListOfInput.
        /// </summary>
        public delegate object InfoRequestedEventHandler(string propertName, object sender);

        /// <summary>
        /// This event will be triggered when the ListOfInput is validated.
        /// </summary>
        public event InfoRequestedEventHandler InfoRequested;

        #region Public Properties

        /// <summary>
        /// Gets or sets the validity of the validation entity.
        /// </summary>       
        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                bool isValid = true;
                return isValid;
            }
            set
            {
                m_IsValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Gets or sets the ListOfInput.
        /// </summary>
        [JsonProperty(propertyName: "ListOfInput", NullValueHandling = NullValueHandling.Ignore)]
        [XmlAttribute("ListOfInput")]
        public string ListOfInput
        {
            get { return m_ListOfInput; }
            set
            {
                m_ListOfInput = value;
                OnPropertyChanged("ListOfInput");
            }
        }

        /// <summary>
        /// Gets or sets the ValidationType.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("ValidationType")]
        [XmlAttribute("ValidationType")]
        public ValidationType ValidationType
        {
            get { return m_ValidationType; }
            set
            {
                m_ValidationType = value;
                OnPropertyChanged("ValidationType");
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public List<double> ArrayOfListOfInput
        {
            get { return m_ArrayOfListOfInput; }
            set
            {
                m_ArrayOfListOfInput = value;
                OnPropertyChanged("ArrayOfListOfInput");
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> ValidationErroCollection
        {
            get { return m_ValidationErroCollection; }
            set
            {
                m_ValidationErroCollection = value;
                OnPropertyChanged("ValidationErroCollection");
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> ValidationWarningCollection
        {
            get { return m_ValidationWarningCollection; }
            set
            {
                m_ValidationWarningCollection = value;
                OnPropertyChanged("ValidationWarningCollection");
            }
        }

        [JsonProperty(propertyName: "MaxRangeCommonVarMappingEntity")]
        [XmlElement(elementName: "MaxRangeCommonVarMappingEntity")]
        public CommonVarMappingEntity MaxRangeCommonVarMappingEntity
        {
            get { return m_MaxRangeCommonVarMappingEntity; }
            set
            {
                m_MaxRangeCommonVarMappingEntity = value;
                OnPropertyChanged("MaxRangeCommonVarMappingEntity");
            }
        }

        [JsonProperty(propertyName: "MinRangeCommonVarMappingEntity")]
        [XmlElement(elementName: "MinRangeCommonVarMappingEntity")]
        public CommonVarMappingEntity MinRangeCommonVarMappingEntity
        {
            get { return m_MinRangeCommonVarMappingEntity; }
            set
            {
                m_MinRangeCommonVarMappingEntity = value;
                OnPropertyChanged("MinRangeCommonVarMappingEntity");
            }
        }
        #endregion

        #region Public Methods


        public object Clone()
        {
            ValidationEntity cloneValidationEntity = new ValidationEntity();
            cloneValidationEntity.ValidationType = this.ValidationType;
            cloneValidationEntity.ListOfInput = this.ListOfInput;
            cloneValidationEntity.IsValid = this.m_IsValid;
            cloneValidationEntity.MaxRangeCommonVarMappingEntity = this.MaxRangeCommonVarMappingEntity.Clone() as CommonVarMappingEntity;
            cloneValidationEntity.MinRangeCommonVarMappingEntity = this.MinRangeCommonVarMappingEntity.Clone() as CommonVarMappingEntity;
            return cloneValidationEntity;
        }

        public void Dispose()
        {

        }
        #endregion

        #region Private Members

        [JsonIgnore]
        [XmlIgnore]
        public string Error
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Gets the individual validation error for a property in a parameter.
        /// </summary>
        /// <param name="propertyName">name of the property whose error is to be calculated.</param>
        /// <returns>Validation status for the specified property</returns>
        public string GetValidationError(string propertyName)
        {
            string error = null;

            if (propertyName == "ListOfInput" && this.ValidationType == ValidationType.InputList && InfoRequested != null)
            {
                #region Validation

                error = LocalizationManager.GetString("MSG_EMPTY_LIST_OF_INPUT");

                InfoRequested("VariableClassType", this);

                var varEditMode = GalneraValidationUtilityEditMode.Instance;

                //Check Input String Value
                string inputToValidate = string.Join(",", Array.ConvertAll(ListOfInput.Split(','), item => item.Trim(' ')));

                /*
                 * When configured with values
                 * validate data to be a format of Number,Number,Number
                 */
                GalneraValidationStatus status = varEditMode.ValidateRegex(inputToValidate, GalneraConstants.REGEX_COMMA_SEPARATED_REALS);
                if (status.Status == CompilationStatusInfo.Compiled ||
                    status.Status == CompilationStatusInfo.Warning)
                {
                    status = varEditMode.ValidateRegex(inputToValidate, GalneraConstants.REGEX_GENERIC_INPUT_NOT_COMMA_WITH_ZERO);
                }
                if (status.Status == CompilationStatusInfo.Compiled ||
                    status.Status == CompilationStatusInfo.Warning)
                {
                    error = null;
                }
                #endregion
            }

            return error;
        }

        /// <summary>
        /// Provides a method through which we can add the Validation Error information.
        /// Will be used when TextBox is validation false.
        /// </summary>
        /// <param name="propertyName"> Name of the control attched with the dictionary</param>
        /// <param name="error">Error Message </param>
        private void HandleValidationError(string propertyName, string error)
        {
            if (!ValidationErroCollection.ContainsKey(propertyName))
            {
                ValidationErroCollection[propertyName] = new List<string>();
            }

            if (!ValidationErroCollection[propertyName].Contains(error))
            {
                ValidationErroCollection[propertyName].Insert(0, error);
            }
        }

        /// <summary>
        /// Provides a method through which we can clear the Validation Error information.
        /// Will be used when TextBox is validation success.
        /// </summary>
        /// <param name="propertyName"> Name of the control attched with the dictionary</param>
        /// <param name="error">Error Message </param>
        private void RemoveValidationError(string propertyName, string error)
        {
            if (ValidationErroCollection.ContainsKey(propertyName) && ValidationErroCollection[propertyName].Contains(error))
            {
                ValidationErroCollection[propertyName].Remove(error);

                if (ValidationErroCollection[propertyName].Count == 0)
                {
                    ValidationErroCollection.Remove(propertyName);
                }
            }
        }

        private void HandleValidationWarning(string propertyName, string warning)
        {
            if (!ValidationWarningCollection.ContainsKey(propertyName))
            {
                ValidationWarningCollection[propertyName] = new List<string>();
            }

            if (!ValidationWarningCollection[propertyName].Contains(warning))
            {
                ValidationWarningCollection[propertyName].Insert(0, warning);
            }
        }

        private void RemoveValidationWarning(string propertyName, string warning)
        {
            if (ValidationWarningCollection.ContainsKey(propertyName) && ValidationWarningCollection[propertyName].Contains(warning))
            {
                ValidationWarningCollection[propertyName].Remove(warning);

                if (ValidationWarningCollection[propertyName].Count == 0)
                {
                    ValidationWarningCollection.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// Perform any relavent action on the validation error.
        /// when the list of input is invalid it is cleared
        /// </summary>
        /// <param name="propertyName">name of the property which has a validation error</param>
        private void HandleValidationError(string propertyName)
        {
            if (propertyName == "ListOfInput")
            {
                ListOfInput = string.Empty;
            }

        }

        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises a property changed event.
        /// </summary>
        /// <param name="property">name of the property to be set as property changed event args.</param>
        void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
