using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Alarm
{   
    /// <summary>
    /// Represents the details of an Alarm
    /// </summary>
    [XmlRoot("Alarm")]
    public class AlarmDataBase
    {
        private long id;
        /// <summary>
        /// Gets or Sets the Id of an Alarm
        /// </summary>
        [XmlAttribute("Id")]
        public long Id
        { 
            get { return id; }
            set { id = value; }
        }

        private string name;
        /// <summary>
        /// Gets or Sets the name of an Alarm
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        { 
            get { return name; }
            set { name = value; }
        }

        private string time;
        /// <summary>
        /// Gets or Sets the time of an Alarm
        /// </summary>
        [XmlAttribute("Time")]
        public string Time
        { 
            get { return time; }
            set { time = value; }
        }

        private string message;
        /// <summary>
        /// Gets or Sets the message of an Alarm
        /// </summary>
        [XmlAttribute("Message")]
        public string Message
        { 
            get { return message; }
            set { message = value; }
        }
        
        private AlarmSeverity severity;
        /// <summary>
        /// Gets or Sets the severity of an Alarm
        /// </summary>
        [XmlIgnore]
        public AlarmSeverity Severity
        { 
            get { return severity; }
            set { severity = value; }
        }

        private string localizedSeverity;
        /// <summary>
        /// Gets or Sets the localized severity of an Alarm
        /// </summary>
        [XmlAttribute("Severity")]
        public string LocalizedSeverity
        { 
            get { return localizedSeverity; }
            set { localizedSeverity = value; }
        }
    }
}
