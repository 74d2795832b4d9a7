/*
 * A bindable caption for a date/time definition, defaulting to "Date" and serialized as the
 * Caption attribute or JSON property. Clone copies only that caption.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateTimeDefinitionEntities
{
    public class DateTimeDefinitionMapping : INotifyPropertyChanged
    {
        string _caption;
        [JsonProperty("Caption")]
        [XmlAttribute("Caption")]
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public DateTimeDefinitionMapping()
        {
            Caption ="Date";
        }

        /// <summary>
        /// Returns object, so callers cast. The copy starts with no PropertyChanged subscribers,
        /// and its caption setter raises an event that nobody receives yet.
        /// </summary>
        public object Clone()
        {
            DateTimeDefinitionMapping _dtDefMapping = new DateTimeDefinitionMapping
            {
                Caption = this.Caption,
            };
            return _dtDefMapping;
        }

        #region "INotifyPropertyChanged"
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion    
    }
}
