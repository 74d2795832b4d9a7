using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    [XmlRoot("BooleanVariables")]
    public class BooleanVariablesBL
    {
        private List<BooleanVariableBL> booleanVariableCollection = new List<BooleanVariableBL>();
        /// <summary>
        /// Gets or Sets all the Boolean Variables
        /// </summary>
        [XmlElement("BooleanVariable")]
        public List<BooleanVariableBL> BooleanVariableCollection
        { 
            get { return booleanVariableCollection; }
            set { booleanVariableCollection = value; }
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
