/*
 * Lets the user name a given theme and create it through ThemeManager. The name box starts with
 * the theme's current name. On OK the trimmed text is written into the theme before any check, so
 * a refused name stays on the theme object.
 */
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// Names a new theme and creates it through ThemeManager; a name already in use is refused.
    /// </summary>
    public sealed partial class ThemeWindow : RibbonWindowBase
    {
        private readonly IfFaceTheme theme;

        public ThemeWindow(IfFaceTheme theme)
        {
            InitializeComponent();
            this.theme = theme;
            NameTextBox.Text = theme.ThemeName;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            theme.ThemeName = NameTextBox.Text.Trim();
            // The checks short-circuit in order, so CreateNewTheme runs only for a name that is
            // valid and is not a reserved folder name. A false result from it is refused the same
            // way.
            if (!StringExtensions.IsValidTaskName(theme.ThemeName) || StringExtensions.IsResevedFolderName(theme.ThemeName) || !ThemeManager.Instance.CreateNewTheme(theme))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("System_Name_Not_Valid"), LocalizationManager.GetString("General_NotValid"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                NameTextBox.Focus();
                return;
            }
            // Setting DialogResult closes the dialog with a true result, and this line is reached
            // only after creation succeeded.
            DialogResult = true;
        }
    }
}
