using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents the details of a Date Variable
    /// </summary>
    [XmlRoot("DateVariable")]
    public class DateVariableBL
    {
        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of a Date Variable
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        { 
            get { return genericName; }
            set { genericName = value; }
        }
    }
}
