using System;
using System.Collections.Generic;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Interfaces
{

    /// <summary>
    /// The security manager interface.
    /// Extends the IDisposable interface.
    /// </summary>
    public interface ISecurityManager : IDisposable
    {
        /// <summary>
        /// Logouts this user.
        /// </summary>
        void Logout();

        /// <summary>
        /// Validates the user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="password">The password.</param>
        /// <returns>True if Valid, otherwise False.</returns>
        bool ValidateUser(string userId, string password);

        /// <summary>
        /// Initializes this instance for weldatec subsystem.
        /// </summary>
        /// <returns>True if success.</returns>
        bool InitializeBririRio();

        /// <summary>
        /// Initializes the executor subsystem.
        /// </summary>
        /// <param name="userSessionFilePath">The user session file path.</param>
        /// <param name="securityConfigurationFilePath">The security configuration file path.</param>
        /// <param name="privilegesFilePath">The privileges file path.</param>
        /// <returns>True if success.</returns>
        bool InitializeExecutorSubsystem(
            string userSessionFilePath,
            string securityConfigurationFilePath,
            string privilegesFilePath);

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns>True if success.</returns>
        bool Initialize();

        /// <summary>
        /// Uns the initialize.
        /// </summary>
        /// <returns>True if success.</returns>
        bool UnInitialize();

        /// <summary>
        /// Creates the user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="groupIds">The group ids.</param>
        /// <returns>True if success.</returns>
        bool CreateUser(User user, HashSet<string> groupIds);

        /// <summary>
        /// Updates the user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="groupIds">The group ids.</param>
        /// <returns>True if success.</returns>
        bool UpdateUser(User user, HashSet<string> groupIds);

        /// <summary>
        /// Validates the user, without login.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">password to validate.</param>
        /// <param name="isPrimaryTerminal">indicates whether this terminal is the primary terminal.</param>
        /// <param name="registrationKeyMetadata">the registration key metadata.</param>
        /// <param name="userId">identifier corresponding to the user name passed in.</param>
        /// <returns>True if success.</returns>
        bool ValidateUserWithoutLogin(string userName, string password, bool isPrimaryTerminal,
            RegistrationKeyMetadata registrationKeyMetadata, out string userId);

        /// <summary>
        /// Gets the users.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>A HashMap of user list.</returns>
        Dictionary<string, User> GetUsers(string groupId);

        /// <summary>
        /// Gets the available users.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>A HashMap of user list.</returns>
        Dictionary<string, User> GetAvailableUsers(string groupId);

        /// <summary>
        /// Gets all users.
        /// </summary>
        /// <returns>A HashMap of user list.</returns>
        Dictionary<string, User> GetAllUsers();

        /// <summary>
        /// Removes the user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>True if success.</returns>
        bool RemoveUser(string userId);

        /// <summary>
        /// Gets the user from user identifier.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>User object.</returns>
        User GetUserFromUserId(string userId);

        /// <summary>
        /// Gets the active user.
        /// </summary>
        /// <returns>User object.</returns>
        User GetActiveUser();

        /// <summary>
        /// Users the exists.
        /// </summary>
        /// <param name="UserName">The name.</param>
        /// <returns>True if success.</returns>
        bool UserExists(string UserName);

        /// <summary>
        /// Gets the user privileges.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>A HashMap of user privilege list.</returns>
        Dictionary<string, Privilege> GetUserPrivileges(string userId);

        /// <summary>
        /// Gets the groups.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>A HashMap of user group list.</returns>
        Dictionary<string, Group> GetGroups(string userId);

        /// <summary>
        /// Creates the group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="privilegeIds">The privilege ids.</param>
        /// <param name="userIds">The user ids.</param>
        /// <returns>True if success.</returns>
        bool CreateGroup(Group group, HashSet<string> privilegeIds, HashSet<string> userIds);

        /// <summary>
        /// Creates the copied group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>True if success.</returns>
        bool CreateCopiedGroup(Group group);

        /// <summary>
        /// Updates the group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="privilegeIds">The privilege ids.</param>
        /// <param name="userIds">The user ids.</param>
        /// <returns>True if success.</returns>
        bool UpdateGroup(Group group, HashSet<string> privilegeIds, HashSet<string> userIds);

        /// <summary>
        /// Removes the group.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>True if success.</returns>
        bool RemoveGroup(string groupId);

        /// <summary>
        /// Groups the exists.
        /// </summary>
        /// <param name="GroupName">Name of the group.</param>
        /// <returns>True if success.</returns>
        bool GroupExists(string GroupName);

        /// <summary>
        /// Gets the privileges.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>A HashMap of privilege list.</returns>
        Dictionary<string, Privilege> GetPrivileges(string groupId);

        /// <summary>
        /// Gets all groups.
        /// </summary>
        /// <returns>A HashMap of group list.</returns>
        Dictionary<string, Group> GetAllGroups();

        /// <summary>
        ///     Gets all the groups which are available for selection explicitly.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>A HashMap of group list.</returns>
        Dictionary<string, Group> GetAvailableGroups(string userId);

        /// <summary>
        /// Gets all privileges.
        /// </summary>
        /// <returns>A HashMap of privilege list.</returns>
        Dictionary<string, Privilege> GetAllPrivileges();

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="oldPassword">The old password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <returns>True if success.</returns>
        bool ChangePassword(string userId, string oldPassword, string newPassword);

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns>True if success.</returns>
        bool Save();

        /// <summary>
        /// Gets the security configuration.
        /// </summary>
        /// <returns>SecurityConfiguration object.</returns>
        SecurityConfiguration GetSecurityConfiguration();

        /// <summary>
        /// Sets the security configuration.
        /// </summary>
        /// <param name="securityConfiguration">The security configuration.</param>
        /// <returns>True if success.</returns>
        bool SetSecurityConfiguration(SecurityConfiguration securityConfiguration);

        /// <summary>
        /// Gets the users sessions.
        /// </summary>
        /// <returns>UsersSessions</returns>
        UsersSessions GetUsersSessions();

        /// <summary>Gets the remote users sessions.</summary>
        /// <returns>RemoteUsersSessions</returns>
        RemoteUsersSessions GetRemoteUsersSessions();

        void LogUserSession(string userId);
    }
}
