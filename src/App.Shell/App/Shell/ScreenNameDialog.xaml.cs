/*
 * Runs a modal dialog for naming a screen. The screen passed in becomes the data context, so the
 * name box edits screen.Name directly, while the description box only displays it one way. OK
 * checks the name against the name rule, the reserved-folder check and a duplicate check; only
 * when all pass does it copy the trimmed description back and close with a true result. Cancel
 * clears the context and closes with false, and the Help command chooses a topic by dialog mode.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System.Configuration;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    public sealed partial class ScreenNameDialog : RibbonWindowBase
    {
        /// <summary>
        /// Starts as DialogMode.New and is replaced by the constructor argument; Help_Click reads it.
        /// </summary>
        DialogMode dialogMode = DialogMode.New;

        public ScreenNameDialog( EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen screen, bool isScreen, DialogMode dialogMode)
            : base()
        {
            this.InitializeComponent();
            this.dialogMode = dialogMode;
            // In DialogMode.SaveAs mode the Help button is hidden, and Help_Click has no topic for that
            // mode either.
            if (dialogMode == DialogMode.SaveAs)
                HelpButton.Visibility = Visibility.Collapsed;

            this.DataContext = screen;

            createScreeDetailsWindow();
        }

        void createScreeDetailsWindow()
        {
            int maxSize;

            // A missing or non-numeric setting parses to 0, and a TextBox MaxLength of 0 means no
            // length limit.
            int.TryParse(ConfigurationManager.AppSettings[@"ScreenNameMaxLength"], out maxSize);
            this.NameTextBox.MaxLength = maxSize;
            int.TryParse(ConfigurationManager.AppSettings[@"ScreenDescriptionMaxLength"], out maxSize);
            this.DescriptionTextBox.MaxLength = maxSize;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.NameTextBox.Focus();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Name edits have already reached the screen on each keystroke; clearing the
                // context only stops further updates before the dialog closes.
                this.DataContext = null;
                this.DialogResult = false;
                this.Close();
            }
            catch
            {
                //Take no action when exception occurs.
            }
        }

        private void Okay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var screen = (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen)this.DataContext;
                var isValidText = StringExtensions.IsValidTaskName(screen.Name);

                // A name that passes the name rule but is reserved gets its own error; the name
                // stays in the box and focus returns to it for correction.
                if (isValidText && StringExtensions.IsResevedFolderName(screen.Name))
                {
                    EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("JjXJcsjN"), screen.Name),
                        LocalizationManager.GetString("g2rqkFil"), this.Title,
                        MessageBoxButtons.OK, MessageBoxImage.Error, this,
                        DefaultMessageBoxButton.First);
                    NameTextBox.Focus();
                }
                else if (isValidText)
                {
                    if (EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ScreenNameExist(screen.Name, screen.ScreenId))
                    {
                        EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("JjXJcsjN"), screen.Name),
                            LocalizationManager.GetString("LC6Y6Wng"), this.Title,
                            MessageBoxButtons.OK, MessageBoxImage.Error, this,
                            DefaultMessageBoxButton.First);
                        NameTextBox.Focus();
                    }
                    else
                    {
                        // The description is written only here because its box is bound one way,
                        // e.g. "  Line A  " is saved as "Line A".
                        screen.Description = this.DescriptionTextBox.Text.Trim();
                        this.DialogResult = true;
                        this.Close();
                    }
                }
                else
                {
                    // An invalid name shows a general error owned by the main window rather than
                    // by this dialog.
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("plhl7HoK"), LocalizationManager.GetString("iTKjH8AK"),
                        this.Title, MessageBoxButtons.OK, MessageBoxImage.Error,
                        Application.Current.MainWindow, DefaultMessageBoxButton.First);
                    NameTextBox.Focus();
                }
            }
            catch (Exception @exc)
            {
                // Any failure, including a DataContext that is not a screen, is logged and
                // reported, and the dialog stays open.
                PlatformDiagnosticLogger.Instance.Logger.Critical("X110l1IIlIll", "Error While Identifying Screen Name." + @exc.Message, @exc.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("NRDKoOXi"), @exc.Message, LocalizationManager.GetString("aYSZE3cj"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.First);
            }
            
        }

        private void Help_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the New, Edit and Duplicate modes open a topic; any other mode does nothing.
            if(dialogMode == DialogMode.New)
            {
                WELDATECHelpProvider.ShowIfFaceTopic("//P8K2JeYB");
            }
            else if (dialogMode == DialogMode.Edit)
            {
                WELDATECHelpProvider.ShowIfFaceTopic("//3ITgPwnL");
            }
            else if (dialogMode == DialogMode.Duplicate)
            {
                WELDATECHelpProvider.ShowIfFaceTopic("//ucrkpsF3");
            }
        }
    }
}
