using Newtonsoft.Json;

using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;

using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping
{
    /// <summary>
    /// entity class for to hold variable mapping values.
    /// valdiations are also handled within this class
    /// </summary>
    [JsonObject("VariableMappingEntity")]
    [XmlRoot("VariableMappingEntity")]
    public class VariableMappingEntity : GalneraParamterEntityBase, INotifyPropertyChanged, IDataErrorInfo
    {

        #region Static

        /// <summary>
        /// Contains list of supported input type for visicon variable
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public static readonly List<InputType> GalneraVariableInputTypes;

        static VariableMappingEntity()
        {
            GalneraVariableInputTypes = new List<InputType>();
            GalneraVariableInputTypes.Add(InputType.GenericName);
            GalneraVariableInputTypes.Add(InputType.UserDefinedName);
        }
        #endregion

        #region Private Variables

        private ClassType m_varClassType;

        private int? m_index;

        private bool m_IsValid;

        private Dictionary<int, string> m_userDefinedNames;

        private KeyValuePair<int, string> m_udnIndex;

        private List<ClassType> m_varClassTypeList;

        private string m_varMappingHeader;

        private double m_value;

        private string m_ToolTipString;

        private bool m_IsToolTipEnable;

        /// <summary>
        /// holds validation error List
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> m_VarMappingErroCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// holds validation warning List
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        private Dictionary<string, List<string>> m_VarMappingWarningCollection = new Dictionary<string, List<string>>();

        /// <summary>
        /// this prpoerties are needed to validate before saving visicon
        /// </summary>
        private readonly string[] validatedProperties = new[] { "UDNIndex" };
        #endregion

        #region Constructors

        /// <summary>
        /// blank constructor
        /// </summary>
        public VariableMappingEntity()
        { }

        /// <summary>
        /// Overheaded constructor
        /// - used to set header for variable mapping
        /// </summary>
        /// <param name="varMappingHeader">the variable mapping header to be set for the class</param>
        public VariableMappingEntity(string varMappingHeader)
        {
            this.m_varMappingHeader = varMappingHeader;
            this.m_IsToolTipEnable = false;
        }
        #endregion

        /// <summary>
        /// Handler used to inform change in variable index
        /// </summary>
        public delegate void SetGalneraConfigStatusOnUpdatingUDNIndex();

        /// <summary>
        /// PropertyChanged Event Hanlder, Implemented for OnPropertyChanged Interface
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// fires evets to inform change in variable index
        /// </summary>
        public event SetGalneraConfigStatusOnUpdatingUDNIndex SetGalneraConfigStatusOnUpdatingUDNIndexEvent;


        #region public Properties

        /// <summary>
        /// Gets or sets the class type of the VarMapping.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [JsonProperty("ClassType")]
        [XmlAttribute("ClassType")]
        public ClassType VariableClassType
        {
            get { return m_varClassType; }
            set
            {
                m_varClassType = value;
                OnPropertyChanged("VariableClassType");
            }
        }

        /// <summary>
        /// Gets or sets the list of class types of the VarMapping.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<ClassType> VariableClassTypeList
        {
            get { return m_varClassTypeList; }
            set
            {
                m_varClassTypeList = value;
                OnPropertyChanged("VariableClassTypeList");
            }
        }

        /// <summary>
        /// Gets or sets the Index of the VarMapping.
        /// </summary>
        [JsonProperty("Index")]
        [XmlElement(elementName: "Index", IsNullable = true)]
        public int? Index
        {
            get { return m_index; }
            set
            {
                m_index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Gets or sets the UserDefinedNames of the VarMapping.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<int, string> UserDefinedNames
        {
            get
            {
                if (m_userDefinedNames == null)
                {
                    UpdateVariableUserDefinedNames();
                }

                return m_userDefinedNames;
            }
            set
            {
                m_userDefinedNames = value;
                OnPropertyChanged("UserDefinedNames");
            }
        }

        /// <summary>
        /// Gets or sets the UDNIndex of the VarMapping.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public KeyValuePair<int, string> UDNIndex
        {
            get
            {
                UpdateUDNIndex();
                return m_udnIndex;
            }
            set
            {
                m_udnIndex = value;
                m_index = value.Key;
                OnPropertyChanged("UDNIndex");
            }
        }

        /// <summary>
        /// Gets or sets the VarMappingHeader of the VarMapping.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("varMappingHeader")]
        public string VarMappingHeader
        {
            get { return m_varMappingHeader; }
            set
            {
                m_varMappingHeader = value;
                OnPropertyChanged("VarMappingHeader");
            }
        }

        /// <summary>
        /// Gets or sets the Value of the VarMapping.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public double Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets or sets the validity of the VariableMappping.
        /// </summary>       
        [JsonIgnore]
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                bool isValid = true;
                foreach (var prop in validatedProperties)
                {
                    if (ValidateProperty(prop) != null)
                    {
                        HandleValidationError(prop);
                        isValid = false;
                    }
                }
                return isValid;
            }
            set
            {
                m_IsValid = value;
                OnPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Gets or sets the object's validation errors.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> VarMappingErroCollection
        {
            get { return m_VarMappingErroCollection; }
            set
            {
                m_VarMappingErroCollection = value;
                OnPropertyChanged("VarMappingErroCollection");
            }
        }

        /// <summary>
        /// Gets or sets the object's validation warning.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, List<string>> VarMappingWarningCollection
        {
            get { return m_VarMappingWarningCollection; }
            set
            {
                m_VarMappingWarningCollection = value;
                OnPropertyChanged("VarMappingWarningCollection");
            }
        }

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the tooltip to be displayed at input type force string index changed 
        /// </summary>       
        [JsonIgnore]
        [XmlIgnore]
        public string ToolTipString
        {
            get { return m_ToolTipString; }
            set
            {
                m_ToolTipString = value;
                OnPropertyChanged("ToolTipString");
            }
        }

        /// <summary>
        /// Gets or sets the flag to indicate whether to display tool tip or not
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public bool IsToolTipEnable
        {
            get { return m_IsToolTipEnable; }
            set
            {
                m_IsToolTipEnable = value;
                OnPropertyChanged("IsToolTipEnable");
            }
        }

        /// <summary>
        /// Gets the individual validation error for a property in a parameter.
        /// Implemented for Interface: <see cref="System.ComponentModel.IDataErrorInfo"/>
        /// </summary>
        /// <param name="propertyName">name of the property whose error is to be calculated.</param>
        /// <returns>Validation status for the specified property</returns>
        public string this[string propertyName]
        {
            get { return ValidateProperty(propertyName); }
        }

        #endregion

        #region Public Methods

        public void UpdateUDNIndex()
        {
            if (!UserDefinedNames.ContainsKey(m_index.GetValueOrDefault()))
            {
                m_udnIndex = new KeyValuePair<int, string>(0, string.Empty);
                return;
            }

            if (m_udnIndex.Key != m_index.GetValueOrDefault())
            {
                m_udnIndex = new KeyValuePair<int, string>(m_index.GetValueOrDefault(), UserDefinedNames[m_index.GetValueOrDefault()]);
            }
        }

        public void UpdateVariableUserDefinedNames()
        {
            UserDefinedNames = GalneraValidationUtilityEditMode.Instance.GetUserDefinedNames(m_varClassType);
        }

        public override void Dispose()
        {

        }

        /// <summary>
        /// Clones the entity class
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            VariableMappingEntity clone = new VariableMappingEntity(this.VarMappingHeader);
            clone.VarMappingHeader = this.VarMappingHeader;
            clone.VariableClassType = this.m_varClassType;
            clone.VariableClassTypeList = this.VariableClassTypeList;
            clone.Index = this.m_index;
            clone.UpdateVariableUserDefinedNames();
            clone.UpdateUDNIndex();
            clone.IsValid = this.IsValid;
            clone.SubscribeEvents();
            return clone;
        }

        public override bool Compile()
        {
            return true;
        }

        public override void SubscribeEvents()
        {
            PropertyChanged += PropertyChangedHandler;
        }

        public void UnSubscribeEvents()
        {
            PropertyChanged -= PropertyChangedHandler;
        }

        public override void UpdateResourcesFolder(bool deletePrevResource, bool shouldCloneResources)
        {

        }

        #endregion

        /// <summary>
        /// Properteyhanger, tp enable relevant events
        /// </summary>
        /// <param name="sender">sender object reference</param>
        /// <param name="e">event args for property chnage event</param>
        public void PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                #region VariableClassType

                case "VariableClassType":
                    {
                        UDNIndex = new KeyValuePair<int, string>(0, string.Empty);

                        UpdateVariableUserDefinedNames();

                        break;
                    }

                #endregion

                #region UDNIndex

                case "UDNIndex":
                    {
                        {
                            m_index = m_udnIndex.Key;

                            if (this.SetGalneraConfigStatusOnUpdatingUDNIndexEvent != null)
                            {
                                this.SetGalneraConfigStatusOnUpdatingUDNIndexEvent();
                            }
                        }

                        break;
                    }

                #endregion
            }
        }

        #region private Methods

        private string ValidateProperty(string propertyName)
        {
            /***
             * ValidateProperty will be called every time when validationrule is called
             */

            string error = null;

            //done to populate the String data to view -> begin
            {
                UpdateVariableUserDefinedNames();
            }
            //done to populate the String data to view -> end

            if (propertyName == "UDNIndex")
            {
                VarMappingErroCollection.Clear();

                VarMappingWarningCollection.Clear();

                var status = GalneraValidationUtilityEditMode.Instance.ValidateVariableGenericInput(VariableClassType, UDNIndex.Key);

                error = LocalizationManager.GetString("MSG_INVALID_UDN_NAME");
                if (status.Status == EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common.CompilationStatusInfo.Error)
                {
                    HandleValidationError("UDNIndex", error);
                    m_index = 0;
                }
                else
                {
                    RemoveValidationError("UDNIndex", error);
                    error = null;
                }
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
            if (!VarMappingErroCollection.ContainsKey(propertyName))
            {
                VarMappingErroCollection[propertyName] = new List<string>();
            }

            if (!VarMappingErroCollection[propertyName].Contains(error))
            {
                VarMappingErroCollection[propertyName].Insert(0, error);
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
            if (VarMappingErroCollection.ContainsKey(propertyName) && VarMappingErroCollection[propertyName].Contains(error))
            {
                VarMappingErroCollection[propertyName].Remove(error);

                if (VarMappingErroCollection[propertyName].Count == 0)
                {
                    VarMappingErroCollection.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// Provides a method through which we can add the Validation Warning information.
        /// </summary>
        /// <param name="propertyName"> Name of the control attched with the dictionary</param>
        /// <param name="warning">Warning Message </param>
        private void HandleValidationWarning(string propertyName, string warning)
        {
            if (!VarMappingWarningCollection.ContainsKey(propertyName))
            {
                VarMappingWarningCollection[propertyName] = new List<string>();
            }

            if (!VarMappingWarningCollection[propertyName].Contains(warning))
            {
                VarMappingWarningCollection[propertyName].Insert(0, warning);
            }
        }

        /// <summary>
        /// Provides a method through which we can clear the Validation Warning information.
        /// </summary>
        /// <param name="propertyName"> Name of the control attched with the dictionary</param>
        /// <param name="warning">Warning Message </param>
        private void RemoveValidationWarning(string propertyName, string warning)
        {
            if (VarMappingWarningCollection.ContainsKey(propertyName) && VarMappingWarningCollection[propertyName].Contains(warning))
            {
                VarMappingWarningCollection[propertyName].Remove(warning);

                if (VarMappingWarningCollection[propertyName].Count == 0)
                {
                    VarMappingWarningCollection.Remove(propertyName);
                }
            }
        }

        /// <summary>
        /// Perform any relavent action on the validation error.
        /// when more user defined index is selected than intended for the respective api set index to ZERO
        /// </summary>
        /// <param name="propertyName">name of the property which has a validation error</param>
        private void HandleValidationError(string propertyName)
        {
            if (propertyName == "UDNIndex")
            {
                Index = 0;
            }

        }

        /// <summary>
        /// Raises a property changed event.
        /// </summary>
        /// <param name="property">name of the property to be set as property changed event args.</param>
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
