/*
 * Holds one project's registration key data for serialization and raises PropertyChanged only from
 * the IsReadOnly setter, so bound views see that flag change but no other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace EVRELIO.WELDATEC.Platform.Common
{
    [Serializable]
    public class RegistrationKeyMetadata : INotifyPropertyChanged
    {
        /// <summary>
        /// New instances start read-only until IsReadOnly is set to false.
        /// </summary>
        private bool _IsReadyOnly = true;

        public RegistrationKeyMetadata()
        {
            // Starts with an empty dictionary so details can be added without a null check.
            ProjectMetadata = new Dictionary<string, string>();
            LastLoginReqSuccessTime = null;
        }

        public string ProjectUniqueId { get; set; }

        public string ProjectAliasName { get; set; }

        public Dictionary<string, string> ProjectMetadata { get; set; }
        public string ActualKey { get; set; }

        public DateTime? LastLoginReqSuccessTime { get; set; }
        public string RegistrationKey { get; set; }

        public bool IsReadOnly
        {
            get { 

                return _IsReadyOnly;
            }
            set
            {

                _IsReadyOnly = value;
                // The event fires on every assignment, even when the value is unchanged.
                NotifyPropertyChanged("IsReadOnly");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string strPropertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }
    }
}
