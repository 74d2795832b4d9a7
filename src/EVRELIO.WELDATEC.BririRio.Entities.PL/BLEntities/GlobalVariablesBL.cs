using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents all type of Variables
    /// </summary>
    [XmlRoot("GlobalVariables")]
    public class GlobalVariablesBL
    {
        private IntegerVariablesBL integerVariableCollection;
        /// <summary>
        /// Gets or Sets all the Integer Variables
        /// </summary>
        [XmlElement("IntegerVariables")]
        public IntegerVariablesBL IntegerVariableCollection
        { 
            get { return integerVariableCollection; }
            set { integerVariableCollection = value; }
        }
        
        private BooleanVariablesBL booleanVariableCollection;
        /// <summary>
        /// Gets or Sets all the Boolean Variables
        /// </summary>
        [XmlElement("BooleanVariables")]
        public BooleanVariablesBL BooleanVariableCollection
        { 
            get { return booleanVariableCollection; }
            set { booleanVariableCollection = value; }
        }

        private IntegerVariablesBL specialIntegerVariableCollection;
        /// <summary>
        /// Gets or Sets all the Integer Variables
        /// </summary>
        [XmlElement("SpecialIntegerVariables")]
        public IntegerVariablesBL SpecialIntegerVariableCollection
        { 
            get { return specialIntegerVariableCollection; }
            set { specialIntegerVariableCollection = value; }
        }


        private BooleanVariablesBL specialBooleanVariableCollection;
        /// <summary>
        /// Gets or Sets all the Boolean Variables
        /// </summary>
        [XmlElement("SpecialBooleanVariables")]
        public BooleanVariablesBL SpecialBooleanVariableCollection
        { 
            get { return specialBooleanVariableCollection; }
            set { specialBooleanVariableCollection = value; }
        }

        private StringVariablesBL stringVariables;
        /// <summary>
        /// Gets or Sets all the String Variables
        /// </summary>
        [XmlElement("StringVariables")]
        public StringVariablesBL StringVariables
        { 
            get { return stringVariables; }
            set { stringVariables = value; }
        }

        private bool isAlarmFlagUsed;
        /// <summary>
        /// Gets or Sets a boolean flag indicating whether Alarm flag is Used
        /// </summary>
        public bool IsAlarmFlagUsed
        { 
            get { return isAlarmFlagUsed; }
            set { isAlarmFlagUsed = value; }
        }
    }
}
