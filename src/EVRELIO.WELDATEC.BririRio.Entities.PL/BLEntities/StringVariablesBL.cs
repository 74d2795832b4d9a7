using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    [XmlRoot("StringVariables")]
    public class StringVariablesBL
    {
        private List<StringVariableBL> stringVariableCollection = new List<StringVariableBL>();
        /// <summary>
        /// Gets or Sets all the String Variables
        /// </summary>
        [XmlElement("StringVariable")]
        public List<StringVariableBL> StringVariableCollection
        { 
            get { return stringVariableCollection; }
            set { stringVariableCollection = value; }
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
