/*
 * Tests of the security manager, each run on a fresh temporary root. The constructor writes a
 * three-privilege list and an empty security configuration as binary files before any manager
 * exists. Each test then builds managers that load those files. The tests check how group changes
 * combine a user's privileges, that a remote session survives an executor restart, and that an
 * edited configuration reloads with its users and groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem.Manager;
using EVRELIO.WELDATEC.Serializer;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// Every test class in this collection sets the same static root folder through its base
    /// constructor, so xUnit must run them one after another rather than in parallel.
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class SecurityTests : TemporaryRootTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the files below are rewritten under a new
        /// root every time.
        /// </summary>
        public SecurityTests()
            : base("security")
        {
            var privileges = new PrivilegeList();
            privileges.Privileges["P1"] = new Privilege { Id = "P1", Name = "Design", Index = 1 };
            privileges.Privileges["P2"] = new Privilege { Id = "P2", Name = "Download", Index = 2 };
            privileges.Privileges["P3"] = new Privilege { Id = "P3", Name = "SecurityAdministration", Index = 3 };
            // This is the same path that the executor test later passes to
            // InitializeExecutorSubsystem as its privilege file.
            WELDATECSerializer.BinarySerialize(WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL), privileges);
            // Empty groups and users mean that every test starts without any account.
            WELDATECSerializer.BinarySerialize(WELDATECApplicationSettings.GetSecurityConfigurationBinFileName(),
                new SecurityConfiguration { Groups = new SerializableDictionary<string, Group>(), Users = new SerializableDictionary<string, User>() });
        }

        /// <summary>
        /// Asserting the initialisation stops a test at the load if it fails, instead of at some
        /// later, unrelated assertion.
        /// </summary>
        static SecurityManager Initialized()
        {
            var manager = new SecurityManager();
            Assert.True(manager.InitializeBririRio());
            return manager;
        }

        /// <summary>
        /// The Id is read back from the passed object, so CreateGroup must assign it. The empty set
        /// gives the new group no member users.
        /// </summary>
        static string CreateGroup(SecurityManager manager, string name, params string[] privilegeIds)
        {
            var group = new Group { Name = name };
            manager.CreateGroup(group, new HashSet<string>(privilegeIds), new HashSet<string>());
            return group.Id;
        }

        [Fact]
        public void GroupChangesKeepTheOtherGroupsOfAUser()
        {
            SecurityManager manager = Initialized();
            string operators = CreateGroup(manager, "Operators", "P1");
            string designers = CreateGroup(manager, "Designers", "P2", "P3");
            var user = new User { Name = "bob", Password = "pw" };
            // Bob starts in Operators only, so his privileges are just P1.
            manager.CreateUser(user, new HashSet<string> { operators });

            // Adding bob through Designers' member set must add to his memberships, not replace
            // them: the expected union is P1 from Operators plus P2 and P3 from Designers.
            manager.UpdateGroup(new Group { Id = designers, Name = "Designers" }, new HashSet<string> { "P2", "P3" }, new HashSet<string> { user.Id });
            Assert.Equal(new[] { "P1", "P2", "P3" }, manager.GetUserPrivileges(user.Id).Keys.OrderBy(k => k));
            Assert.Equal(new[] { "P2", "P3" }, manager.GetPrivileges(designers).Keys.OrderBy(k => k));

            // After Operators is removed, only Designers remains for bob, and P1 drops out of his
            // privileges.
            manager.RemoveGroup(operators);
            Assert.Equal(new[] { designers }, manager.GetGroups(user.Id).Keys);
            Assert.Equal(new[] { "P2", "P3" }, manager.GetUserPrivileges(user.Id).Keys.OrderBy(k => k));
        }

        [Fact]
        public void RemoteLoginOfTheExecutorIsKeptForItsNextStart()
        {
            SecurityManager manager = Initialized();
            SecurityConfiguration saved = manager.GetSecurityConfiguration();
            // An empty MemberGroupIds leaves bob in no group; only his name and password matter
            // here.
            saved.Users["u1"] = new User { Id = "u1", Name = "bob", Password = "pw", MemberGroupIds = string.Empty };
            Assert.True(manager.SetSecurityConfiguration(saved));
            string sessions = WELDATECApplicationSettings.GetUserSessionBinFileName();
            string configuration = WELDATECApplicationSettings.GetSecurityConfigurationBinFileName();
            string privileges = WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL);

            var executor = new SecurityManager();
            // The executor is given the three file paths directly, so it reads what the
            // designer-side manager just saved.
            Assert.True(executor.InitializeExecutorSubsystem(sessions, configuration, privileges));
            Assert.True(executor.ValidateUserWithoutLogin("bob", "pw", false, null, out _));

            // A second executor, started on the same session file, must find bob's session that
            // the first one recorded.
            var restarted = new SecurityManager();
            Assert.True(restarted.InitializeExecutorSubsystem(sessions, configuration, privileges));
            Assert.Equal(new[] { "bob" }, restarted.GetRemoteUsersSessions().Sessions.Select(session => session.UserName));
        }

        [Fact]
        public void ConfigurationEditedInPlaceIsSavedWithItsUsersAndGroups()
        {
            SecurityManager manager = Initialized();
            string operators = CreateGroup(manager, "Operators", "P1");
            SecurityConfiguration configuration = manager.GetSecurityConfiguration();
            // The user is added straight into the dictionary returned by GetSecurityConfiguration.
            // MemberGroupIds holds the group id, which links u1 to P1.
            configuration.Users["u1"] = new User { Id = "u1", Name = "bob", Password = "pw", MemberGroupIds = operators };
            Assert.True(manager.SetSecurityConfiguration(configuration));

            // A new manager reads only the files, so these assertions pass only if
            // SetSecurityConfiguration wrote both the user and the group.
            SecurityManager reloaded = Initialized();
            Assert.Equal(new[] { "bob" }, reloaded.GetAllUsers().Values.Select(u => u.Name));
            Assert.Equal(new[] { "P1" }, reloaded.GetUserPrivileges("u1").Keys);
        }
    }
}
