using System.ComponentModel;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers
{
    /// <summary>
    /// Runtime value of one variable (class type and 1-based index). A change of Value is raised
    /// as PropertyChanged("Value") with the info object as sender.
    /// </summary>
    public class VariableMonitorInfo : INotifyPropertyChanged
    {
        private string _value;

        public event PropertyChangedEventHandler PropertyChanged;

        public ClassType ClassType { get; set; }

        public int Index { get; set; }

        public string UserDefinedName { get; set; }

        /// <summary>
        /// Value last written from the screens (to be sent to the controller).
        /// </summary>
        public string CandidateValue { get; set; }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    NotifyLatestValue();
                }
            }
        }

        public void SubscribeValueChangedEvent(PropertyChangedEventHandler handler)
        {
            PropertyChanged += handler;
        }

        public void NotifyLatestValue()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }
    }
}
