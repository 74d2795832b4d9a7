/*
 * Drives the security windows' work through SecurityManager and its SecurityAgent. Covers login
 * and logout, per-group privileges, user and group edits, export and import, and the session
 * history. The constructor writes a privilege list and a security configuration in binary form and
 * loads them, so each test starts from three users in three groups. Dispose logs out because
 * SecurityManager is a single shared instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.Serializer;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// The security windows' jobs through the facade they call (the windows need WPF, which Mono lacks).
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class SecurityFacadeTests : TemporaryRootTests
    {
        public SecurityFacadeTests()
            : base("facade")
        {
            // Privileges are keyed by their Id; the groups refer to them by those ids.
            var privileges = new PrivilegeList();
            privileges.Privileges["1"] = new Privilege { Id = "1", Name = "SecurityAdministration", Index = 1 };
            privileges.Privileges["2"] = new Privilege { Id = "2", Name = "SetUnsetPassword", Index = 2 };
            privileges.Privileges["3"] = new Privilege { Id = "3", Name = "Testing", Index = 3 };
            // Written to the same path that the first test later overwrites with the shipped list.
            WELDATECSerializer.BinarySerialize(WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL), privileges);
            var configuration = new SecurityConfiguration { Groups = new SerializableDictionary<string, Group>(), Users = new SerializableDictionary<string, User>() };
            // Membership fields are comma-separated id lists. Administrators carry privileges 1
            // and 2, Operators carry 3, and Guests carry none.
            configuration.Groups["dmadmin"] = new Group { Id = "dmadmin", Name = "Administrators", MemberUserIds = "u1", MemberPrivilegeIds = "1,2" };
            configuration.Groups["operators"] = new Group { Id = "operators", Name = "Operators", MemberUserIds = "u2", MemberPrivilegeIds = "3" };
            configuration.Groups["guests"] = new Group { Id = "guests", Name = "Guests", MemberUserIds = "u3", MemberPrivilegeIds = "" };
            configuration.Users["u1"] = new User { Id = "u1", Name = "admin", Password = "Admin1", MemberGroupIds = "dmadmin" };
            configuration.Users["u2"] = new User { Id = "u2", Name = "oper", Password = "Oper1", MemberGroupIds = "operators" };
            configuration.Users["u3"] = new User { Id = "u3", Name = "guest", Password = "Guest1", MemberGroupIds = "guests" };
            WELDATECSerializer.BinarySerialize(WELDATECApplicationSettings.GetSecurityConfigurationBinFileName(), configuration);
            // Loads the files just written; every test depends on this succeeding.
            Assert.True(SecurityManager.Instance.SecurityAgent.InitializeBririRio());
        }

        public override void Dispose()
        {
            // Without this, a logged-in user would carry into the next test.
            SecurityManager.Instance.Logout();
            base.Dispose();
        }

        [Fact]
        public void ShippedAdministratorLogsInWithEveryPrivilegeAndLogoutClosesTheSession()
        {
            // The security data the shell ships, where the shell's start reads it.
            string shipped = AppDomain.CurrentDomain.BaseDirectory;
            // Passing true overwrites the files the constructor wrote, so the shipped data
            // replaces the test's own.
            File.Copy(Path.Combine(shipped, "Config", "Security", "PrivilegeList.bin"), WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL), true);
            File.Copy(Path.Combine(shipped, "Security", "SecurityConfiguration.bin"), WELDATECApplicationSettings.GetSecurityConfigurationBinFileName(), true);
            SecurityManager security = SecurityManager.Instance;
            Assert.True(security.SecurityAgent.InitializeBririRio());

            // LoginWindow's check.
            Assert.False(security.ValidateUser("", "dmadmin"));
            // An empty name is refused, and so is a password differing only in case; the failed
            // attempts leave no active user.
            Assert.False(security.ValidateUser("dmadmin", "Dmadmin"));
            Assert.Null(security.ActiveUser);
            Assert.True(security.ValidateUser("dmadmin", "dmadmin"));
            Assert.Equal("dmadmin", security.ActiveUserName);
            // A member of the shipped administrator group holds every member of the Privileges
            // enum.
            Assert.Equal(Enum.GetNames(typeof(Privileges)).OrderBy(n => n), security.GetCurrentUserPrivileges().Select(p => p.ToString()).OrderBy(n => n));
            Session session = security.SecurityAgent.GetUsersSessions().Sessions.Last();
            Assert.Equal("dmadmin", session.UserName);
            // The session opened by this login is last in the list and has no logoff time while it
            // lasts.
            Assert.Equal(string.Empty, session.LogOff);

            security.Logout();
            Assert.Null(security.ActiveUser);
            Assert.Empty(security.GetCurrentUserPrivileges());
            Assert.True(security.SecurityAgent.InitializeBririRio());
            // After logout the stored sessions, reloaded from disk, show a logoff time on the last
            // session.
            Assert.NotEqual(string.Empty, security.SecurityAgent.GetUsersSessions().Sessions.Last().LogOff);
        }

        [Fact]
        public void UserAndGroupRulesFollowTheLoggedInUsersGroups()
        {
            SecurityManager security = SecurityManager.Instance;
            // admin belongs to dmadmin, whose privileges 1 and 2 grant the two checks below.
            Assert.True(security.ValidateUser("admin", "Admin1"));
            // GroupWindow saves and UserWindow edits only with these; only members of the admin group may move it.
            Assert.True(security.CheckActiveUserPrivilege(Privileges.SecurityAdministration));
            Assert.True(security.CheckActiveUserPrivilege(Privileges.SetUnsetPassword));
            // MemberGroupIds is a comma-separated list, so it is split before looking for the
            // group.
            Assert.Contains("dmadmin", security.ActiveUser.MemberGroupIds.Split(','));

            // New names must be unique.
            Assert.True(security.SecurityAgent.GroupExists("Operators"));
            Assert.False(security.SecurityAgent.UserExists("carol"));
            // The new user is given its groups by key, and UserExists only reports it after Save.
            security.SecurityAgent.CreateUser(new User { Name = "carol", Password = "Carol1" }, new HashSet<string> { "operators" });
            Assert.True(security.SecurityAgent.Save());
            Assert.True(security.SecurityAgent.UserExists("carol"));

            // Editing oneself (UserWindow) refreshes the privileges: out of the admin group, no administration.
            User admin = security.ActiveUser;
            // Moving the logged-in user to operators changes nothing in the session until
            // UpdateSecurityInformation reloads its privileges.
            security.SecurityAgent.UpdateUser(admin, new HashSet<string> { "operators" });
            security.UpdateSecurityInformation();
            Assert.False(security.CheckActiveUserPrivilege(Privileges.SecurityAdministration));
            // Only operators' privilege 3 remains, which the asserts identify as Testing.
            Assert.Equal(Privileges.Testing, Assert.Single(security.GetCurrentUserPrivileges()));
        }

        [Fact]
        public void ExportedSecuritySettingsComeBackAfterImport()
        {
            SecurityManager security = SecurityManager.Instance;
            string file = Path.Combine(_root, "Export", "SecuritySettings.csetup");
            // The export is taken before any change, so the import must undo both the added user
            // and the removed group.
            security.ExportSecurityConfiguration(file);
            security.SecurityAgent.CreateUser(new User { Name = "carol", Password = "Carol1" }, new HashSet<string> { "operators" });
            security.SecurityAgent.RemoveGroup("guests");
            security.SecurityAgent.Save();

            // The import replaces the saved configuration; InitializeBririRio then reloads it for
            // the checks.
            security.ImportSecurityConfiguration(file);

            Assert.True(security.SecurityAgent.InitializeBririRio());
            // carol is gone and the three original users are back, sorted by name.
            Assert.Equal(new[] { "admin", "guest", "oper" }, security.SecurityAgent.GetAllUsers().Values.Select(u => u.Name).OrderBy(n => n));
            Assert.Equal(new[] { "dmadmin", "guests", "operators" }, security.SecurityAgent.GetAllGroups().Keys.OrderBy(k => k));
            // The restored dmadmin group carries privileges 1 and 2 again.
            Assert.Equal(new[] { "1", "2" }, security.SecurityAgent.GetPrivileges("dmadmin").Keys.OrderBy(k => k));
            // The restored guest can log in with the original password.
            Assert.True(security.ValidateUser("guest", "Guest1"));
        }

        [Fact]
        public void RecordedSessionsComeBackWithTheNewLoginAfterThemAndTheirLoginTimes()
        {
            // These two login times lie in different years and months, which matters for the
            // ordering checked below.
            DateTime first = new DateTime(2020, 3, 1, 8, 0, 0), second = new DateTime(2021, 1, 2, 8, 0, 0);
            var sessions = new UsersSessions();
            sessions.Sessions.Add(new Session { UserName = "first", Login = first.ToString(), LogOff = first.AddHours(1).ToString() });
            sessions.Sessions.Add(new Session { UserName = "second", Login = second.ToString(), LogOff = second.AddHours(1).ToString() });
            // CurrentIndex points at the last recorded session, index 1 of the two.
            sessions.CurrentIndex = 1;
            WELDATECSerializer.BinarySerialize(WELDATECApplicationSettings.GetUserSessionBinFileName(), sessions);
            SecurityManager security = SecurityManager.Instance;
            Assert.True(security.SecurityAgent.InitializeBririRio());
            // This login appends a third session after the two recorded ones.
            Assert.True(security.ValidateUser("oper", "Oper1"));

            // UsersSessionsList sorts its grid by LoginTime, the date of the Login text (as text, 1/2/2021 would sort before 3/1/2020).
            List<Session> shown = security.SecurityAgent.GetUsersSessions().Sessions;
            // The recorded sessions keep their order, and the new login comes last.
            Assert.Equal(new[] { "first", "second", "oper" }, shown.Select(s => s.UserName));
            Assert.Equal(new[] { first, second }, shown.Take(2).Select(s => s.LoginTime));
            // The new login's time was taken now, so it is later than the second recorded login in
            // 2021.
            Assert.True(shown[2].LoginTime > second);
        }
    }
}
