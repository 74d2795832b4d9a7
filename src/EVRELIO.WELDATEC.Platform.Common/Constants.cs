/*
 * Names shared by the platform common classes: the key the registration key cipher hashes into its
 * 3DES key, and the property name raised when the remote projects collection changes.
 */
namespace EVRELIO.WELDATEC.Platform.Common
{
    public static class Constants
    {
        public const string LOCAL_KEY = "RemoteProjectRegistrationKey";

        public const string PROPERTY_COLLECTION_OF_REMOTE_PROJECTS = "CollectionOfRemoteProjects";
    }
}
