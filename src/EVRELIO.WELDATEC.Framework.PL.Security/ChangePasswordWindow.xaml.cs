/*
 * Checks the two new-password boxes locally, then asks the security subsystem to swap the password
 * of the logged-in user. The change is saved to disk only after the subsystem accepts it. Any
 * failure shows a localized error and leaves the window open.
 */
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
    /// <summary>
    /// Changes the logged-in user's password: the old one must match and the new one be typed twice.
    /// </summary>
    public partial class ChangePasswordWindow : RibbonWindowBase
    {
        public ChangePasswordWindow()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only input counts as empty, and the two boxes are compared with exact
            // ordinal equality.
            if (string.IsNullOrWhiteSpace(newPasswordBox.Password) || newPasswordBox.Password != confirmPasswordBox.Password)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.PasswordEmpty), LocalizationManager.GetString(StringResources.Error), MessageBoxButtons.OK, MessageBoxImage.Error, this);
                return;
            }
            var securityAgent = SecurityManager.Instance.SecurityAgent;
            // The null check short-circuits, so ChangePassword is never called without a user; it
            // compares the old password and changes the user in memory only.
            if (SecurityManager.Instance.ActiveUser == null || !securityAgent.ChangePassword(SecurityManager.Instance.ActiveUser.Id, oldPasswordBox.Password, newPasswordBox.Password))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.InvalidUserNamePassword), LocalizationManager.GetString(StringResources.Error), MessageBoxButtons.OK, MessageBoxImage.Error, this);
                return;
            }
            // Without Save, the new password would exist only in memory and be lost at the next
            // load of the configuration file.
            securityAgent.Save();
            // Setting DialogResult closes the dialog and reports success, which only happens after
            // the save has been requested.
            DialogResult = true;
        }
    }
}
