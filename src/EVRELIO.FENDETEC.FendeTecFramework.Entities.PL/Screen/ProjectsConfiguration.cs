/*
 * XML-serializable settings for the project manager: server address and port, the collection of
 * Project entries keyed by Int64, which project to auto start, and the culture. Properties routed
 * through SetField raise PropertyChanged on a real change. That event is delivered through
 * explicit accessors that store subscribers in the propertyChanged field. AutoStartProjectId and
 * CurrentCulture are written as XML attributes and raise no change events.
 */
using EVRELIO.WELDATEC.Common;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// Project Manager configuration
    /// </summary>
    [XmlRoot("ProjectsConfiguration")]
    public class ProjectsConfiguration : INotifyPropertyChanged
    {
        #region Variable
        /// <summary>
        /// Both default to empty strings rather than null.
        /// </summary>
        private String _IPAddress = String.Empty;
        private String _PortNumber = String.Empty;
        /// <summary>
        /// Created non-null so a fresh configuration serializes an empty collection; adding or
        /// removing entries raises no PropertyChanged, only assigning a different collection
        /// through the setter can.
        /// </summary>
        private SerializableDictionary<Int64, Project> _ProjectCollection = new SerializableDictionary<Int64, Project>();
        private PropertyChangedEventHandler propertyChanged;
        private Boolean _IsAutoStartProjectSuccessCompile;
        private Int64 _AutoStartProjectId;
        private String _CurrentCulture;
        #endregion

        #region Constructor
        public ProjectsConfiguration()
        {
        }
        #endregion Constructor

        #region Properties

        [XmlElement("IPAddress")]
        public String IPAddress
        {
            get { return _IPAddress; }
            set
            {
                SetField(ref _IPAddress, value, "IPAddress");
            }
        }

        [XmlElement("PortNumber")]
        public String PortNumber
        {
            get { return _PortNumber; }
            set
            {
                SetField(ref _PortNumber, value, "PortNumber");
            }
        }

        [XmlAttribute("AutoStartProjectId")]
        public Int64 AutoStartProjectId
        {
            get { return _AutoStartProjectId; }
            set { _AutoStartProjectId = value; }
        }

        [XmlElement("ProjectCollection")]
        public SerializableDictionary<Int64, Project> ProjectCollection
        {
            get { return _ProjectCollection; }
            set { SetField(ref _ProjectCollection, value, "ProjectCollection"); }
        }

        [XmlAttribute("CurrentCulture")]
        public String CurrentCulture
        {
            get { return _CurrentCulture; }
            set { _CurrentCulture = value; }
        }

        [XmlElement("IsAutoStartProjectSuccessCompile")]
        public Boolean IsAutoStartProjectSuccessCompile
        {
            get { return _IsAutoStartProjectSuccessCompile; }
            set { SetField(ref _IsAutoStartProjectSuccessCompile, value, "IsAutoStartProjectSuccessCompile"); }
        }
        #endregion Properties

        #region Other Methods

        /// <summary>
        /// Reads the propertyChanged field rather than the event, since the custom event has no
        /// backing delegate of its own.
        /// </summary>
        private void SetField<T>(ref T field, T value, String p_PropertyName)
        {
            if (!Object.Equals(field, value))
            {
                field = value;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(p_PropertyName));
                }
            }
        }

        /// <summary>
        /// Delegate.Combine and Remove accept a null field, so the first subscription and the last
        /// removal need no special case; removing the last handler leaves the field null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(propertyChanged, value);
            }
            remove
            {
                propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(propertyChanged, value);
            }
        }

        #endregion Other Methods

    }
}
