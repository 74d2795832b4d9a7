/*
 * Tests the licence key manager's round trip of registration key metadata through encryption, and
 * the duplicate check of the remote projects collection. A helper fills the metadata fields that
 * are compared after decryption. The second test repeats the registration window's steps: decrypt,
 * encrypt the project id again, check for it, add it and watch the change notification.
 */
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Xunit;

namespace EVRELIO.Tests
{
    public class LicenceKeyTests
    {
        /// <summary>
        /// Builds metadata with one project metadata entry, so the round trip checks the dictionary
        /// as well as the plain fields.
        /// </summary>
        static RegistrationKeyMetadata Metadata(string projectUniqueId)
        {
            var metadata = new RegistrationKeyMetadata { ProjectUniqueId = projectUniqueId, ProjectAliasName = "Line 1", RegistrationKey = "R-1" };
            metadata.ProjectMetadata["Model"] = "M10";
            return metadata;
        }

        [Fact]
        public void RegistrationKeyRoundTripsAndCorruptedKeyDecryptsToNull()
        {
            // A key that fails to decrypt is logged through the adapter the start code hands in.
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            string key = LicenceKeyManager.Instance.EncryptRegistrationKeyData(Metadata("P-1"));

            RegistrationKeyMetadata decrypted = LicenceKeyManager.Instance.DecryptRegistrationKeyData(key);

            Assert.Equal("P-1", decrypted.ProjectUniqueId);
            Assert.Equal("Line 1", decrypted.ProjectAliasName);
            Assert.Equal("M10", decrypted.ProjectMetadata["Model"]);
            // Cutting the last four characters corrupts the key; decryption then returns null and
            // does not throw.
            Assert.Null(LicenceKeyManager.Instance.DecryptRegistrationKeyData(key.Substring(0, key.Length - 4)));
        }

        [Fact]
        public void RemoteProjectIsAddedOnceAndItsDuplicateIsFound()
        {
            // As the registration key window does: decrypt, hide the project id again, refuse a key already added.
            RegistrationKeyMetadata metadata = LicenceKeyManager.Instance.DecryptRegistrationKeyData(
                LicenceKeyManager.Instance.EncryptRegistrationKeyData(Metadata("P-2")));
            // The collection keeps the project id encrypted, and the duplicate check compares
            // against that encrypted form.
            metadata.ProjectUniqueId = LicenceKeyManager.Instance.EncrypyProjectUniqueId(metadata.ProjectUniqueId);
            RemoteProjectsManager remoteProjects = RemoteProjectsManager.Instance;
            string changed = null;
            // Keeps the last changed property name to check the notification that the add raises.
            remoteProjects.PropertyChanged += (s, e) => changed = e.PropertyName;

            Assert.False(remoteProjects.CheckIfGivenKeyIsAlreadyPresentInRemoteCollection(metadata.ProjectUniqueId));
            remoteProjects.AddIntoCollection(metadata);

            // Adding a project raises a change for the remote projects collection property.
            Assert.Equal(Constants.PROPERTY_COLLECTION_OF_REMOTE_PROJECTS, changed);
            Assert.True(remoteProjects.CheckIfGivenKeyIsAlreadyPresentInRemoteCollection(metadata.ProjectUniqueId));
            // The stored id decrypts back to the id that went into the key.
            Assert.Equal("P-2", LicenceKeyManager.Instance.DecryptProjectUniqueId(metadata.ProjectUniqueId));
        }
    }
}
