/*
 * Dialog for deleting themes. It lists the themes from the theme manager, enables Delete only
 * while one is selected, and on Delete asks for confirmation, calls the theme manager and reports
 * success or failure. After a successful delete the list is reloaded so the removed theme
 * disappears, and the dialog stays open for further deletions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// ThemeDeleteWindow.xaml
    /// </summary>
    public sealed partial class ThemeDeleteWindow : RibbonWindowBase
    {
        #region Public Methods

        public ThemeDeleteWindow()
        {
            InitializeComponent();

            Initialize();
        }

        #endregion

        #region Private Methods

        private void Initialize()
        {
            // Reloads the list from the theme manager; it runs both when the window opens and
            // after each successful delete.
            ThemeListBox.ItemsSource = null;
            ThemeListBox.ItemsSource = ThemeManager.Instance.GetThemeList();
        }

        #region UI Event Handlers

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ThemeListBox.SelectedValue != null)
                {
                    IfFaceTheme theme;
                    // The selection must be an IfFaceTheme; any other item is ignored without a
                    // message.
                    if ((theme = ThemeListBox.SelectedItem as IfFaceTheme) != null)
                    {
                        string category= LocalizationManager.GetString("str decadEMDPInformation");
                        // Id and name are read before deletion because the name is still used in
                        // the failure message afterwards.
                        long themeId= theme.ThemeID;
                        string themeName = theme.ThemeName;

                        // Nothing is deleted unless the user answers Yes; No leaves the list and
                        // selection as they are.
                        if (EMDPMessageBox.ShowMessage(
                            string.Format(LocalizationManager.GetString("str decadRemoveTheme"), themeName),
                            category, MessageBoxButtons.YesNo,
                            MessageBoxImage.Question, this, DefaultMessageBoxButton.First) == WELDATECMessageBoxResult.Yes)
                        {
                            // DeleteTheme reports failure by returning false, which leads to an
                            // error message naming the theme; exceptions go to the catch block
                            // below instead.
                            if (ThemeManager.Instance.DeleteTheme(themeId))
                            {
                                Initialize();

                                EMDPMessageBox.ShowMessage(
                                    LocalizationManager.GetString("str decadThemeDeletedSuccessfully"),
                                    category, MessageBoxButtons.OK,
                                    MessageBoxImage.Information, this, DefaultMessageBoxButton.Second);
                            }
                            else
                            {
                                EMDPMessageBox.ShowMessage(
                                 string.Format(LocalizationManager.GetString("str decadThemeNotDeleted"), themeName),
                                 category, MessageBoxButtons.OK, 
                                 MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged as critical and shown with the main window as owner rather
                // than this dialog.
                PlatformDiagnosticLogger.Instance.Logger.Critical("WELDATEC Framework:MESSAGEMANAGER", "Exception occurred on theme delete: " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("str decadException"), ex.Message, LocalizationManager.GetString("str decadEMDPInformation"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Second);
            }
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void OnCuiHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("str decIfaceHelpScrMgrScreenThemeRemove");
        }

        #endregion

        private void ThemesList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, including right after the list is
            // reloaded, so Delete is disabled until a new choice is made.
            if (ThemeListBox.SelectedIndex == -1)
            {
                DeleteButton.IsEnabled = false;
            }
            else
            {
                DeleteButton.IsEnabled = true;
            }
        }

        #endregion
    }
}
