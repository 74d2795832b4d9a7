using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Alarm
{
    /// <summary>
    /// Represents a log of Alarms
    /// </summary>
    [XmlRoot("AlarmDataLog")]
    public class AlarmDataLog
    {       
        public AlarmDataLog()
        {
            AlarmDataLogs = new List<AlarmDataBase>();
        }
        
        private List<AlarmDataBase> alarmDataLogs;
        /// <summary>
        /// Gets or Sets the details related to an Alarm
        /// </summary>        
        public List<AlarmDataBase> AlarmDataLogs
        { 
            get { return alarmDataLogs; }
            set { alarmDataLogs = value; }
        }
    }
}
