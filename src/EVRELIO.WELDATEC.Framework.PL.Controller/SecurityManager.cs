using System;
using System.Collections.Generic;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem.Interfaces;
using EVRELIO.WELDATEC.Serializer;

namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Security entry point of the windows: holds the security subsystem (SecurityAgent), the
    /// logged-in user with his privileges, and writes and reads the security settings file (.csetup).
    /// </summary>
    public class SecurityManager
    {
        private static SecurityManager _instance;

        private List<Privileges> _privileges = new List<Privileges>();

        private SecurityManager()
        {
            SecurityAgent = new SecuritySubsystem.Manager.SecurityManager();
            SecurityAgent.InitializeBririRio();
        }

        public static SecurityManager Instance
        {
            get { return _instance ?? (_instance = new SecurityManager()); }
        }

        public ISecurityManager SecurityAgent { get; private set; }

        public User ActiveUser { get; private set; }

        public string ActiveUserName
        {
            get { return ActiveUser == null ? string.Empty : ActiveUser.Name; }
        }

        public bool ValidateUser(string userName, string password)
        {
            bool valid = SecurityAgent.ValidateUser(userName, password);
            UpdateSecurityInformation();
            return valid;
        }

        public User GetActiveUser()
        {
            return ActiveUser;
        }

        public List<Privileges> GetCurrentUserPrivileges()
        {
            return new List<Privileges>(_privileges);
        }

        public bool CheckActiveUserPrivilege(Privileges privilege)
        {
            return _privileges.Contains(privilege);
        }

        /// <summary>
        /// Reads the logged-in user and his privileges again from the security subsystem, after a
        /// login, a logout or a change of users, groups or settings.
        /// </summary>
        public void UpdateSecurityInformation()
        {
            ActiveUser = SecurityAgent.GetActiveUser();
            var privileges = new List<Privileges>();
            if (ActiveUser != null)
            {
                foreach (Privilege privilege in SecurityAgent.GetUserPrivileges(ActiveUser.Id).Values)
                {
                    if (privilege.Name != null && Enum.IsDefined(typeof(Privileges), privilege.Name))
                    {
                        privileges.Add((Privileges)Enum.Parse(typeof(Privileges), privilege.Name));
                    }
                }
            }
            _privileges = privileges;
        }

        public void Logout()
        {
            SecurityAgent.Logout();
            UpdateSecurityInformation();
        }

        /// <summary>
        /// Writes the users and groups to the file as XML.
        /// </summary>
        public void ExportSecurityConfiguration(string filePath)
        {
            WELDATECSerializer.Serialize(SecurityAgent.GetSecurityConfiguration(), filePath);
        }

        /// <summary>
        /// Replaces the users and groups with those of an exported file, and saves them.
        /// </summary>
        public void ImportSecurityConfiguration(string filePath)
        {
            var configuration = (SecurityConfiguration)WELDATECSerializer.DeSerialize(typeof(SecurityConfiguration), filePath);
            SecurityAgent.SetSecurityConfiguration(configuration);
            UpdateSecurityInformation();
        }
    }
}
