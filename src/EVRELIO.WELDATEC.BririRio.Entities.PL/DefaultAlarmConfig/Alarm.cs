using System;
using System.ComponentModel;
using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.DefaultAlarmConfig
{   
    /// <summary>
    /// Represents the details of an Alarm
    /// </summary>
    [XmlRoot("Alarm")]
    public class Alarm :INotifyPropertyChanged, IItemKey
    {
        #region INotifyPropertyChanged Members


        public event PropertyChangedEventHandler PropertyChanged;

        private void SetProperty<T>(ref T oldValue, T newValue, string propertyName)
        {
            if (!object.Equals(oldValue, newValue))
            {
                oldValue = newValue;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion

        private long id;
        /// <summary>
        /// Gets or Sets the Id of an Alarm
        /// </summary>
        [XmlAttribute("Id")]
        public long Id
        { 
            get { return id; }
            set { SetProperty(ref id, value, BririRioResource.OPCDataTableRowAlarmId); }
        }

        private string name;
        /// <summary>
        /// Gets or Sets the name of an Alarm
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        { 
            get { return name; }
            set { SetProperty(ref name, value, BririRioResource.OPCDataTableRowAlarmName); }
        }

        private AlarmSeverity severity;
        /// <summary>
        /// Gets or Sets the severity of an Alarm
        /// </summary>
        [XmlAttribute("Severity")]
        public AlarmSeverity Severity
        { 
            get { return severity; }
            set { SetProperty(ref severity, value, BririRioResource.OPCDataTableRowAlarmSeverity); }
        }

        private string description;
        /// <summary>
        /// Gets or Sets the description of an Alarm
        /// </summary>
        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value, BririRioResource.OPCDataTableRowAlarmDescription); }
        }

        private string message;
        /// <summary>
        /// Gets or Sets the message of an Alarm
        /// </summary>
        [XmlAttribute("Message")]
        public string Message
        { 
            get { return message; }
            set { SetProperty(ref message, value, BririRioResource.OPCDataTableRowAlarmMessage); }
        }

        private bool isConfigurable;
        /// <summary>
        /// Gets or Sets a boolean flag indicating whether the alarm is configurable
        /// </summary>
        [XmlAttribute("IsConfigurable")]
        public bool IsConfigurable
        { 
            get { return isConfigurable; }
            set { SetProperty(ref isConfigurable, value, BririRioResource.OPCDataTableRowAlarmIsConfigurable); }
        }

        public object GetItemKey()
        {
            return this.Id;
        }
    }
}
