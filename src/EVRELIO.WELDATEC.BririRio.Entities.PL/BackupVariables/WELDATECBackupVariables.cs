using System.Xml.Serialization;                        

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BackupVariables
{   
    public class WELDATECBackupVariables
    {  
        public WELDATECBackupVariables()
        { 
            TP_IN_VariableCollection       = new TP_IN_Variables();
            TP_INT_VariableCollection      = new TP_INT_Variables();
            TP_DECIMAL_VariableCollection  = new TP_DECIMAL_Variables();
            TP_BARCODE_VariableCollection  = new TP_BARCODE_Variables();
            TP_TIME_DATE_VariableCollection = new TP_TIME_DATE_Variables();
        }

        private TP_IN_Variables tp_in_VariableCollection;
        /// <summary>
        /// IN Variables are included in this list
        /// </summary>
        [XmlElement("TP_IN_Variables")]
        public TP_IN_Variables TP_IN_VariableCollection
        {
            get { return tp_in_VariableCollection; }
            set { tp_in_VariableCollection = value; }
        }

        private TP_INT_Variables tp_int_VariableCollection;
        /// <summary>
        /// TP_INT_Variables are included in this list
        /// </summary>
        [XmlElement("TP_INT_Variables")]
        public TP_INT_Variables TP_INT_VariableCollection
        {
            get { return tp_int_VariableCollection; }
            set { tp_int_VariableCollection = value; }
        }

        private TP_DECIMAL_Variables tp_decimal_VariableCollection;
        /// <summary>
        /// TP_DECIMAL_Variables are included in this list
        /// </summary>
        [XmlElement("TP_DECIMAL_Variables")]
        public TP_DECIMAL_Variables TP_DECIMAL_VariableCollection
        {
            get { return tp_decimal_VariableCollection; }
            set { tp_decimal_VariableCollection = value; }
        }

        private TP_BARCODE_Variables tp_barcode_VariableCollection;
        /// <summary>
        /// TP_BARCODE_Variables are included in this list
        /// </summary>
        [XmlElement("TP_BARCODE_Variables")]
        public TP_BARCODE_Variables TP_BARCODE_VariableCollection
        {
            get { return tp_barcode_VariableCollection; }
            set { tp_barcode_VariableCollection = value; }
        }

        private TP_TIME_DATE_Variables tp_time_date_VariableCollection;
        /// <summary>
        /// TP_TIMEDATE_Variables are included in this list
        /// </summary>
        [XmlElement("TP_TIME_DATE_Variables")]
        public TP_TIME_DATE_Variables TP_TIME_DATE_VariableCollection
        {
            get { return tp_time_date_VariableCollection; }
            set { tp_time_date_VariableCollection = value; }
        }
    }

    public class TP_BARCODE_Variable
    {

        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of a BARCODE
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        {
            get { return genericName; }
            set { genericName = value; }
        }

        private string variableValue;
        /// <summary>
        /// Gets or Sets the Value of a BARCODE
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return variableValue; }
            set { variableValue = value; }
        }
    }

    public class TP_BARCODE_Variables
    {
        private System.Collections.Generic.List<TP_BARCODE_Variable> t_barcode_VariableCollection;
        /// <summary>
        /// Gets or Sets all the TP_BARCODE Variables
        /// </summary>
        [XmlElement("TP_BARCODE_Variable")]
        public System.Collections.Generic.List<TP_BARCODE_Variable> TP_BARCODE_VariableCollection
        {
            get { return t_barcode_VariableCollection; }
            set { t_barcode_VariableCollection = value; }
        }

        public TP_BARCODE_Variables()
        {
            TP_BARCODE_VariableCollection = new System.Collections.Generic.List<TP_BARCODE_Variable>();
        }
    }


    public class TP_DECIMAL_Variable
    {
        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of a DECIMAL
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        {
            get { return genericName; }
            set { genericName = value; }
        }

        private string variableValue;
        /// <summary>
        /// Gets or Sets the Value of a DECIMAL
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return variableValue; }
            set { variableValue = value; }
        }
    }

    public class TP_DECIMAL_Variables
    {
        private System.Collections.Generic.List<TP_DECIMAL_Variable> t_decimal_VariableCollection;
        /// <summary>
        /// Gets or Sets all the TP_DECIMAL Variables
        /// </summary>
        [XmlElement("TP_DECIMAL_Variable")]
        public System.Collections.Generic.List<TP_DECIMAL_Variable> TP_DECIMAL_VariableCollection
        {
            get { return t_decimal_VariableCollection; }
            set { t_decimal_VariableCollection = value; }
        }

        public TP_DECIMAL_Variables()
        {
            TP_DECIMAL_VariableCollection = new System.Collections.Generic.List<TP_DECIMAL_Variable>();
        }
    }

    public class TP_INT_Variable
    {
        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of an INT
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        {
            get { return genericName; }
            set { genericName = value; }
        }

        private string variableValue;
        /// <summary>
        /// Gets or Sets the Value of an INT
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return variableValue; }
            set { variableValue = value; }
        }
    }

    public class TP_INT_Variables
    {
        private System.Collections.Generic.List<TP_INT_Variable> t_int_VariableCollection;
        /// <summary>
        /// Gets or Sets all the TP_INT Variables
        /// </summary>
        [XmlElement("TP_INT_Variable")]
        public System.Collections.Generic.List<TP_INT_Variable> TP_INT_VariableCollection
        {
            get { return t_int_VariableCollection; }
            set { t_int_VariableCollection = value; }
        }

        public TP_INT_Variables()
        {
            TP_INT_VariableCollection = new System.Collections.Generic.List<TP_INT_Variable>();
        }
    }

    public class TP_IN_Variable
    {
        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of an IN
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        {
            get { return genericName; }
            set { genericName = value; }
        }

        private string inValue;
        /// <summary>
        /// Gets or Sets the Value of an IN
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return inValue; }
            set { inValue = value; }
        }
    }

    public class TP_IN_Variables
    {
        private System.Collections.Generic.List<TP_IN_Variable> tp_in_VariableCollection;
        /// <summary>
        /// Gets or Sets all the IN Variables
        /// </summary>
        [XmlElement("TP_IN_Variable")]
        public System.Collections.Generic.List<TP_IN_Variable> TP_IN_VariableCollection
        {
            get { return tp_in_VariableCollection; }
            set { tp_in_VariableCollection = value; }
        }

        public TP_IN_Variables()
        {
            TP_IN_VariableCollection = new System.Collections.Generic.List<TP_IN_Variable>();
        }
    }

    public class TP_TIME_DATE_Variable
    {
        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of a TIME_DATE
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        {
            get { return genericName; }
            set { genericName = value; }
        }

        private string variableValue;
        /// <summary>
        /// Gets or Sets the Value of a TIME_DATE
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return variableValue; }
            set { variableValue = value; }
        }
    }

    public class TP_TIME_DATE_Variables
    {
        private System.Collections.Generic.List<TP_TIME_DATE_Variable> t_timeDate_VariableCollection;
        /// <summary>
        /// Gets or Sets all the TIME_DATE Variables
        /// </summary>
        [XmlElement("TP_TIME_DATE_Variable")]
        public System.Collections.Generic.List<TP_TIME_DATE_Variable> TP_TIME_DATE_VariableCollection
        {
            get { return t_timeDate_VariableCollection; }
            set { t_timeDate_VariableCollection = value; }
        }

        public TP_TIME_DATE_Variables()
        {
            TP_TIME_DATE_VariableCollection = new System.Collections.Generic.List<TP_TIME_DATE_Variable>();
        }
    }
}
