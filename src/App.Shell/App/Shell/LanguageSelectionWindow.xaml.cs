/*
 * Dialog that lists the application's languages in a combo box and, on OK, makes the chosen
 * language's culture current in both the project configuration and the application settings. After
 * both writes it updates the help file, then closes with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Languages;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Project;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;



namespace App.Shell
{
    /// <summary>
    /// Interaction logic for LanguageSelectionWindow.xaml
    /// </summary>
    public sealed partial class LanguageSelectionWindow : RibbonWindowBase
    {
        #region PUBLIC_ELEMENTS
        public LanguageSelectionWindow()
        {
            InitializeComponent();
            LanguageComboBox.ItemsSource = null;
            LanguageComboBox.ItemsSource = ApplicationManager.Instance.WELDATECLanguages.Languages;
        }

        #endregion

        #region PRIVATE_ELEMENTS

        #region INTERNAL_METHODS

        #region EVENT_HANDLER

        private void onCancelClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private void onOkClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // SelectedValue is cast directly to Language, so the combo box items must be
                // Language objects.
                Language selectedLanguage = (Language)LanguageComboBox.SelectedValue;
                ApplicationManager.Instance.ProjectsConfiguration.CurrentCulture = selectedLanguage.Culture;
                WELDATECApplicationSettings.CurrentCulture = selectedLanguage.Culture;
                // Called only after the culture has been written to both the project configuration
                // and the application settings.
                WELDATECHelpProvider.SetHelpFileForApplication();
                DialogResult = true;
                Close();
            }
            catch (Exception exception)
            {
                // Any failure is logged as critical and shown to the user; DialogResult is not
                // set, so the dialog stays open for another choice.
                PlatformDiagnosticLogger.Instance.Logger.Critical("WELDATEC Framework:MESSAGEMANAGER", "Exception occurred on language change: " + exception.Message, exception.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("str decadException"), exception.Message, LocalizationManager.GetString("str decadProjectConfigurationLanguageName"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Second);
            }
        }

        private void OnCuiHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("str dec Help Language Settings");
        }

        #endregion

        #endregion

        #endregion

    }
}
