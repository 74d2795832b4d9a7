/*
 * Holds one numbered shared-memory slot as a flag byte, a 32-bit integer and a 32-bit float, the
 * same element sizes MainWindow copies to and from memory. Every setter goes through
 * NotifyPropertyChanged, so a bound grid cell refreshes when values read back from memory are
 * assigned to a row.
 */
namespace SpecialMemoryClient
{
    using System.ComponentModel;
    public class SharedVariable : INotifyPropertyChanged
    {
        public int GenericName { get; set; }
        private byte _FlagVal = 0;
        public byte FlagVal
        {
            get { return _FlagVal; }
            set
            {
                this.NotifyPropertyChanged(ref _FlagVal, value, "FlagVal");
            }
        }
        private int _IntVal = 0;
        public int IntVal
        {
            get { return _IntVal; }
            set
            {
                this.NotifyPropertyChanged(ref _IntVal, value, "IntVal");
            }
        }

        private float _RealVal = 0;
        public float RealVal
        {
            get { return _RealVal; }
            set
            {
                this.NotifyPropertyChanged(ref _RealVal, value, "RealVal");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Writes the field and raises PropertyChanged only when the new value differs under
        /// object.Equals, so assigning an equal value leaves listeners untouched.
        /// </summary>
        public void NotifyPropertyChanged<T>(ref T field, T value, string propertyName)
        {
            if (!object.Equals(field,value))
            {
                field = value;
                if(PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
