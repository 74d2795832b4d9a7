/*
 * Wraps a collection of integer variables for XML, writing each item as a repeated IntegerVariable
 * element under the root.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
    [XmlRoot("IntegerVariables")]
    public class IntegerVariables
    {
        private ObservableCollection<IntegerVariable> integerVariables = new ObservableCollection<IntegerVariable>();
		
        [XmlElement("IntegerVariable")]
        public ObservableCollection<IntegerVariable> IntegerVariableCollection
        {
            get
            {
                return this.integerVariables;
            }
            // Replacing the collection raises no notification, so views bound to the old instance
            // keep it.
            set
            {
                this.integerVariables = value;
            }
        }
    }
}
