using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents the list of Date variables
    /// </summary>
    [XmlRoot("DateVariables")]
    public class DateVariablesBL
    {
        private List<DateVariableBL> dateVariableCollection = new List<DateVariableBL>();
        /// <summary>
        /// Gets or Sets all the Date Variables
        /// </summary>
        [XmlElement("DateVariable")]
        public List<DateVariableBL> DateVariableCollection
        { 
            get { return dateVariableCollection; }
            set { dateVariableCollection = value; }
        }

        private int totalVariableCount;
        /// <summary>
        /// Gets or Sets the total variable count
        /// </summary>
        [XmlAttribute("TotalVariableCount")]
        public int TotalVariableCount
        { 
            get { return totalVariableCount; }
            set { totalVariableCount = value; }
        }
    }
}
