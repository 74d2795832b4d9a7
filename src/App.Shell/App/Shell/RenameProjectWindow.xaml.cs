using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.Entities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Input;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Common;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// Interaction logic for RenameProjectWindow.xaml
    /// </summary>
    public sealed partial class RenameThemeWindow : RibbonWindowBase
    {
        public RenameThemeWindow(IfFaceTheme theme)
        {
            this.InitializeComponent();
            this.DataContext = theme;
            this.Loaded += TextBox_Rename_Loaded;
            int.TryParse(ConfigurationManager.AppSettings["IfFace_ProjectRenameNameLength"], out int renameNameLength);
            NameTextBox.MaxLength = renameNameLength;
        }
       
        /// <summary>
        /// This method will be called when Loaded event is raised
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Loaded event to handle</param>
        private void TextBox_Rename_Loaded(object sender, RoutedEventArgs e)
        {
            NameTextBox.Focus();
        }


        /// <summary>
        /// This method will be called when Cancel button is clicked
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Click event to handle</param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = null;
                this.DialogResult = false;
                this.Close();
            }
            catch
            {
                //suppress exception
            }
        }

        /// <summary>
        /// This method will be called when OK button is clicked
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Click event to handle</param>
        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                IfFaceTheme ifTheme = DataContext as IfFaceTheme;

                bool result = EVRELIO.WELDATEC.Common.StringExtensions.IsValidTaskName(ifTheme.ThemeName);

                if (result && EVRELIO.WELDATEC.Common.StringExtensions.IsResevedFolderName(ifTheme.ThemeName))
                {
                    //Entered name already reserverd by system cannot use it.
                    EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString(StringResourceKeys.RESERVED_NAME_ALERT), ifTheme.ThemeName), LocalizationManager.GetString(StringResourceKeys.INVALiD_TTTILE), this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                    NameTextBox.Focus();
                    return;

                }
                //valid 
                if (result)
                {
                    bool isRenameProject = ThemeManager.Instance.RenameTheme(ifTheme.ThemeID, ifTheme.ThemeName);

                    if (isRenameProject)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResourceKeys.PROJECT_RENAME_SUCCESS), this.Title, MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Button2);

                        this.DialogResult = true;
                        this.Close();
                    }
                    else
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResourceKeys.PROJECT_RENAME_ERROR), this.Title, MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Button2);

                    }
                }
                else
                {
                    //Entered name is empty.
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResourceKeys.PROJECT_TITLE_EMPTY), LocalizationManager.GetString(StringResourceKeys.INVALiD_TTTILE), this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                    NameTextBox.Focus();
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(LogCategory.EXCEPTION, "Error occurred while renaming project :" + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString(StringResourceKeys.MSG_UNEXPECTED_SYSTEM_ERROR), ex.Message, LocalizationManager.GetString(StringResourceKeys.RENAME_PROJECT), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
            }
        }

        /// <summary>
        /// Tash the command to show the window help topic
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Execute event to handle</param>
        private void CommandBinding_Executed_Help(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("Renaming_a_Project.html");
        }

    }
}
