using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using EVRELIO.WELDATEC.SecuritySubsystem.Entities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : RibbonWindowBase
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether this login is an autologin operation. 
        /// </summary>
        private bool isAutoLogin = false;

        /// <summary>
        /// Gets or sets a value indicating whether this login is an autologin operation. 
        /// </summary>
        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// This is the Constructor for LoginWindow Class
        /// </summary>
        public LoginWindow()
        {
            InitializeComponent();
            AttachEvents();
        }

        /// <summary>
        /// This is the Constructor for LoginWindow Class
        /// </summary>
        /// <param name="isAutoLogin">Whether this login is an autologin operation</param>
        public LoginWindow(bool isAutoLogin)
        {
            InitializeComponent();
            this.IsAutoLogin = isAutoLogin;
            userNameTextBox.Text = SecurityManager.Instance.ActiveUserName;
            if (IsAutoLogin)
            {
                cancelButton.IsEnabled = false;
            }

            AttachEvents();
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///Attach Events
        /// </summary>
        private void AttachEvents()
        {
            CheckCapsLock();
            this.PreviewKeyDown += new KeyEventHandler(Window_KeyDown);
            DataContext = LicenseManager.Instance;
        }

        /// <summary>
        /// Gets the user name.
        /// </summary>
        /// <returns>User Name</returns>
        private string GetUserName()
        {
            string userName = string.Empty;
            try
            {
                UsersSessions usersSessions = SecurityManager.Instance.SecurityAgent.GetUsersSessions();
                if (usersSessions.Sessions.Count != 0)
                {
                    userName = usersSessions.Sessions[usersSessions.CurrentIndex - 1].UserName;
                }
            }
            catch (Exception exp)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error("ExceptionsGood", "User name validation failed " + exp.Message, exp.StackTrace);
            }

            return userName;
        }

        /// <summary>
        /// Users the name validation.
        /// </summary>
        /// <returns>true if valid else false</returns>
        private bool UserNameValidation()
        {
            bool returnStatus = false;
            if (string.IsNullOrEmpty(userNameTextBox.Text.Trim()) || string.IsNullOrWhiteSpace(userNameTextBox.Text.Trim()))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.EnterUserNameText),
                    LocalizationManager.GetString(StringResources.UserNameEmptyMessage), LocalizationManager.GetString(StringResources.Login), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);
                userNameTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(passwordBox.Password) || string.IsNullOrWhiteSpace(passwordBox.Password))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.EnterPasswordText),
                    LocalizationManager.GetString(StringResources.PasswordEmpty), LocalizationManager.GetString(StringResources.Login), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);

                passwordBox.Password = string.Empty;
                passwordBox.Focus();
            }
            else if (!SecurityManager.Instance.ValidateUser(userNameTextBox.Text, passwordBox.Password))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.Loginfailed),
                LocalizationManager.GetString(StringResources.InvalidUserNamePassword),
                LocalizationManager.GetString(StringResources.Login),
                MessageBoxButtons.OK,
                MessageBoxImage.Error, this);

                passwordBox.Password = string.Empty;
                passwordBox.Focus();
            }
            else
            {
                Dictionary<string, Privilege> privileges = SecurityManager.Instance.SecurityAgent.GetUserPrivileges(SecurityManager.Instance.SecurityAgent.GetActiveUser().Id);
                if (privileges == null || privileges.Count == 0)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.Notauthorized),
                    string.Concat(LocalizationManager.GetString(StringResources.NoPrivilegesAssigned), Environment.NewLine, LocalizationManager.GetString(StringResources.ContactAdmin)),
                    LocalizationManager.GetString(StringResources.Login),
                    MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);
                }
                else
                {
                    returnStatus = true;
                }
            }

            return returnStatus;
        }

        /// <summary>
        /// Users the validation.
        /// </summary>
        /// <returns>True if validation is done properly,False if it fails</returns>
        private bool UserValidation()
        {
            string userName = userNameTextBox.Text.Trim();
            string password = passwordBox.Password;
            if (string.IsNullOrEmpty(userName))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.EnterUserNameText),
                    LocalizationManager.GetString(StringResources.UserNameEmptyMessage), LocalizationManager.GetString(StringResources.Login), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);
                userNameTextBox.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(password))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.EnterPasswordText),
                    LocalizationManager.GetString(StringResources.PasswordEmpty), LocalizationManager.GetString(StringResources.Login), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);

                passwordBox.Password = string.Empty;
                passwordBox.Focus();
                return false;
            }

            if (!SecurityManager.Instance.ValidateUser(userName, password))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.Loginfailed),
                LocalizationManager.GetString(StringResources.InvalidUserNamePassword),
                LocalizationManager.GetString(StringResources.Login),
                MessageBoxButtons.OK,
                MessageBoxImage.Error, this);

                passwordBox.Password = string.Empty;
                passwordBox.Focus();
                return false;
            }

            Dictionary<string, Privilege> privileges = SecurityManager.Instance.SecurityAgent.GetUserPrivileges(SecurityManager.Instance.SecurityAgent.GetActiveUser().Id);
            if (privileges == null || privileges.Count == 0)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.Notauthorized),
                string.Concat(LocalizationManager.GetString(StringResources.NoPrivilegesAssigned), Environment.NewLine, LocalizationManager.GetString(StringResources.ContactAdmin)),
                LocalizationManager.GetString(StringResources.Login),
                MessageBoxButtons.OK,
                MessageBoxImage.Error, this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method checks if the CAPS lock key is on 
        /// </summary>
        private void CheckCapsLock()
        {
            if (System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock))
            {
                capsLockWarning.Visibility = Visibility.Visible;
                capsLockWarning.Text = LocalizationManager.GetString(StringResources.capslock);
                return;
            }

            capsLockWarning.Visibility = Visibility.Hidden;
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Focus();
            this.Activate();
        }

        /// <summary>
        /// This event handles the close of login window
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        private void LoginRibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //If user use (Alt + F4) or trying to close the login window with out entering password.
            if (this.IsAutoLogin)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the GotFocus event of the Window and the Border control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Border_MouseMove(object sender, RoutedEventArgs e)
        {
            this.Activate();
            this.BringIntoView();
        }

        /// <summary>
        /// Handles the Click event of the loginButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool validStatus = UserValidation();
                CheckCapsLock();

                if (!validStatus)
                {
                    return;
                }

                this.IsAutoLogin = false;
                this.DialogResult = true;

                this.Close();
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical("ExceptionsGood", "Login failed " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString(StringResources.Loginfailed), ex.Message, LocalizationManager.GetString(StringResources.Error), MessageBoxButtons.OK,
                    MessageBoxImage.Error, Application.Current.MainWindow);
            }
        }
        /// <summary>
        /// Login successfull call.
        /// </summary>
        public void LoginSuccess()
        {
            try
            {
                bool validStatus = UserValidation();
                CheckCapsLock();

                if (!validStatus)
                {
                    return;
                }

                this.IsAutoLogin = false;

                this.Close();
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical("ExceptionsGood", "Login failed " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString(StringResources.Loginfailed), ex.Message, LocalizationManager.GetString(StringResources.Error), MessageBoxButtons.OK,
                    MessageBoxImage.Error, Application.Current.MainWindow);
            }
        }
        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Handles the KeyDown event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            CheckCapsLock();
        }

        #endregion
    }
}
