using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    [XmlRoot("IntegerVariables")]
    public class IntegerVariablesBL
    {
        private List<IntegerVariableBL> integerVariableCollection = new List<IntegerVariableBL>();
        /// <summary>
        /// Gets or Sets all the Integer Variables
        /// </summary>
        [XmlElement("IntegerVariable")]
        public List<IntegerVariableBL> IntegerVariableCollection
        { 
            get { return integerVariableCollection; }
            set { integerVariableCollection = value; }
        }

        private int totalVariableCount;
        /// <summary>
        /// Gets or Sets the total Variable count
        /// </summary>
        [XmlAttribute("TotalVariableCount")]
        public int TotalVariableCount
        { 
            get { return totalVariableCount; }
            set { totalVariableCount = value; }
        }
    }
}
