using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents the details of a Boolean Variable
    /// </summary>
    [XmlRoot("BooleanVariable")]
    public class BooleanVariableBL
    {

        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of a Boolean Variable
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        { 
            get { return genericName; }
            set { genericName = value; }
        }
    }
}
