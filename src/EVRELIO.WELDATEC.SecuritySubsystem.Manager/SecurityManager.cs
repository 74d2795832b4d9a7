using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem.Interfaces;
using EVRELIO.WELDATEC.Serializer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Manager
{
    public class SecurityManager : ISecurityManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Stores the Master Configuration like Users, Groups, etc
        /// </summary>
        private SecurityConfiguration _masterConfiguration;

        /// <summary>
        /// Current user session information
        /// </summary>
        UsersSessions _usersSessions;

        RemoteUsersSessions _remoteUsersSessions;

        /// <summary>
        /// Stores the platform supported privileges
        /// </summary>
        private PrivilegeList _privilegeList;

        /// <summary>
        /// Stores a unique ID in accordance with application
        /// </summary>
        int _currentSessionIndex;
        int _remoteCurrentSessionIndex;

        /// <summary>
        /// This is acts as a singleton (One going to be Two)
        /// </summary>
        User _activeUser;

        /// <summary>
        /// Local Users sessions file full path
        /// </summary>
        string _userSessionFilePath = string.Empty;

        /// <summary>
        /// Remote Users sessions file full path
        /// </summary>
        string _remoteUserSessionFilePath = string.Empty;

        /// <summary>
        /// Security Configuration file full path
        /// </summary>
        string _securityConfigurationFilePath = string.Empty;

        /// <summary>
        /// Privileges file path
        /// </summary>
        string _privilegesFilePath = string.Empty;

        char _GroupMemberSplitter = ',';

        char _MemberIdSplitter = ',';
        #endregion Fields

        #region Methods

        /// <summary>
        /// Validate the given user and logs the user sessions if user is valid
        /// </summary>
        /// <param name="userId">user name to validate</param>
        /// <param name="password">password to check</param>
        /// <returns>true, if validation succeded. Else false</returns>
        /// <example>
        /// ISecurityManager securityManager = new SecurityManager();
        /// bool status=securityManager.ValidateUser("admin", "password");
        /// if(status)
        /// {
        /// //User is valid
        /// }
        ///else
        ///{
        ///  //User invalid. show message here
        /// }
        /// </example>
        public bool ValidateUser(string userId, string password)
        {
            bool status = true;

            int passwordMatch = -1;

            User user = null;

            var userCollection = (from b in _masterConfiguration.Users.Values where b.Name == userId select b);


            if (userCollection != null && userCollection.Count() > 0)
            {
                user = userCollection.ElementAt(0);
                passwordMatch = string.Compare(user.Password, password, StringComparison.InvariantCulture);
            }

            if (passwordMatch == 0)
            {
                LogUserSession(userId);
                _activeUser = user;
            }
            else
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Validate the user with out login into the system
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="isPrimaryTerminal"></param>
        /// <param name="registrationKeyMetadata"></param>
        /// <returns></returns>
        public bool ValidateUserWithoutLogin(string userName, string password,bool isPrimaryTerminal, RegistrationKeyMetadata registrationKeyMetadata,out string userId)
        {
            bool status = true;

            int passwordMatch = -1;

            User user = null;

            userId = null;

            var userCollection = (from b in _masterConfiguration.Users.Values where b.Name == userName select b);

            if (userCollection != null && userCollection.Count() > 0)
            {
                user = userCollection.ElementAt(0);
                passwordMatch = string.Compare(user.Password, password, StringComparison.InvariantCulture);
            }

            if (passwordMatch == 0)
            {
                userId = user.Id;
                //This is used in case of remote logins
                if (isPrimaryTerminal)
                {
                    LogUserSession(userName);
                    _activeUser = user;
                }
                else
                {
                    LogRemoteUserSession(userName, registrationKeyMetadata);
                }
            }
            else
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Logs the user sessions
        /// </summary>
        /// <param name="userId">user name</param>
        public void LogUserSession(string userId)
        {
            try
            {
                if (_usersSessions.Sessions.Count < 100)
                {
                    _usersSessions.Sessions.Add(new Session() { UserName = userId, Login = DateTime.Now.ToString(), LogOff = string.Empty });

                    _currentSessionIndex = _usersSessions.Sessions.Count - 1;

                    _usersSessions.CurrentIndex = _currentSessionIndex;
                }
                else
                {
                    _usersSessions.CurrentIndex++;

                    if (_usersSessions.CurrentIndex >= 100)
                    {
                        _usersSessions.CurrentIndex = 0;
                    }

                    _currentSessionIndex = _usersSessions.CurrentIndex;

                    Session session = _usersSessions.Sessions[_usersSessions.CurrentIndex];
                    session.UserName = userId;
                    session.Login = DateTime.Now.ToString();
                    session.LogOff = string.Empty;

                    if (userId == SharedSchemaConstants.USER_NAME_PLTADMIN)
                    {
                        User activeUser = new User();
                        activeUser.Name = SharedSchemaConstants.USER_NAME_PLTADMIN;
                        activeUser.Id = SharedSchemaConstants.USER_ID_PLTADMIN;
                        _activeUser = activeUser;
                    }
                }

                WELDATECSerializer.BinarySerialize(_userSessionFilePath, _usersSessions);
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Error("GARVANEX.Common.SecuritySubsystem.LogUserSession", "Exception occured in LogUserSession. Details:" + ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Logs the user session for the remote users
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="registrationKeyMetadata">the usage type</param>
        public void LogRemoteUserSession(string userId, RegistrationKeyMetadata registrationKeyMetadata)
        {
            try
            {
                Dictionary<string, string> metadata = new Dictionary<string, string>();

                if(registrationKeyMetadata!=null)
                {
                    metadata = registrationKeyMetadata.ProjectMetadata;
                }
                if (_remoteUsersSessions == null)
                {
                    _remoteUsersSessions = new RemoteUsersSessions();
                }
                if (_remoteUsersSessions.Sessions.Count < 100)
                {
                    _remoteUsersSessions.Sessions.Add(new RemoteSession() { UserName = userId, Login = DateTime.Now.ToString(), ProjectMetadata=metadata });

                    _remoteCurrentSessionIndex = _remoteUsersSessions.Sessions.Count - 1;

                    _remoteUsersSessions.CurrentIndex = _remoteCurrentSessionIndex;
                }
                else
                {
                    _remoteUsersSessions.CurrentIndex++;

                    if (_remoteUsersSessions.CurrentIndex >= 100)
                    {
                        _remoteUsersSessions.CurrentIndex = 0;
                    }

                    _remoteCurrentSessionIndex = _remoteUsersSessions.CurrentIndex;

                    RemoteSession session = _remoteUsersSessions.Sessions[_remoteUsersSessions.CurrentIndex];
                    session.UserName = userId;
                    session.Login = DateTime.Now.ToString();
                    session.ProjectMetadata = metadata;
                }

                WELDATECSerializer.BinarySerialize(_remoteUserSessionFilePath, _remoteUsersSessions);
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Error("GARVANEX.Common.SecuritySubsystem.LogUserSession", "Exception occured in LogUserSession. Details:" + ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the active user logged in. Called as singleton
        /// </summary>
        /// <returns>User</returns>
        public User GetActiveUser()
        {
            return _activeUser;
        }

        /// <summary>
        /// Returns all the available users.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, User> GetAllUsers()
        {
            return _masterConfiguration.Users;
        }

        /// <summary>
        /// Changes the password for specified user.
        /// </summary>
        /// <param name="userId">User to chage password</param>
        /// <param name="oldPassword">Old password to modify</param>
        /// <param name="newPassword">password to change</param>
        /// <returns>true if password changed successfully. Else false</returns>
        public bool ChangePassword(string userId, string oldPassword, string newPassword)
        {
            bool status = true;

            if (_masterConfiguration.Users.ContainsKey(userId))
            {
                User user = _masterConfiguration.Users[userId];

                if (String.Compare(user.Password, oldPassword) == 0)
                {
                    user.Password = newPassword;
                }
                else
                {
                    status = false;
                }
            }
            else
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Creates a new group.
        /// </summary>
        /// <param name="group">Group instance to create</param>
        /// <param name="privilegeIds">Privilege id's which are to be mapped with the group.</param>
        /// <param name="userIds">User id's that are needs to be associated with the group.</param>
        /// <returns>true, if success. Else false.</returns>
        public bool CreateGroup(Group group, HashSet<string> privilegeIds, HashSet<string> userIds)
        {
            bool status = true;

            group.MemberPrivilegeIds = String.Join(_GroupMemberSplitter.ToString(), privilegeIds);

            group.MemberUserIds = String.Join(_GroupMemberSplitter.ToString(), userIds);

            group.Id = WELDATECUniqueIDGen.GetUniqueID().ToString();

            _masterConfiguration.Groups.Add(group.Id, group);       

            var users = _masterConfiguration.Users.Where(u => userIds.Contains(u.Key));

            foreach(var user in users)
            {
                if (string.IsNullOrEmpty(user.Value.MemberGroupIds))
                {
                    user.Value.MemberGroupIds += group.Id;
                }
                else
                {
                    user.Value.MemberGroupIds += _GroupMemberSplitter.ToString() + group.Id;
                }
            }

            return status;
        }

        /// <summary>
        /// Creates the copied group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        public bool CreateCopiedGroup(Group group)
        {
            bool status = true;

            group.Id = WELDATECUniqueIDGen.GetUniqueID().ToString();

            _masterConfiguration.Groups.Add(group.Id, group);

            if (group.MemberUserIds != null)
            {
                HashSet<string> memberUserIds = new HashSet<string>(group.MemberUserIds.Split(_GroupMemberSplitter).ToList());

                var users = _masterConfiguration.Users.Where(u => memberUserIds.Contains(u.Key));

                if (users != null)
                {
                    foreach (var user in users)
                    {
                        if (string.IsNullOrEmpty(user.Value.MemberGroupIds))
                        {
                            user.Value.MemberGroupIds += group.Id;
                        }
                        else
                        {
                            user.Value.MemberGroupIds += _GroupMemberSplitter.ToString() + group.Id;
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Updates the group.
        /// </summary>
        /// <param name="group">Group instance containing details of new group</param>
        /// <param name="privilegeIds">Privilege Id's to update in the group</param>
        /// <param name="userIds">User Id's to update in the group</param>
        /// <returns>true if success. Else false</returns>
        public bool UpdateGroup(Group group, HashSet<string> privilegeIds, HashSet<string> userIds)
        {
            bool status = true;

            Group grp = _masterConfiguration.Groups[group.Id];

            grp.Description = group.Description;

            grp.Name = group.Name;

            grp.MemberUserIds = String.Join(_GroupMemberSplitter.ToString(), userIds);

            grp.MemberPrivilegeIds = String.Join(_GroupMemberSplitter.ToString(), privilegeIds);

            foreach (var userId in _masterConfiguration.Users.Keys)
            {
                if (userIds.Contains(userId))
                {
                    if (!String.IsNullOrEmpty(_masterConfiguration.Users[userId].MemberGroupIds))
                    {
                        var buffer = _masterConfiguration.Users[userId].MemberGroupIds.Split(_MemberIdSplitter).ToList();
                        if(!buffer.Contains(group.Id))
                        {
                            buffer.Add(group.Id);
                            _masterConfiguration.Users[userId].MemberGroupIds = String.Join(_GroupMemberSplitter.ToString(), buffer.ToArray());
                        }
                    }
                    else
                    {
                        _masterConfiguration.Users[userId].MemberGroupIds = group.Id;
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(_masterConfiguration.Users[userId].MemberGroupIds))
                    {
                        var buffer = _masterConfiguration.Users[userId].MemberGroupIds.Split(_GroupMemberSplitter).ToList();
                        if (buffer.Contains(group.Id))
                        {
                            buffer.Remove(group.Id);
                            _masterConfiguration.Users[userId].MemberGroupIds = String.Join(_GroupMemberSplitter.ToString(), buffer.ToArray());
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Creates an user.
        /// </summary>
        /// <param name="user">User instance to create</param>
        /// <param name="groupIds">Group's to associate with the group.</param>
        /// <returns>true if success. Else false</returns>
        public bool CreateUser(User user, HashSet<string> groupIds)
        {
            bool status = true;

            user.MemberGroupIds = string.Join(_GroupMemberSplitter.ToString(), groupIds);

            user.Id = WELDATECUniqueIDGen.GetUniqueID().ToString();

            _masterConfiguration.Users.Add(user.Id, user);

            var groups = _masterConfiguration.Groups.Where(g => groupIds.Contains(g.Key));

            foreach (var group in groups)
            {
                if (String.IsNullOrEmpty(group.Value.MemberUserIds))
                {
                    group.Value.MemberUserIds += user.Id;
                }
                else
                {
                    group.Value.MemberUserIds += _GroupMemberSplitter.ToString() + user.Id;
                }
            }

            return status;
        }

        /// <summary>
        /// Removes a group.
        /// </summary>
        /// <param name="groupId">Group Id to remove</param>
        /// <returns>true if success. Else false</returns>
        public bool RemoveGroup(string groupId)
        {
            bool status = false;

            if (_masterConfiguration.Groups.ContainsKey(groupId))
            {
                Group tempGroup = _masterConfiguration.Groups[groupId];
                string[] tempGroupMemberUserIds = null;

                if (!string.IsNullOrEmpty(tempGroup.MemberUserIds))
                {
                    tempGroupMemberUserIds = tempGroup.MemberUserIds.Split(_MemberIdSplitter);
                }

                status = _masterConfiguration.Groups.Remove(groupId);

                if (tempGroupMemberUserIds != null)
                {
                    foreach (string userId in tempGroupMemberUserIds)
                    {
                        string[] Groups = null;
                        if (_masterConfiguration.Users.ContainsKey(userId))
                        {
                            Groups = _masterConfiguration.Users[userId].MemberGroupIds.Split(_MemberIdSplitter);

                            List<string> oGroupBuffer = null;

                            if (Groups != null)
                            {
                                oGroupBuffer = new List<string>(Groups);
                            }
                            else
                            {
                                oGroupBuffer = new List<string>();
                            }

                            for (int iLP = 0; iLP < oGroupBuffer.Count(); iLP++)
                            {
                                if (oGroupBuffer[iLP] == groupId)
                                {
                                    oGroupBuffer.RemoveAt(iLP);
                                    break;
                                }
                            }

                            _masterConfiguration.Users[userId].MemberGroupIds = string.Join(_GroupMemberSplitter.ToString(), oGroupBuffer);
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Delete an user
        /// </summary>
        /// <param name="userId">user id to remove</param>
        /// <returns>true if success. Else false</returns>
        public bool RemoveUser(string userId)
        {
            bool status = false;

            if (_masterConfiguration.Users.ContainsKey(userId))
            {
                var user = _masterConfiguration.Users[userId];

                if (_masterConfiguration.Users.Remove(userId))
                {
                    status = true;

                    if (!String.IsNullOrEmpty(user.MemberGroupIds))
                    {
                        var groupIds = user.MemberGroupIds.Split(_GroupMemberSplitter);

                        // remove the user from the member groups
                        foreach (var groupId in groupIds)
                        {
                            string[] Users = _masterConfiguration.Groups[groupId].MemberUserIds.Split(_GroupMemberSplitter);

                            List<string> oUserBuffer = null;

                            if (Users != null)
                            {
                                oUserBuffer = new List<string>(Users);
                            }
                            else
                            {
                                oUserBuffer = new List<string>();
                            }

                            for (int iLP = 0; iLP < oUserBuffer.Count(); iLP++)
                            {
                                if (oUserBuffer[iLP] == userId)
                                {
                                    oUserBuffer.RemoveAt(iLP);
                                    break;
                                }
                            }

                            _masterConfiguration.Groups[groupId].MemberUserIds = string.Join(_GroupMemberSplitter.ToString(), oUserBuffer);
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Updates the user instance.
        /// </summary>
        /// <param name="user">User detail to update</param>
        /// <param name="groupIds">Group id's to update</param>
        /// <returns>true if success. Else false</returns>
        public bool UpdateUser(User user, HashSet<string> groupIds)
        {
            bool status = true;

            User userBuffer = _masterConfiguration.Users[user.Id];

            userBuffer.Name = user.Name;

            userBuffer.Password = user.Password;

            userBuffer.MemberGroupIds = string.Join(_GroupMemberSplitter.ToString(), groupIds);

            foreach (var groupId in _masterConfiguration.Groups.Keys)
            {
                if (groupIds.Contains(groupId))
                {
                    if (!String.IsNullOrEmpty(_masterConfiguration.Groups[groupId].MemberUserIds))
                    {
                        var buffer = _masterConfiguration.Groups[groupId].MemberUserIds.Split(_MemberIdSplitter).ToList();
                        if(!buffer.Contains(user.Id))
                        {
                            buffer.Add(user.Id);
                            _masterConfiguration.Groups[groupId].MemberUserIds = String.Join(_GroupMemberSplitter.ToString(), buffer.ToArray());
                        }
                    }
                    else
                    {
                        _masterConfiguration.Groups[groupId].MemberUserIds = user.Id;
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(_masterConfiguration.Groups[groupId].MemberUserIds))
                    {
                        var buffer = _masterConfiguration.Groups[groupId].MemberUserIds.Split(_MemberIdSplitter).ToList();
                        if (buffer.Contains(user.Id))
                        {
                            buffer.Remove(user.Id);
                            _masterConfiguration.Groups[groupId].MemberUserIds = String.Join(_GroupMemberSplitter.ToString(), buffer.ToArray());
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Disposes the entire object
        /// </summary>
        public void Dispose()
        {
             UnInitialize();
        }

        /// <summary>
        /// Returns the list of groups available for user.
        /// </summary>
        /// <returns>Dictionary of Groups with Key GroupID and Value group instance</returns>
        public Dictionary<string, Group> GetAllGroups()
        {
            return _masterConfiguration.Groups;
        }

        /// <summary>
        /// Returns the privileges
        /// </summary>
        /// <returns>Dictionary of Privileges with key privilege id and value privilege instance</returns>
        public Dictionary<string, Privilege> GetAllPrivileges()
        {
            return _privilegeList.Privileges;
        }

        /// <summary>
        /// Returns the list of privileges specific to group
        /// </summary>
        /// <param name="groupId">Group ID</param>
        /// <returns>Dictionary of Privileges with key privilege id and value privilege instance</returns>
        public Dictionary<string, Privilege> GetPrivileges(string groupId)
        {
            string[] oCollection = null;

            if (_masterConfiguration.Groups.ContainsKey(groupId))
            {
                string data = _masterConfiguration.Groups[groupId].MemberPrivilegeIds;
                oCollection = data.Split(_GroupMemberSplitter);
            }

            IEnumerable<KeyValuePair<string, Privilege>> privileges = null;

            if (oCollection != null)
            {
                privileges = from b in _privilegeList.Privileges where oCollection.Contains(b.Key) select b;
            }

            return privileges == null ? null : privileges.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Returns the user from given userid
        /// </summary>
        /// <param name="userId">user id to get details</param>
        /// <returns>User instance</returns>
        public User GetUserFromUserId(string userId)
        {
            User user = null;

            if (_masterConfiguration.Users.ContainsKey(userId))
            {
                user = _masterConfiguration.Users[userId];
            }

            return user;
        }

        /// <summary>
        /// Returns the list of groups under the selected user
        /// </summary>
        /// <param name="userId">user id to get details</param>
        /// <returns>Dictionary of Groups with Key GroupID and Value group instance</returns>
        public Dictionary<string, Group> GetGroups(string userId)
        {
            Dictionary<string, Group> groups = null;

            string[] oCollection = null;

            if (_masterConfiguration.Users.ContainsKey(userId))
            {
                var user = _masterConfiguration.Users[userId];

                if (!string.IsNullOrEmpty(user.MemberGroupIds))
                {
                    oCollection = user.MemberGroupIds.Split(_MemberIdSplitter);

                    groups = _masterConfiguration.Groups.Where(kvp => oCollection.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                }
            }

            return groups;
        }

        /// <summary>
        /// Returns the list of groups under the user
        /// </summary>
        /// <param name="userId">user id</param>
        /// <returns></returns>
        public Dictionary<string, Group> GetAvailableGroups(string userId)
        {
            // To retrieve those groups which are not mapped to a user, we first need to get the 
            // list of all the groups. From this list we then remove those groups that are associated 
            // with the user, thus leaving us with the resultant list.

            Dictionary<string, Group> availableGroups = null;

            string[] groupIdCollection = null;

            if (_masterConfiguration.Users.ContainsKey(userId))
            {
                var user = _masterConfiguration.Users[userId];

                if (!string.IsNullOrEmpty(user.MemberGroupIds))
                {
                    groupIdCollection = user.MemberGroupIds.Split(_MemberIdSplitter);

                    availableGroups = _masterConfiguration.Groups.Where(kvp => !groupIdCollection.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                }
                else
                {
                    availableGroups = GetAllGroups();
                }
            }

            return availableGroups;
        }

        /// <summary>
        /// Returns the group instance.
        /// </summary>
        /// <param name="groupName">Group Name</param>
        /// <returns>true if group exists. Else false.</returns>
        public bool GroupExists(string groupName)
        {
            bool status = false;
            var groupCol = _masterConfiguration.Groups.Values.Where(g => g.Name == groupName);
            if (groupCol != null && groupCol.Count() > 0)
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Returns the user instance.
        /// </summary>
        /// <param name="UserName">User name</param>
        /// <returns>true if user exists. Else false.</returns>
        public bool UserExists(string UserName)
        {
            bool status = false;
            var userCol = _masterConfiguration.Users.Values.Where(u => u.Name == UserName);
            if (userCol != null && userCol.Count() > 0)
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Returns the list of users under the selected group
        /// </summary>
        /// <param name="groupId">group id to get details</param>
        /// <returns>Dictionary of Groups with Key UserId and Value User instance</returns>
        public Dictionary<string, User> GetUsers(string groupId)
        {
            Dictionary<string, User> users = null;

            string[] oCollection = null;

            if (_masterConfiguration.Groups.ContainsKey(groupId) && !string.IsNullOrEmpty(_masterConfiguration.Groups[groupId].MemberUserIds))
            {
                oCollection = _masterConfiguration.Groups[groupId].MemberUserIds.Split(_MemberIdSplitter);
                users = _masterConfiguration.Users.Where(kvp => oCollection.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            }

            return users;
        }

        /// <summary>
        /// Returns the list of users under the group
        /// </summary>
        /// <param name="groupId">The id of the group</param>
        /// <returns></returns>
        public Dictionary<string, User> GetAvailableUsers(string groupId)
        {
            // To retrieve those users which are not mapped to a group, we first need to get the 
            // list of all the users. From this list we then remove those users that are associated 
            // with the group, thus leaving us with the resultant list.

            Dictionary<string, User> availableUsers = null;

            string[] oCollection = null;

            if (_masterConfiguration.Groups.ContainsKey(groupId))
            {
                if (!string.IsNullOrEmpty(_masterConfiguration.Groups[groupId].MemberUserIds))
                {
                    oCollection = _masterConfiguration.Groups[groupId].MemberUserIds.Split(_MemberIdSplitter);
                    availableUsers = _masterConfiguration.Users.Where(kvp => !oCollection.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                }
                else
                {
                    availableUsers = GetAllUsers();
                }
            }

            return availableUsers;
        }

        /// <summary>
        /// Returns the list of privileges for the selected user
        /// </summary>
        /// <param name="userId">user id</param>
        /// <returns>Dictionary of Privileges with key privilege id and value privilege instance</returns>
        public Dictionary<string, Privilege> GetUserPrivileges(string userId)
        {
            HashSet<string> privilegeIdCollection = new HashSet<string>();

            if (_masterConfiguration.Users.ContainsKey(userId) && !string.IsNullOrEmpty(_masterConfiguration.Users[userId].MemberGroupIds))
            {
                string[] memberGroupIds = _masterConfiguration.Users[userId].MemberGroupIds.Split(_GroupMemberSplitter);

                foreach (var groupId in memberGroupIds)
                {
                    if (_masterConfiguration.Groups.ContainsKey(groupId) && !string.IsNullOrEmpty(_masterConfiguration.Groups[groupId].MemberPrivilegeIds))
                    {
                        string[] memberPrivilegeIds = _masterConfiguration.Groups[groupId].MemberPrivilegeIds.Split(_GroupMemberSplitter);

                        foreach (var item in memberPrivilegeIds)
                        {
                            privilegeIdCollection.Add(item);
                        }
                    }
                }
            }

            return privilegeIdCollection.ToDictionary(privilegeId => privilegeId, privilegeId => _privilegeList.Privileges[privilegeId]);
        }

        /// <summary>
        /// SM Calls this function from Initialize method.
        /// Loads the "User Session" and "Security configuration" details
        /// </summary>
        /// <returns>true, if success. Else false</returns>
        public bool Initialize()
        {
            if (string.IsNullOrEmpty(_securityConfigurationFilePath))
            {
                InitializeBririRioFilePaths();
            }

            bool status = true;

            try
            {
                _privilegesFilePath = WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL);

                _privilegeList = (PrivilegeList)WELDATECSerializer.BinaryDeserialize(_privilegesFilePath);
                _masterConfiguration = (SecurityConfiguration)WELDATECSerializer.BinaryDeserialize(_securityConfigurationFilePath);

                if (File.Exists(_userSessionFilePath))
                {
                    _usersSessions = (UsersSessions)WELDATECSerializer.BinaryDeserialize(_userSessionFilePath);

                    _currentSessionIndex = _usersSessions.CurrentIndex;
                }
                else
                {
                    _usersSessions = new UsersSessions();
                }
            }
            catch (Exception e)
            {
                status = false;
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);

            }

            return status;
        }

        /// <summary>
        /// Initialize with predefined values
        /// </summary>
        /// <returns></returns>
        public bool InitializeBririRio()
        {
            InitializeBririRioFilePaths();
            bool status = true;

            try
            {
                _privilegesFilePath = WELDATECApplicationSettings.GetPLConfigFilePath(SharedSchemaConstants.FILE_NAME_PL, SharedSchemaConstants.REL_PATH_TO_FILE_ON_LOCAL);

                _privilegeList = (PrivilegeList)WELDATECSerializer.BinaryDeserialize(_privilegesFilePath);
                _masterConfiguration = (SecurityConfiguration)WELDATECSerializer.BinaryDeserialize(_securityConfigurationFilePath);

                if (File.Exists(_userSessionFilePath))
                {
                    _usersSessions = (UsersSessions)WELDATECSerializer.BinaryDeserialize(_userSessionFilePath);

                    _currentSessionIndex = _usersSessions.CurrentIndex;
                }
                else
                {
                    _usersSessions = new UsersSessions();
                }
            }
            catch (Exception e)
            {
                status = false;
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);

            }

            return status;
        }

        /// <summary>
        /// Initializes the executor subsystem.
        /// </summary>
        /// <param name="userSessionFilePath">User Session file path</param>
        /// <param name="securityConfigurationFilePath">security Configuration file path</param>
        /// <param name="privilegesFilePath">Privileges file pfath</param>
        /// <returns>true, if success. Else false</returns>
        public bool InitializeExecutorSubsystem(string userSessionFilePath, string securityConfigurationFilePath, string privilegesFilePath)
        {
            _userSessionFilePath = userSessionFilePath;
            _remoteUserSessionFilePath = Path.Combine(Path.GetDirectoryName(userSessionFilePath), "RemoteUsersSessions.bin");
            _securityConfigurationFilePath = securityConfigurationFilePath;
            _privilegesFilePath = privilegesFilePath;

            bool status = true;

            try
            {
                _privilegeList = (PrivilegeList)WELDATECSerializer.BinaryDeserialize(_privilegesFilePath);
                _masterConfiguration = (SecurityConfiguration)WELDATECSerializer.BinaryDeserialize(_securityConfigurationFilePath);

                if (File.Exists(_userSessionFilePath))
                {
                    _usersSessions = (UsersSessions)WELDATECSerializer.BinaryDeserialize(_userSessionFilePath);

                    _currentSessionIndex = _usersSessions.CurrentIndex;
                }
                else
                {
                    _usersSessions = new UsersSessions();
                }

                if (File.Exists(_remoteUserSessionFilePath))
                {
                    _remoteUsersSessions = (RemoteUsersSessions)WELDATECSerializer.BinaryDeserialize(_remoteUserSessionFilePath);

                    _remoteCurrentSessionIndex = _remoteUsersSessions.CurrentIndex;
                }
                else
                {
                    _remoteUsersSessions = new RemoteUsersSessions();
                }
            }
            catch (Exception e)
            {
                status = false;
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, e.Message, e.StackTrace);

            }

            return status;
        }

        /// <summary>
        /// Resets the logoff field to the corresponding user in sessions.
        /// </summary>
        public void Logout()
        {
            if (_activeUser != null)
            {
                SetLogOffDateTime(_activeUser.Id);
                _activeUser = null;
            }
        }

        /// <summary>
        /// Reset the UserSession Login Off field for a user
        /// </summary>
        /// <param name="userId">user ID to set</param>
        private void SetLogOffDateTime(string userId)
        {
            _usersSessions.Sessions[_currentSessionIndex].LogOff = DateTime.Now.ToString();
            WELDATECSerializer.BinarySerialize(_userSessionFilePath, _usersSessions);
        }

        /// <summary>
        /// Saves the latest configuration.
        /// </summary>
        /// <returns>true, if success. Else false</returns>
        public bool Save()
        {
            bool status = true;

            try
            {
                WELDATECSerializer.BinarySerialize(_securityConfigurationFilePath, _masterConfiguration);
            }
            catch (Exception ex)
            {
                status = false;
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }

            return status;
        }

        /// <summary>
        /// Sets the security configuration.
        /// </summary>
        /// <param name="securityConfiguration">Security Configuration instance to set.</param>
        /// <returns>true if success. Else false.</returns>
        public bool SetSecurityConfiguration(SecurityConfiguration securityConfiguration)
        {
            //First clean all user and group object.
            if (!ReferenceEquals(_masterConfiguration, securityConfiguration))
            {
                _masterConfiguration.Groups.Clear();
                _masterConfiguration.Users.Clear();
            }

            _masterConfiguration = securityConfiguration;

            Save();

            return true;
        }

        /// <summary>
        /// Gets the SecurityConfiguration
        /// </summary>
        /// <returns></returns>
        public SecurityConfiguration GetSecurityConfiguration()
        {
            return _masterConfiguration;
        }

        /// <summary>
        /// Gets the user sessions
        /// </summary>
        /// <returns></returns>
        public UsersSessions GetUsersSessions()
        {
            return _usersSessions;
        }

        /// <summary>
        /// Gets the user sessions
        /// </summary>
        /// <returns></returns>
        public RemoteUsersSessions GetRemoteUsersSessions()
        {
            return _remoteUsersSessions;
        }

        /// <summary>
        /// Releases all the memory back to the main pool.
        /// </summary>
        /// <returns>true if success. Else false</returns>
        public bool UnInitialize()
        {
            _privilegeList = null;

            _masterConfiguration = null;

            _usersSessions = null;

            return true;
        }

        /// <summary>
        /// Initializes the user session and security configuration file paths from the settings.
        /// </summary>
        private void InitializeBririRioFilePaths()
        {
            _userSessionFilePath = WELDATECApplicationSettings.GetUserSessionBinFileName();
            _securityConfigurationFilePath = WELDATECApplicationSettings.GetSecurityConfigurationBinFileName();
        }

        #endregion Methods

    }
}
