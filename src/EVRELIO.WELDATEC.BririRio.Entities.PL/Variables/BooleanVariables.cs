/*
 * Wraps a collection of boolean variables for XML, writing each item as a repeated BooleanVariable
 * element under the root.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
    [XmlRoot("BooleanVariables")]
    public class BooleanVariables
    {
        /// <summary>
        /// Initialized here so the getter never returns null unless the setter is given null.
        /// </summary>
        private ObservableCollection<BooleanVariable> booleanVariables = new ObservableCollection<BooleanVariable>();
		
        [XmlElement("BooleanVariable")]
        public ObservableCollection<BooleanVariable> BooleanVariableCollection
        {
            get
            {
                return this.booleanVariables;
            }
            set
            {
                this.booleanVariables = value;
            }
        }
    }
}
