/*
 * Wraps a collection of string variables for XML, writing each item as a repeated StringVariable
 * element under the root.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
    [XmlRoot("StringVariables")]
    public class StringVariables
    {
        private ObservableCollection<StringVariable> stringVariables = new ObservableCollection<StringVariable>();
		
        [XmlElement("StringVariable")]
        public ObservableCollection<StringVariable> StringVariableCollection
        {
            get
            {
                return this.stringVariables;
            }
            // Assigning a new collection raises no event, so views bound to the old one keep it.
            set
            {
                this.stringVariables = value;
            }
        }
    }
}
