using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;

using System.Linq;
using System.Globalization;

using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.SecuritySubsystem;
using Controls = EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.Localization;
using Group = EVRELIO.WELDATEC.SecuritySubsystem.Entities.Group;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
	#region UserWindow.xaml

	/// <summary>
	/// Interaction logic for UserWindow.xaml
	/// </summary>
	public partial class UserWindow : EVRELIO.WELDATEC.Controls.RibbonWindowBase, INotifyPropertyChanged
	{
		#region Data Members

		/// <summary>
		/// Holds the create mode.
		/// </summary>
		private bool isCreateMode = false;

		/// <summary>
		/// Holds the user.
		/// </summary>
		private User user = null;

		/// <summary>
		/// Group collection pertaining to the user.
		/// </summary>
		private ObservableCollection<Group> groupCollection = null;

		/// <summary>
		/// Group collection to be shown in available groups on UserWindow.
		/// </summary>
		private ObservableCollection<Group> availableGroupCollection = null;

		/// <summary>
		/// Group collection pertaining to the user.
		/// </summary>
		private ObservableCollection<Group> tempCollection = null;

		/// <summary>
		/// holds the value of flag
		/// </summary>
		private bool isChecked = false;

		/// <summary>
		/// holds the value of Dictionary<string, Group> groups
		/// </summary>
		private Dictionary<string, Group> groups = null;

		/// <summary>
		/// variable to store the status for privilege check
		/// </summary>
		private bool hasPriviledge = false;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the UserWindow class.
		/// </summary>
		public UserWindow()
		{
			this.InitializeComponent();
			SubscibeEvents();
			isCreateMode = true;
			HasPriviledge = true;
			Dictionary<string, Group> allGroups = SecurityManager.Instance.SecurityAgent.GetAllGroups();
			if (allGroups != null)
			{
				availableGroupCollection = new ObservableCollection<Group>(allGroups.Values);
			}
			else
			{
				availableGroupCollection = new ObservableCollection<Group>();
			}

			groupsGrid.ItemsSource = availableGroupCollection;
			Dictionary<string, Group> allGroup = SecurityManager.Instance.SecurityAgent.GetAllGroups();
			tempCollection = allGroup != null ? new ObservableCollection<Group>(allGroup.Values) : new ObservableCollection<Group>();
			groupCollection = new ObservableCollection<Group>();
			RegisterEscapeCommand();

			// Check if config has maxlength defined
			int maxlength = 0;
			int.TryParse(ConfigurationManager.AppSettings["MaxPasswordLength"], out maxlength);
			this.nameBox.MaxLength = maxlength;
			this.passwordBox.MaxLength = maxlength;
			this.confirmPasswordBox.MaxLength = maxlength;
			this.ShowOrHideCapsLockNotification();
		}

		/// <summary>
		/// Initializes a new instance of the UserWindow class.
		/// </summary>
		/// <param name="user">User object to be shown on UI.</param>
		public UserWindow(User user)
		{
			this.user = user;
			this.groups = SecurityManager.Instance.SecurityAgent.GetGroups(this.user.Id);
			HasPriviledge = true;
			this.InitializeComponent();
			this.SubscibeEvents();
			{
				Dictionary<string, Group> allGroups = SecurityManager.Instance.SecurityAgent.GetAllGroups();
				if (allGroups != null)
				{
					availableGroupCollection = new ObservableCollection<Group>(allGroups.Values);
				}
				else
				{
					availableGroupCollection = new ObservableCollection<Group>();
				}

				groupsGrid.ItemsSource = availableGroupCollection;
				if (user.Name == "dmadmin")
				{
					HasPriviledge = false;
				}
			}


			int maxlength;
			int.TryParse(ConfigurationManager.AppSettings["MaxPasswordLength"], out maxlength);
			this.nameBox.MaxLength = maxlength;
			this.passwordBox.MaxLength = maxlength;
			this.confirmPasswordBox.MaxLength = maxlength;
			this.StartUpSetting(user);

			// Check if current user has priveledeg or not.
			if (!SecurityManager.Instance.CheckActiveUserPrivilege(Privileges.SetUnsetPassword))
			{
				HasPriviledge = false;
				this.saveButton.IsEnabled = false;
			}

			RegisterEscapeCommand();
			this.ShowOrHideCapsLockNotification();
		}

		#endregion

		#region Properties

		public bool HasPriviledge
		{
			get { return hasPriviledge; }
			set { NotifyPropertyChanged<bool>(ref this.hasPriviledge, value, "HasPriviledge"); }
		}

		#endregion



		#region Methods

		private void SubscibeEvents()
		{
			this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(ShowOrHideCapsLockNotification);
		}


		/// <summary>
		/// This method binds the properties of userlst in to userwindow page.
		/// </summary>
		/// <param name="user">passing the username.</param>
		private void StartUpSetting(User user)
		{
			this.nameBox.Text = user.Name;
			this.nameBox.IsEnabled = false;
			this.passwordBox.Password = user.Password;
			this.confirmPasswordBox.Password = user.Password;
			Dictionary<string, Group> group = SecurityManager.Instance.SecurityAgent.GetGroups(user.Id);
			if (group != null)
			{
				groupCollection = new ObservableCollection<Group>(group.Values);
			}
			else
			{
				groupCollection = new ObservableCollection<Group>();
			}

			// Updating the available group collection also
			Dictionary<string, Group> availGroup = SecurityManager.Instance.SecurityAgent.GetAvailableGroups(user.Id);
			tempCollection = new ObservableCollection<Group>(availGroup.Values);
		}

		private void ShowOrHideCapsLockNotification()
		{
			if (System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock))
			{
				this.capsLockWarning.Visibility = System.Windows.Visibility.Visible;
				this.capsLockWarning.Text = LocalizationManager.GetString("msgWarningCapsClock");
			}
			else
			{
				this.capsLockWarning.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		/// <summary>
		/// Save user Information and assigned role when isCreateMode is true.
		/// </summary>
		/// <returns>True if save operation is success; otherwise false.</returns>
		private bool SaveCreateMode()
		{
			var grupIds = new HashSet<string>(this.groupCollection.Select(g => g.Id));
			if (grupIds.Count > 0)
			{
				User tempUser = new User();
				tempUser.Name = this.nameBox.Text.Trim();
				tempUser.Password = this.passwordBox.Password;
				SecurityManager.Instance.SecurityAgent.CreateUser(tempUser, grupIds);

				return true;
			}
			else
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgUserNotAssigned"), LocalizationManager.GetString("user"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
				return false;
			}
		}

		/// <summary>
		/// Save user Information and assigned role when isCreateMode is false.
		/// </summary>
		/// <returns> A <see cref="bool"/> type where true indicates the save operation is success; otherwise false.</returns>
		private bool SaveEditMode()
		{
			var groupIds = new HashSet<string>(this.groupCollection.Select(g => g.Id));
			if (groupIds.Count > 0)
			{
				this.user.Name = this.nameBox.Text.Trim();
				this.user.Password = this.passwordBox.Password;
				SecurityManager.Instance.SecurityAgent.UpdateUser(this.user, groupIds);
				if (this.user.Id == SecurityManager.Instance.ActiveUser.Id)
				{
					SecurityManager.Instance.UpdateSecurityInformation();
				}

				return true;
			}
			else
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgUserNotAssigned"), LocalizationManager.GetString("user"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
				return false;
			}
		}

		/// <summary>
		/// Validate user before saving information.
		/// </summary>
		/// <returns> A <see cref="bool"/> type where false indicates the validation fails; otherwise true.</returns>
		private bool ValidateUser()
		{
			bool status = false;
			if (this.isCreateMode && !Regex.IsMatch(this.nameBox.Text, @"^[a-zA-Z][a-z0-9_A-Z]*$"))
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("WrongUserNameFormat"), LocalizationManager.GetString("ValidationFailed"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
			}
			else if (this.isCreateMode && SecurityManager.Instance.SecurityAgent.UserExists(this.nameBox.Text.Trim()))
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgUserNameExists"), LocalizationManager.GetString("msgUserAlreadyExists"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
			}
			else if (string.IsNullOrEmpty(this.passwordBox.Password.Trim()) || string.IsNullOrWhiteSpace(this.passwordBox.Password.Trim()))
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgPasswordNull"), LocalizationManager.GetString("msgEnterPasswordTitle"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
			}
			else if (string.Compare(this.passwordBox.Password, this.confirmPasswordBox.Password, false, CultureInfo.InvariantCulture) != 0)
			{
				Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgConfirmPasswordNotMatch"), LocalizationManager.GetString("msgEnterPasswordTitle"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);
			}
			else
			{
				status = true;
			}

			return status;
		}

		/// <summary>
		/// private method for checking if wur role has admin privileges or not
		/// </summary>
		/// <returns>a bool value</returns>
		private bool CheckIsLoggedinUserHasAdminPrevilages()
		{
			bool flag = false;

			// Check whether SU has admin privileges or not
			User currentUser = SecurityManager.Instance.ActiveUser;
			if (currentUser != null && !string.IsNullOrEmpty(currentUser.MemberGroupIds))
			{
				string[] groupIds = currentUser.MemberGroupIds.Split(',');

				if (groupIds != null && groupIds.Length > 0)
				{
					if (groupIds.Contains("dmadmin"))
					{

						flag = true;
					}
				}
			}

			return flag;
		}

		/// <summary>
		/// Remove selected items from group collection.
		/// </summary>
		private void RemoveFromGroup()
		{
			Group group = new Group();

			// Object Group, which is to be removed from groupCollection.
			group = this.groupsGrid.SelectedItem as Group;
			if (this.groupCollection.Contains(group))
			{
				this.groupCollection.Remove(group);
			}
		}

		#endregion

		#region Methods [Public]

		/// <summary>
		/// Binds the availableGroups data to availablegroup list box.
		/// </summary>
		/// <param name="availableGroupCollection">holds the collection to be bound with groupsGrid.</param>
		public void BindAvailableGroups(ObservableCollection<Group> availableGroupCollection)
		{
			this.groupsGrid.ItemsSource = availableGroupCollection;
		}

		#endregion

		#region Event Handlers [Private]

		/// <summary>
		/// Handler method for Apply command.
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event argument</param>
		private void btnApply_Executed(object sender, RoutedEventArgs e)
		{
			try
			{
				bool isValidUser = this.ValidateUser();
				this.ShowOrHideCapsLockNotification();

				if (!isValidUser)
				{
					return;
				}

				bool canClose = true;
				if (this.isCreateMode)
				{
					canClose = this.SaveCreateMode();
				}
				else
				{
					canClose = this.SaveEditMode();
				}

				///// save modified or created user info in connected security manager cpabilities source.
				SecurityManager.Instance.SecurityAgent.Save();

				if (canClose)
				{
					this.Close();
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);

			}
		}

		/// <summary>
		/// Handler method for Cancel command.
		/// </summary>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		/// <param name="sender">sender object</param>
		private void btnCancel_Executed(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles the PreviewKeyDown event to detect if the user toggles the caps lock key while typing.
		/// </summary>
		/// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
		/// <param name="sender">sender object</param>
		private void ShowOrHideCapsLockNotification(object sender, System.Windows.Input.KeyEventArgs e)
		{
			this.ShowOrHideCapsLockNotification();
		}

		/// <summary>
		/// Handler method for Help Command.
		/// </summary>
		/// <param name="sender">The Sender Object</param>
		/// <param name="e">The event arguments.</param>
		private void CommandBinding_Executed(Object sender, ExecutedRoutedEventArgs e)
		{
			Controls.WELDATECHelpProvider.ShowTopic(HelpIDs.UserWindowAddUser);
		}

		/// <summary>
		/// Handler event for checkbox Checked event.
		/// </summary>
		/// <param name="sender">The Sender Object</param>
		/// <param name="e">The event arguments.</param>
		private void CheckBox_LLBCheck(object sender, RoutedEventArgs e)
		{
			try
			{
				// To Check whether the dmadmin privilege is not removed
				Group group = new Group();
				CheckBox rowBox = sender as CheckBox;
				group = rowBox != null && rowBox.Tag != null ? this.groupsGrid.Items.OfType<Group>().FirstOrDefault(g => g.Id == rowBox.Tag.ToString()) : this.groupsGrid.SelectedItem as Group;

				CheckBox checkBox = sender as CheckBox;
				if (checkBox != null)
				{
					if (!checkBox.IsEnabled)
					{
						return;
					}
				}

				bool isGroup = false;
				bool hasAdmin = CheckIsLoggedinUserHasAdminPrevilages();
				if (group.Id == "dmadmin")
				{
					isGroup = true;
				}

				if (isGroup & hasAdmin)
				{
					if (!this.groupCollection.Contains(group))
					{
						this.groupCollection.Add(group);
					}
				}
				else if (!isGroup)
				{
					if (!this.groupCollection.Contains(group))
					{
						this.groupCollection.Add(group);
					}
				}
				else
				{
					Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgCantRemoveDmAdmin"), LocalizationManager.GetString("msgUserDinEncomGrp"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);

					// Revert the checkbox state without raising the handler again.
					checkBox.Unchecked -= new RoutedEventHandler(this.CheckBox_LLBUnCheck);
					checkBox.IsChecked = false;
					checkBox.Unchecked += this.CheckBox_LLBUnCheck;
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
			}
		}

		/// <summary>
		/// Handler event for checkbox uncheck event.
		/// </summary>
		/// <param name="sender">The Sender Object</param>
		/// <param name="e">The event arguments.</param>
		private void CheckBox_LLBUnCheck(object sender, RoutedEventArgs e)
		{
			try
			{
				CheckBox checkBox = sender as CheckBox;
				if (checkBox != null)
				{
					if (!checkBox.IsEnabled)
					{
						return;
					}
				}

				// To Check whether the dmadmin privilege is not removed
				bool isGroup = false;
				bool hasAdmin = CheckIsLoggedinUserHasAdminPrevilages();
				if (checkBox != null && checkBox.Tag != null)
				{
					this.groupsGrid.SelectedItem = this.groupsGrid.Items.OfType<Group>().FirstOrDefault(g => g.Id == checkBox.Tag.ToString());
				}

				foreach (Group grp in this.groupsGrid.SelectedItems)
				{
					if (grp.Id == "dmadmin")
					{
						isGroup = true;
					}
				}

				if (isGroup & hasAdmin)
				{
					this.RemoveFromGroup();
				}
				else if (!isGroup)
				{
					this.RemoveFromGroup();
				}
				else
				{
					Controls.EMDPMessageBox.ShowMessage(LocalizationManager.GetString("msgCantRemoveDmAdmin"), LocalizationManager.GetString("msgUserDinEncomGrp"), LocalizationManager.GetString("btnOk"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button2);

					// Revert the checkbox state without raising the handler again.
					checkBox.Checked -= new RoutedEventHandler(this.CheckBox_LLBCheck);
					checkBox.IsChecked = true;
					checkBox.Checked += this.CheckBox_LLBCheck;
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
			}
		}

		/// <summary>
		/// this is the private event for Checkboxloaded method that is used to set checkbox checked or uncheked based on wheteher it is for create or for edit mode.
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event argument</param>
		private void Checkbox_Loaded(object sender, RoutedEventArgs e)
		{
			if (user != null)
			{
				if (!this.isChecked)
				{
					return;
				}

				var cbx = sender as CheckBox;
				if (cbx != null)
				{
					var group = cbx.Tag.ToString();
					if (this.groups != null)
					{
						if ((this.groups.Values.Where(i => i.Id == group)).Count() > 0)
						{
							cbx.Checked -= new RoutedEventHandler(this.CheckBox_LLBCheck);
							cbx.IsChecked = true;
							cbx.Checked += this.CheckBox_LLBCheck;
						}
					}
				}
			}
		}

		/// <summary>
		/// this method is private method for assigning the flag for checkbox checked event.
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">event argument</param>
		private void UserWindow_Loaded(object sender, RoutedEventArgs e)
		{
			this.isChecked = true;
		}

		/// <summary>
		/// Selects the row whose check box gets the focus, so that the check handlers act on its group.
		/// </summary>
		/// <param name="sender">the focused row</param>
		/// <param name="e">event argument</param>
		private void DataGridRow_GotFocus(object sender, RoutedEventArgs e)
		{
			((DataGridRow)sender).IsSelected = true;
		}

		#endregion

		#region InotifyPropertyChanged

		/// <summary>
		/// Event emanating when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notify PropertyChanged event for bindings
		/// </summary>
		public void NotifyPropertyChanged<T>(ref T field, T value, string propertyName)
		{
			if (!object.Equals(field, value))
			{
				field = value;
				if (this.PropertyChanged != null)
				{
					this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		#endregion


	}

	#endregion
}
