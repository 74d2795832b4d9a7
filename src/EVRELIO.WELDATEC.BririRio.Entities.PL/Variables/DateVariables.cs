/*
 * Wraps a collection of date variables for XML, writing each item as a repeated DateVariable
 * element under the root.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
    [XmlRoot("DateVariables")]
    public class DateVariables
    {
        private ObservableCollection<DateVariable> dateVariables = new ObservableCollection<DateVariable>();
		
        [XmlElement("DateVariable")]
        public ObservableCollection<DateVariable> DateVariableCollection
        {
            get
            {
                return this.dateVariables;
            }
            // Replacing the collection raises no notification.
            set
            {
                this.dateVariables = value;
            }
        }
    }
}
