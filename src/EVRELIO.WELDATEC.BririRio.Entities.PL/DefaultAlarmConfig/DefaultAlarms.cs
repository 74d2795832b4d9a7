using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.DefaultAlarmConfig
{
    /// <summary>
    /// Represents the default Alarms
    /// </summary>
    [XmlRoot("DefaultAlarms")]
    public class DefaultAlarms
    {
        private SerializableDictionary<long, Alarm> masterAlarms;
        /// <summary>
        /// Gets or Sets the Master Alarms
        /// </summary>
        [XmlElement("MasterAlarms")]
        public SerializableDictionary<long, Alarm> MasterAlarms
        { 
            get { return masterAlarms; }
            set { masterAlarms = value; }
        }
        
        private SerializableDictionary<long, Alarm> etherCATAlarms;
        /// <summary>
        /// Gets or Sets the EtherCAT Alarms
        /// </summary>
        [XmlElement("EtherCATAlarms")]
        public SerializableDictionary<long, Alarm> EtherCATAlarms
        { 
            get { return etherCATAlarms; }
            set { etherCATAlarms = value; }
        }

        private SerializableDictionary<long, Alarm> canOpenAlarms;
        /// <summary>
        /// Gets or Sets the CanOpen Alarms
        /// </summary>
        [XmlElement("CanOpenAlarms")]
        public SerializableDictionary<long, Alarm> CanOpenAlarms
        { 
            get { return canOpenAlarms; }
            set { canOpenAlarms = value; }
        }

        public DefaultAlarms()
        {
            MasterAlarms = new SerializableDictionary<long,Alarm>();
            EtherCATAlarms = new SerializableDictionary<long, Alarm>();
            CanOpenAlarms = new SerializableDictionary<long, Alarm>();
        }
    }
}
