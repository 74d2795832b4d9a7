using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents the details of a String
    /// </summary>
    [XmlRoot("StringVariable")]
    public class StringVariableBL
    {
        private bool isUsed;
        /// <summary>
        /// Gets or Sets a boolean flag if a Variable is used
        /// </summary>
        [XmlAttribute("IsUsed")]
        public bool IsUsed
        { 
            get { return isUsed; }
            set { isUsed = value; }
        }

        private int size;
        /// <summary>
        /// Gets or Sets the size of the String
        /// </summary>
        [XmlAttribute("Size")]
        public int Size
        { 
            get { return size; }
            set { size = value; }
        }
    }
}
