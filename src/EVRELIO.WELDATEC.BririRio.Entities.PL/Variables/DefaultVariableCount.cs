/*
 * Holds a set of integer counts and sizes that are read from and written to XML attributes of a
 * DefaultVariableCount element, with each attribute named exactly like its property. Every setter
 * passes through one shared helper. The helper stores the new value and raises PropertyChanged
 * with the property's name only when the value actually changes, so bound views refresh once per
 * real change. The class makes no range checks, so zero, negative and very large values are all
 * stored as given.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Variables
{
    [XmlRoot("DefaultVariableCount")]
    public class DefaultVariableCount : INotifyPropertyChanged
    {
        /// <summary>
        /// Each field defaults to 0, which is also what its property keeps when the attribute is
        /// missing from the loaded XML. Write through the properties, because writing a field
        /// directly raises no notification.
        /// </summary>
        private int tP_IN;
        private int tP_INT;
        private int tP_DECIMAL;
        private int tP_DECIMAL_SIZE;
        private int tP_TIME_DATE;
        private int tP_TIME_DATE_SIZE;
        private int tP_BARCODE;
        private int tP_BARCODE_SIZE;
        private int sio_INPUT;
        private int sio_OUTPUT;
        private int sio_ETHER;
        private int sio_FLAG;
        private int sio_TIMER;
        private int sio_COUNTER;
        private int sio_SERIAL;
        private int sio_BARCODE;
        private int sio_BARCODELOG;
        private int sio_TIME_DATE;
        private int sio_BARCODE_MASTER;
        private int sio_MATCH_NO;
        private int sio_SERIAL_SIZE;
        private int sio_BARCODE_SIZE;
        private int sio_BARCODELOG_SIZE;
        private int sio_TIME_DATE_SIZE;
        private int sio_BARCODE_MASTER_SIZE;
        private int sio_MATCH_NO_SIZE;

        /// <summary>
        /// The attribute name and the string passed to the helper both match the property name.
        /// Renaming one without the others breaks reading older XML or stops change notifications
        /// for that property.
        /// </summary>
        [XmlAttribute("TP_IN")]
        public int TP_IN
        {
            get
            {
                return this.tP_IN;
            }
            // Example: from 0, setting 12 stores 12 and raises one PropertyChanged for TP_IN;
            // setting 12 again raises nothing.
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_IN, value, "TP_IN");
            }
        }

        /// <summary>
        /// If the XML holds a non-numeric value for Sio_INPUT, deserialization fails instead of
        /// falling back to 0.
        /// </summary>
        [XmlAttribute("Sio_INPUT")]
        public int Sio_INPUT
        {
            get
            {
                return this.sio_INPUT;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_INPUT, value, "Sio_INPUT");
            }
        }

        /// <summary>
        /// Like every count here, Sio_OUTPUT accepts negative numbers without complaint.
        /// </summary>
        [XmlAttribute("Sio_OUTPUT")]
        public int Sio_OUTPUT
        {
            get
            {
                return this.sio_OUTPUT;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_OUTPUT, value, "Sio_OUTPUT");
            }
        }

        /// <summary>
        /// Because the helper assigns the field before invoking handlers, handlers already see the
        /// new Sio_ETHER value.
        /// </summary>
        [XmlAttribute("Sio_ETHER")]
        public int Sio_ETHER
        {
            get
            {
                return this.sio_ETHER;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_ETHER, value, "Sio_ETHER");
            }
        }

        /// <summary>
        /// Sio_FLAG is written as an attribute even when it is 0, since no rule here omits it.
        /// </summary>
        [XmlAttribute("Sio_FLAG")]
        public int Sio_FLAG
        {
            get
            {
                return this.sio_FLAG;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_FLAG, value, "Sio_FLAG");
            }
        }

        /// <summary>
        /// The notification carries only the property name, not the old value, so handlers that
        /// need the previous Sio_TIMER must keep it themselves.
        /// </summary>
        [XmlAttribute("Sio_TIMER")]
        public int Sio_TIMER
        {
            get
            {
                return this.sio_TIMER;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_TIMER, value, "Sio_TIMER");
            }
        }

        /// <summary>
        /// TP_INT sits among the Sio properties. That placement does not affect reading, because
        /// each attribute is matched by name.
        /// </summary>
        [XmlAttribute("TP_INT")]
        public int TP_INT
        {
            get
            {
                return this.tP_INT;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_INT, value, "TP_INT");
            }
        }

        /// <summary>
        /// A Sio_COUNTER value in the XML that is outside the int range makes deserialization fail.
        /// </summary>
        [XmlAttribute("Sio_COUNTER")]
        public int Sio_COUNTER
        {
            get
            {
                return this.sio_COUNTER;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_COUNTER, value, "Sio_COUNTER");
            }
        }

        /// <summary>
        /// TP_DECIMAL has a separate TP_DECIMAL_SIZE property further down; nothing here links the
        /// two or checks one against the other.
        /// </summary>
        [XmlAttribute("TP_DECIMAL")]
        public int TP_DECIMAL
        {
            get
            {
                return this.tP_DECIMAL;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_DECIMAL, value, "TP_DECIMAL");
            }
        }

        [XmlAttribute("TP_TIME_DATE")]
        public int TP_TIME_DATE
        {
            get
            {
                return this.tP_TIME_DATE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_TIME_DATE, value, "TP_TIME_DATE");
            }
        }

        /// <summary>
        /// Setting this size raises no notification for TP_TIME_DATE, because each property reports
        /// only its own name.
        /// </summary>
        [XmlAttribute("TP_TIME_DATE_SIZE")]
        public int TP_TIME_DATE_SIZE
        {
            get
            {
                return this.tP_TIME_DATE_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_TIME_DATE_SIZE, value, "TP_TIME_DATE_SIZE");
            }
        }

        /// <summary>
        /// Sio_SERIAL pairs by name with Sio_SERIAL_SIZE, but the two are stored and notified
        /// independently.
        /// </summary>
        [XmlAttribute("Sio_SERIAL")]
        public int Sio_SERIAL
        {
            get
            {
                return this.sio_SERIAL;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_SERIAL, value, "Sio_SERIAL");
            }
        }

        /// <summary>
        /// Sio_BARCODE, Sio_BARCODELOG and Sio_BARCODE_MASTER are distinct attributes. A typo in
        /// any attribute name would make that count read as 0 from existing files.
        /// </summary>
        [XmlAttribute("Sio_BARCODE")]
        public int Sio_BARCODE
        {
            get
            {
                return this.sio_BARCODE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODE, value, "Sio_BARCODE");
            }
        }

        [XmlAttribute("Sio_BARCODELOG")]
        public int Sio_BARCODELOG
        {
            get
            {
                return this.sio_BARCODELOG;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODELOG, value, "Sio_BARCODELOG");
            }
        }

        /// <summary>
        /// Sio_TIME_DATE is separate from TP_TIME_DATE despite the shared suffix; each has its own
        /// field and attribute.
        /// </summary>
        [XmlAttribute("Sio_TIME_DATE")]
        public int Sio_TIME_DATE
        {
            get
            {
                return this.sio_TIME_DATE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_TIME_DATE, value, "Sio_TIME_DATE");
            }
        }

        [XmlAttribute("TP_BARCODE")]
        public int TP_BARCODE
        {
            get
            {
                return this.tP_BARCODE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_BARCODE, value, "TP_BARCODE");
            }
        }

        [XmlAttribute("Sio_BARCODE_MASTER")]
        public int Sio_BARCODE_MASTER
        {
            get
            {
                return this.sio_BARCODE_MASTER;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODE_MASTER, value, "Sio_BARCODE_MASTER");
            }
        }

        /// <summary>
        /// Assigning Sio_MATCH_NO its current value again does nothing and raises no event.
        /// </summary>
        [XmlAttribute("Sio_MATCH_NO")]
        public int Sio_MATCH_NO
        {
            get
            {
                return this.sio_MATCH_NO;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_MATCH_NO, value, "Sio_MATCH_NO");
            }
        }

        [XmlAttribute("TP_DECIMAL_SIZE")]
        public int TP_DECIMAL_SIZE
        {
            get
            {
                return this.tP_DECIMAL_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_DECIMAL_SIZE, value, "TP_DECIMAL_SIZE");
            }
        }

        /// <summary>
        /// The size properties from here on follow the same pattern, and none of them is validated
        /// against its matching count.
        /// </summary>
        [XmlAttribute("Sio_SERIAL_SIZE")]
        public int Sio_SERIAL_SIZE
        {
            get
            {
                return this.sio_SERIAL_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_SERIAL_SIZE, value, "Sio_SERIAL_SIZE");
            }
        }

        [XmlAttribute("Sio_BARCODE_SIZE")]
        public int Sio_BARCODE_SIZE
        {
            get
            {
                return this.sio_BARCODE_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODE_SIZE, value, "Sio_BARCODE_SIZE");
            }
        }

        [XmlAttribute("Sio_BARCODELOG_SIZE")]
        public int Sio_BARCODELOG_SIZE
        {
            get
            {
                return this.sio_BARCODELOG_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODELOG_SIZE, value, "Sio_BARCODELOG_SIZE");
            }
        }

        [XmlAttribute("Sio_TIME_DATE_SIZE")]
        public int Sio_TIME_DATE_SIZE
        {
            get
            {
                return this.sio_TIME_DATE_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_TIME_DATE_SIZE, value, "Sio_TIME_DATE_SIZE");
            }
        }

        [XmlAttribute("TP_BARCODE_SIZE")]
        public int TP_BARCODE_SIZE
        {
            get
            {
                return this.tP_BARCODE_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.tP_BARCODE_SIZE, value, "TP_BARCODE_SIZE");
            }
        }

        /// <summary>
        /// These two close the list of attributes. Adding a new count takes three things: a field,
        /// an attributed property, and a matching name string for the helper.
        /// </summary>
        [XmlAttribute("Sio_BARCODE_MASTER_SIZE")]
        public int Sio_BARCODE_MASTER_SIZE
        {
            get
            {
                return this.sio_BARCODE_MASTER_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_BARCODE_MASTER_SIZE, value, "Sio_BARCODE_MASTER_SIZE");
            }
        }

        [XmlAttribute("Sio_MATCH_NO_SIZE")]
        public int Sio_MATCH_NO_SIZE
        {
            get
            {
                return this.sio_MATCH_NO_SIZE;
            }
            set
            {
                RaisePropertyChangedOnEquality(ref this.sio_MATCH_NO_SIZE, value, "Sio_MATCH_NO_SIZE");
            }
        }
		
#region Property Changed section

		/// <summary>
		/// Stays null until a listener subscribes, and the helper checks for that before invoking
		/// it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Boxes both values and compares them with object.Equals, so for these ints equality is
		/// numeric. The field is updated before any handler runs.
		/// </summary>
		private void RaisePropertyChangedOnEquality<T>(ref T propertyleft, T propertyright, string nameOfProperty)
		{
			if (!object.Equals(propertyleft, propertyright))
            {
                propertyleft = propertyright;

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(nameOfProperty));
                }
            }
		}

#endregion
	}
}
