using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.BLEntities
{
    /// <summary>
    /// Represents the details of an Integer Variable
    /// </summary>
    [XmlRoot("IntegerVariable")]
    public class IntegerVariableBL
    {

        private int genericName;
        /// <summary>
        /// Gets or Sets the GenericName of an Integer Variable
        /// </summary>
        [XmlAttribute("GenericName")]
        public int GenericName
        { 
            get { return genericName; }
            set { genericName = value; }
        }
    }
}
