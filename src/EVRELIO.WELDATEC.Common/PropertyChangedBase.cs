using System.ComponentModel;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Base of entities that tell bound views about property changes.
    /// </summary>
    public abstract class PropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
