/*
 * Keeps the process-wide collection of remote projects as RegistrationKeyMetadata entries, created
 * lazily through Instance. Adding and removing entries raises PropertyChanged with
 * Constants.PROPERTY_COLLECTION_OF_REMOTE_PROJECTS so that listeners learn of the change. Updating
 * an entry's last-login time changes the stored entry in place. GetDictionaryToSerialize produces
 * a parallel dictionary of SerializableRegistrationKeyMetadata copies.
 */
using EVRELIO.WELDATEC.Common;
using System;
using System.ComponentModel;

namespace EVRELIO.WELDATEC.Platform.Common
{
    [Serializable]
    public class RemoteProjectsManager : INotifyPropertyChanged
    {
        #region Field
        static RemoteProjectsManager _Instance;

        /// <summary>
        /// Keyed by each entry's ProjectUniqueId, and every add, remove and lookup in this class
        /// uses that key.
        /// </summary>
        SerializableDictionary<string, RegistrationKeyMetadata> _CollectionOfRemoteProjects;
        #endregion

        #region Constructor
        private RemoteProjectsManager()
        {
            _CollectionOfRemoteProjects = new SerializableDictionary<string, RegistrationKeyMetadata>();

        }
        #endregion

        #region INotify Implementation
        /// <summary>
        /// Applies NonSerialized to the event's backing field, so subscribed handlers are left out
        /// when the manager is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Instance
        public static RemoteProjectsManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new RemoteProjectsManager();
                }
                return _Instance;
            }
        }
        #endregion

        #region SerializationMethod
        /// <summary>
        /// Builds a new dictionary with the same keys, copying the six fields of each entry into a
        /// SerializableRegistrationKeyMetadata, and leaves the live collection as it is.
        /// </summary>
        private SerializableDictionary<string, Entities.SerializableRegistrationKeyMetadata> GetDictionaryToSerialize()
        {
            SerializableDictionary<string, Entities.SerializableRegistrationKeyMetadata> listToReturn = new SerializableDictionary<string, Entities.SerializableRegistrationKeyMetadata>();

            foreach (var item in _CollectionOfRemoteProjects)
            {
                Entities.SerializableRegistrationKeyMetadata entry = new Entities.SerializableRegistrationKeyMetadata() { ActualKey = item.Value.ActualKey, ProjectAliasName = item.Value.ProjectAliasName, ProjectMetadata = item.Value.ProjectMetadata, ProjectUniqueId = item.Value.ProjectUniqueId, LastLoginReqSuccessTime = item.Value.LastLoginReqSuccessTime, RegistrationKey = item.Value.RegistrationKey };
                listToReturn.Add(item.Key, entry);
            }

            return listToReturn;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live dictionary, so changes made through it skip NotifyUI and raise no
        /// PropertyChanged.
        /// </summary>
        public SerializableDictionary<string, RegistrationKeyMetadata> CollectionOfRemoteProjects
        {
            get
            {
                return _CollectionOfRemoteProjects;
            }
        }

        #endregion

        #region Methods
        public void AddIntoCollection(RegistrationKeyMetadata registrationKeyMetadata)
        {
            _CollectionOfRemoteProjects.Add(registrationKeyMetadata.ProjectUniqueId, registrationKeyMetadata);

            

            // Raised only after Add returns, so a failed Add leaves listeners unnotified.
            this.NotifyUI(Constants.PROPERTY_COLLECTION_OF_REMOTE_PROJECTS);
        }

        public void RemoveFromRemoteCollection(RegistrationKeyMetadata registrationKeyMetadata)
        {
            // On an empty collection nothing happens and no event fires. On a non-empty one the
            // event fires even when the key was absent and nothing was removed.
            if (_CollectionOfRemoteProjects.Count > 0)
            {
                if (_CollectionOfRemoteProjects.ContainsKey(registrationKeyMetadata.ProjectUniqueId))
                {
                    _CollectionOfRemoteProjects.Remove(registrationKeyMetadata.ProjectUniqueId);
                }


                this.NotifyUI(Constants.PROPERTY_COLLECTION_OF_REMOTE_PROJECTS);
            }
        }

        public void UpdateLastLoginEntry(RegistrationKeyMetadata registrationKeyMetadata, DateTime dateTime)
        {
            // A missing key makes this a silent no-op, and a successful update raises no
            // PropertyChanged.
            if (_CollectionOfRemoteProjects.Count > 0 && _CollectionOfRemoteProjects.ContainsKey(registrationKeyMetadata.ProjectUniqueId))
            {
                _CollectionOfRemoteProjects[registrationKeyMetadata.ProjectUniqueId].LastLoginReqSuccessTime = dateTime;
            }
        }
        public bool CheckIfGivenKeyIsAlreadyPresentInRemoteCollection(string key)
        {
            if (_CollectionOfRemoteProjects.ContainsKey(key))
            {
                return true;
            }
            return false;
        }

        private void NotifyUI(string property)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(property);
                this.PropertyChanged(this, eventArgs);
            }
        }
        #endregion
    }
}
