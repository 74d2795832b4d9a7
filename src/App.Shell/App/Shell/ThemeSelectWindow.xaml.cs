/*
 * Dialog for choosing the active theme. It fills a combo box from the theme manager with the
 * current theme preselected, enables Apply only while a theme is selected, and on Apply tells the
 * theme manager to apply that theme by its Id, shows a confirmation and closes with a true result.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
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
    /// ThemeSelectionWindow.xaml
    /// </summary>
    public sealed partial class ThemeSelectionWindow : RibbonWindowBase
    {
        #region Public Methods

        public ThemeSelectionWindow()
        {
            InitializeComponent();
            Initialize();
        }

        #endregion

        #region Private Methods
        private void Initialize()
        {
            ThemeComboBox.ItemsSource = null;
            ThemeComboBox.ItemsSource = ThemeManager.Instance.GetThemeList();
            // If the current theme is one of the listed items, it starts selected and Apply can
            // reapply it directly.
            ThemeComboBox.SelectedItem = ThemeManager.Instance.CurrentTheme;
        }

        #region UI Event Handlers

        private void ButtonOk_Click(object o, RoutedEventArgs routedEventArgs)
        {
            try
            {
                if (ThemeComboBox.SelectedValue != null)
                {
                    IfFaceTheme theme;
                    if ((theme = ThemeComboBox.SelectedItem as IfFaceTheme) != null)
                    {
                        var category = LocalizationManager.GetString("str decadEMDPInformation");
                        var themeId = theme.ThemeID;
                        var themeName = theme.ThemeName;
                        // The theme is applied before the confirmation is shown and before the
                        // dialog closes.
                        ThemeManager.Instance.ApplyTheme(themeId);
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("str decadAppliedTheme"), category, MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.First);
                        DialogResult = true;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged as critical and shown to the user; DialogResult
                // is not set, so the dialog stays open.
                PlatformDiagnosticLogger.Instance.Logger.Critical("WELDATEC Framework:MESSAGEMANAGER", "Exception occurred on language change: " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("str decadException"), ex.Message, LocalizationManager.GetString("str decadEMDPInformation"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Second);
            }
        }

        private void ButtonCancel_OnClick(object o, RoutedEventArgs routedEventArgs)
        {
            DialogResult = false;
            Close();
        }

        private void OnCuiHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("str decIfaceHelpScrMgrScreenThemeSelect");
        }

       #endregion

        private void ItemsList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Button b = ApplyButton;

            // Apply is enabled only while a theme is selected.
            if (ThemeComboBox.SelectedIndex == -1)
            {
                b.IsEnabled = false;
            }
            else
            {
                b.IsEnabled = true;
            }
        }
        #endregion
    }
}
