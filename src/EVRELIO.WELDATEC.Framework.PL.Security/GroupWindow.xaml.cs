using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;

using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;
using Group = EVRELIO.WELDATEC.SecuritySubsystem.Entities.Group;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
    /// <summary>
    /// This class represents the Group window. 
    /// </summary>
    public partial class GroupWindow : RibbonWindowBase
    {
        #region Member Variables
        #region Private Variables
        //actual group objects.
        private Group Group;

        //new group or not.
        private bool _isNewGroup;

        //result of the last add/update operation.
        private bool _success;

        //datable for privileges.
        private DataTable _privileges = new DataTable();

        //observable collection of users which are members of this group.
        private ObservableCollection<User> _members;

        //observable collection of users which are not members of this group.
        private ObservableCollection<User> _nonMembers;

        //user to move.
        private ObservableCollection<User> _userToMove = new ObservableCollection<User>();
        #endregion
        #endregion

        #region Constructors / Destructors
        /// <summary>
        /// Overloaded constructor which accepts the Group to be edited as parameter
        /// </summary>
        /// <param name="group"></param>
        public GroupWindow(Group group)
        {
            try
            {
                this.InitializeComponent();

                this.Group = group;

                this.NameTextBox.Text = group.Name;

                this.NameTextBox.IsEnabled = false;

                this.DescriptionTextBox.Text = group.Description;

                this.InitPrivileges(group);

                this.ConfigureDataGrid();

                this.UpdateMemberInformation();

                int maxLengthGroupName;
                int.TryParse(ConfigurationManager.AppSettings[StringLookup.bx(238346032)], out maxLengthGroupName);
                int maxLengthGroupDescription;
                int.TryParse(ConfigurationManager.AppSettings[StringLookup.bx(238346010)], out maxLengthGroupDescription);
                this.NameTextBox.MaxLength = maxLengthGroupName;
                this.DescriptionTextBox.MaxLength = maxLengthGroupDescription;

                if (group.Id == StringLookup.bx(238345973))
                {
                    this.PrivilegesDataGrid.Columns[0].Visibility = Visibility.Collapsed;
                }

                if (!SecurityManager.Instance.CheckActiveUserPrivilege(Privileges.SecurityAdministration))
                {
                    this.SaveButton.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public GroupWindow()
        {
            try
            {
                this.InitializeComponent();

                this._isNewGroup = true;

                this.Group = new Group();

                this.InitPrivileges(this.Group);

                this.ConfigureDataGrid();

                this.UpdateMemberInformation();

                int maxLengthGroupName;
                int.TryParse(ConfigurationManager.AppSettings[StringLookup.bx(238346032)], out maxLengthGroupName);
                int maxLengthGroupDescription;
                int.TryParse(ConfigurationManager.AppSettings[StringLookup.bx(238346010)], out maxLengthGroupDescription);
                this.NameTextBox.MaxLength = maxLengthGroupName;
                this.DescriptionTextBox.MaxLength = maxLengthGroupDescription;
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Validate information provided by the user.
        /// </summary>
        /// <returns></returns>
        private bool PrecheckInfo()
        {
            var valid = false;

            //1. Group name of a new group must match the allowed pattern.
            if (this._isNewGroup && !Regex.IsMatch(this.NameTextBox.Text, StringLookup.bx(238345986)))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLookup.bx(238346076)), LocalizationManager.GetString(StringLookup.bx(238346160)), LocalizationManager.GetString(StringLookup.bx(238346133)), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.None);
            }
            //2. Group name of a new group must be unique.
            else if (this._isNewGroup && SecurityManager.Instance.SecurityAgent.GroupExists(this.NameTextBox.Text.Trim()))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLookup.bx(238345965)), LocalizationManager.GetString(StringLookup.bx(238345934)), LocalizationManager.GetString(StringLookup.bx(238346133)), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.None);
            }
            //3. At least one privilege must be selected.
            else if (!this.IsValidPrivilegeList())
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLookup.bx(238344488)), LocalizationManager.GetString(StringLookup.bx(238344458)), LocalizationManager.GetString(StringLookup.bx(238346133)), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.None);
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Send a true if the privilege list is valid, false otherwise.
        /// </summary>
        /// <returns></returns>
        private bool IsValidPrivilegeList()
        {
            var isValidPrivilegeList = false;

            foreach (var row in this._privileges.Rows)
            {
                //1. Find a privilege which is checked.
                isValidPrivilegeList = (bool)((DataRow)row)[StringLookup.bx(238344565)];

                if (isValidPrivilegeList)
                {
                    break;
                }
            }
            //2. Return true if any privilege is checked.
            return isValidPrivilegeList;
        }

        /// <summary>
        /// Configure the data grid.
        /// </summary>
        private void ConfigureDataGrid()
        {
            Binding memberPrivilegesBinding = new Binding();
            memberPrivilegesBinding.Source = this._privileges;

            this.PrivilegesDataGrid.SetBinding(ItemsControl.ItemsSourceProperty, memberPrivilegesBinding);
        }

        /// <summary>
        /// Initialize the privilege datatable.
        /// </summary>
        /// <param name="group"></param>
        private void InitPrivileges(Group group)
        {
            var privileges = SecurityManager.Instance.SecurityAgent.GetAllPrivileges().OrderBy(k => k.Value.Index).ToDictionary(k => k.Value.Name, v => v.Value);

            DataColumn idColumn = new DataColumn(StringLookup.bx(238344545));
            idColumn.DataType = typeof(String);
            this._privileges.Columns.Add(idColumn);

            DataColumn memberColumn = new DataColumn(StringLookup.bx(238344565));
            memberColumn.DataType = typeof(Boolean);
            this._privileges.Columns.Add(memberColumn);

            DataColumn nameColumn = new DataColumn(StringLookup.bx(238344530));
            nameColumn.DataType = typeof(String);
            this._privileges.Columns.Add(nameColumn);

            DataColumn privilegeNameColumn = new DataColumn(StringLookup.bx(238344521));
            nameColumn.DataType = typeof(String);
            this._privileges.Columns.Add(privilegeNameColumn);

            this._privileges.PrimaryKey = new DataColumn[] { idColumn };


            foreach (Privilege priv in privileges.Values)
            { 
                var privRow = this._privileges.NewRow();

                privRow[StringLookup.bx(238344545)] = priv.Id;
                privRow[StringLookup.bx(238344565)] = false;
                privRow[StringLookup.bx(238344530)] = LocalizationManager.GetString(priv.Name);
                privRow[StringLookup.bx(238344521)] = priv.Name;

                this._privileges.Rows.Add(privRow);
            }

            if (String.Compare(group.Id, null, true) != 0)
            {
                this.MarkGroupsPrivilege(group);
            }
        }

        /// <summary>
        /// Checks the group's privilege in the privilege datatable.
        /// </summary>
        /// <param name="group"></param>
        private void MarkGroupsPrivilege(Group group)
        {
            string privilegeIds = group.MemberPrivilegeIds;
            if (!String.IsNullOrEmpty(privilegeIds))
            {
                string[] ids = privilegeIds.Split(new char[] { ',' });
                foreach (string id in ids)
                {
                    var row = this._privileges.Rows.Find(id);
                    if (row != null)
                    {
                        row[StringLookup.bx(238344565)] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Add a new group.
        /// </summary>
        /// <returns>Whether group creation is successful.</returns>
        private bool AddNewGroup()
        {
            this._success = true;

            Group group = new Group();
            group.Name = this.NameTextBox.Text.Trim();
            group.Description = this.DescriptionTextBox.Text;

            //Construct the member privilege ids and member ids.
            HashSet<string> memberPrivilegeIds = this.GetMemberPrivilegeIds();
            HashSet<string> memberIds = new HashSet<string>(this._members.Select(x => x.Id));

            this.Cursor = Cursors.Wait;

            //Add the group.
            SecurityManager.Instance.SecurityAgent.CreateGroup(group, memberPrivilegeIds, memberIds);
            SecurityManager.Instance.SecurityAgent.Save();

            return this._success;
        }

        /// <summary>
        /// Update group information.
        /// </summary>
        /// <returns>Whether group updation is successful.</returns>
        private bool UpdateGroup()
        {
            this._success = true;

            this.Group.Name = this.NameTextBox.Text.Trim();
            this.Group.Description = this.DescriptionTextBox.Text;

            //Construct the member privilege ids and member ids.
            HashSet<string> memberPrivilegeIds = this.GetMemberPrivilegeIds();
            HashSet<string> memberIds = new HashSet<string>(this._members.Select(x => x.Id));

            this.Cursor = Cursors.Wait;

            //Update the group.
            SecurityManager.Instance.SecurityAgent.UpdateGroup(this.Group, memberPrivilegeIds, memberIds);
            SecurityManager.Instance.SecurityAgent.Save();

            return this._success;
        }

        /// <summary>
        /// Return member privilege ids.
        /// </summary>
        /// <returns></returns>
        private HashSet<string> GetMemberPrivilegeIds()
        {
            var memberPrivIds = new HashSet<string>();
            foreach (DataRow row in this._privileges.Rows)
            {
                if ((bool)row[StringLookup.bx(238344565)])
                {
                    memberPrivIds.Add((string)row[StringLookup.bx(238344545)]);
                }
            }
            return memberPrivIds;
        }


        /// <summary>
        /// Update member and non-member user information.
        /// </summary>
        private void UpdateMemberInformation()
        {
            if (!String.IsNullOrEmpty(Group.Id))
            {
                var memberUsers = SecurityManager.Instance.SecurityAgent.GetUsers(Group.Id);

                if (memberUsers != null)
                {
                    this._members = new ObservableCollection<User>(memberUsers.Values);
                    this.MemberUsersGrid.ItemsSource = this._members;
                }
                else
                {
                    this._members = new ObservableCollection<User>();
                }

                this.MemberUsersGrid.ItemsSource = this._members;

                var nonMemberUsers = SecurityManager.Instance.SecurityAgent.GetAvailableUsers(Group.Id);
                if (nonMemberUsers != null)
                {
                    this._nonMembers = new ObservableCollection<User>(nonMemberUsers.Values);
                    this.AvailableUsersGrid.ItemsSource = this._nonMembers;
                }
                else
                {
                    this._nonMembers = new ObservableCollection<User>();
                }
            }
            else
            {
                var nonMemberUsers = SecurityManager.Instance.SecurityAgent.GetAllUsers();
                if (nonMemberUsers != null)
                {
                    this._nonMembers = new ObservableCollection<User>(nonMemberUsers.Values);
                }
                else
                {
                    this._nonMembers = new ObservableCollection<User>();
                }
                this._members = new ObservableCollection<User>();
            }

            this.AvailableUsersGrid.ItemsSource = this._nonMembers;
            this.MemberUsersGrid.ItemsSource = this._members;
        }

        /// <summary>
        /// Validates whether security administrators role is chosen in user-group association.
        /// </summary>
        /// <returns></returns>
        private bool IsSecurityAdminsRoleSelected()
        {
            var securitySelected = false;

            var user = SecurityManager.Instance.ActiveUser;

            if (user!=null && !String.IsNullOrEmpty(user.MemberGroupIds))
            {
                var groupIds = user.MemberGroupIds.Split(new char[] { ',' }).ToList();

                if (!String.IsNullOrEmpty(user.MemberGroupIds) && groupIds.Contains(StringLookup.bx(238345973)))
                {
                    securitySelected = true;
                }
            }

            return securitySelected;
        }

        /// <summary>
        /// Adds the selected non-members to the member group.
        /// </summary>
        private void AddSelectedNonMembersToGroup()
        {
            //Remove the users from the non-member group list and add them to the member group list.
            this._userToMove = new ObservableCollection<User>();
            var selectedUsers = this.AvailableUsersGrid.SelectedItems.Count;
            for (var i = 0; i < selectedUsers; i++)
            {
                this._userToMove.Add(this.AvailableUsersGrid.SelectedItems[i] as User);
            }

            foreach (var user in this._userToMove)
            {
                this._nonMembers.Remove(user);
                this._members.Add(user);
            }
        }

        /// <summary>
        /// Removes the selected members from the member group.
        /// </summary>
        private void RemoveSelectedMembersFromGroup()
        {
            //Remove the users from the member group and add them to the non-member group.
            this._userToMove = new ObservableCollection<User>();
            var selectedUsers = this.MemberUsersGrid.SelectedItems.Count;
            for (var i = 0; i < selectedUsers; i++)
            {
                this._userToMove.Add(this.MemberUsersGrid.SelectedItems[i] as User);
            }

            foreach (var user in this._userToMove)
            {
                this._members.Remove(user);
                this._nonMembers.Add(user);
            }
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// This function is called when the OK button is clicked. It calls the appropriate functions to perform add/update operation based on whether the dialog is for 
        /// creating a new group or editing an existing group.
        /// </summary>
        /// <param name="sender"> Refers to the OK button.</param>
        /// <param name="e"> Parameters for the Okay button click event. </param>
        private void OnOKButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!this.PrecheckInfo())
                {
                    return;
                }

                if (this._isNewGroup == true)
                {
                    this.AddNewGroup();
                }
                else
                {
                    this.UpdateGroup();
                }

                SecurityManager.Instance.UpdateSecurityInformation();
                this.Close();
            }
            catch (Exception ex)
            {
                this.Cursor = null;
                PlatformDiagnosticLogger.Instance.Logger.Critical(StringLookup.bx(238345262), StringLookup.bx(238344639) + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString(StringLookup.bx(238345311)), ex.Message, LocalizationManager.GetString(StringLookup.bx(238344583)), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.None);
            }
        }

        /// <summary>
        /// This function moves the selected members to the non-members group, unless the administrator user would be removed from the administrators group.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToNonMemberButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                var adminSelected = false;
                this.IsSecurityAdminsRoleSelected();
                foreach (var item in this.MemberUsersGrid.SelectedItems)
                {
                    if (((User)item).Id == StringLookup.bx(238345973))
                    {
                        adminSelected = true;
                        break;
                    }
                }

                if (adminSelected && !string.IsNullOrEmpty(this.Group.Name) && this.Group.Name.Equals(StringLookup.bx(238344684)))
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLookup.bx(238344657)), LocalizationManager.GetString(StringLookup.bx(238346133)), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.None);
                }
                else
                {
                    this.RemoveSelectedMembersFromGroup();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function moves the selected non-members to the member group.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToMemberButtonClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.AddSelectedNonMembersToGroup();             
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This function closes the dialog called when cancel button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelButtonClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void txtGroupName_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void PrivilegeCheckBox_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Command Binding EventHandlers

        /// <summary>
        /// This function is called when user hits F1. Call to the F1 help.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowTopic(StringLookup.bx(238344243));
        }
        #endregion
    }
}
