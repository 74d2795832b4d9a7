/*
 * Runs a dialog that imports or exports the security configuration through SecurityManager, with
 * the direction fixed by the constructor's isExport flag. The path is kept in the fileName field.
 * It is set either by the browse button (a folder picker plus a fixed file name for export, a
 * .csetup file picker for import) or by the text box losing focus. Both routes run
 * IsValidImportFileType and enable the confirm button only for a .csetup path. OK then exports,
 * after an overwrite prompt if the file exists, or imports, and sets DialogResult to true only on
 * success, which closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Localization;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
    /// <summary>
    /// Interaction logic for ImportExportWindow.xaml
    /// </summary>
    public partial class ImportExportWindow : RibbonWindowBase
    {
        #region Private Members

        /// <summary>
        /// Chooses the behaviour of the whole dialog: folder picker or file picker, whether OK asks
        /// about overwriting, and which help topic opens.
        /// </summary>
        private bool isExport;
        /// <summary>
        /// The path that OK acts on, shared by the browse handler, the text box LostFocus handler
        /// and both configuration methods; it starts empty, and while it is empty OK does nothing.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// Despite its name, this is true while the mouse is over the browse button, not the text
        /// box; FileName_Changed reads it to skip validation.
        /// </summary>
        private bool isTextboxMouseHoverEntered;

        #endregion
        #region Public Properties

        /// <summary>
        /// Contains the File Name of Import/Export
        /// </summary>
        public string FileName
        {
            // Returns whatever path was last chosen or typed, including one that failed
            // validation.
            get { return fileName; }
            // Writes the field only; the text box and the confirm button are not updated, so they
            // can disagree with the path OK will use.
            set { fileName = value; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// This is the Constructor for ImportExportWindow Class
        /// </summary>
        /// <param name="isExport">Is Export or Import</param>
        /// <param name="fileLabel">File Label Name</param>
        public ImportExportWindow(bool isExport, string fileLabel)
        {
            // Must run first so the named controls used below exist.
            InitializeComponent();

            this.isExport = isExport;
            
            fileLabelText.Text = fileLabel;
            // Only import makes the text box editable here; for export the text box keeps whatever
            // IsReadOnly setting the XAML gives it.
            if (!this.isExport)
            {
                filePathTextBox.IsReadOnly = false;
            }

            // OK, Cancel and Help handlers are not attached here, only the text box, browse button
            // and Closing handlers.
            AttachEvents();
            // Stays disabled until a browse or a LostFocus validation accepts a .csetup path.
            confirmButton.IsEnabled = false;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Attach Events
        /// </summary>
        private void AttachEvents()
        {
            // Validation runs when the text box loses focus rather than on every keystroke, so a
            // half-typed path does not raise error messages.
            filePathTextBox.LostFocus += new RoutedEventHandler(FileName_Changed);
            browseButton.Click += new RoutedEventHandler(FileOpenButton_Click);
            // These two hover handlers let FileName_Changed know that focus is leaving the text
            // box because the browse button is being clicked.
            browseButton.MouseEnter += new MouseEventHandler(TextBoxControl_TextChanged_MouseEnter);
            browseButton.MouseLeave += new MouseEventHandler(TextBoxControl_TextChanged_MouseLeave);
            this.Closing += new CancelEventHandler(ImportExportWindow_Closing);
        }

        /// <summary>
        /// DeAttach Events
        /// </summary>
        private void DeAttachEvents()
        {
            // Removing with a new delegate works because delegates compare equal when they wrap
            // the same method on the same instance.
            filePathTextBox.LostFocus -= new RoutedEventHandler(FileName_Changed);
            browseButton.Click -= new RoutedEventHandler(FileOpenButton_Click);
            browseButton.MouseEnter -= new MouseEventHandler(TextBoxControl_TextChanged_MouseEnter);
            browseButton.MouseLeave -= new MouseEventHandler(TextBoxControl_TextChanged_MouseLeave);
            this.Closing -= new CancelEventHandler(ImportExportWindow_Closing);
        }

        /// <summary>
        /// Imports the security configuration from the selected file and shows the result.
        /// </summary>
        private void ImportConfiguration()
        {
            try
            {
                // Checked again here because a typed path passes validation on its extension
                // alone, without any check that the file exists.
                if (System.IO.File.Exists(fileName))
                {
                    SecurityManager.Instance.ImportSecurityConfiguration(fileName);
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.ImportComplete),
                    LocalizationManager.GetString(StringResources.Information), MessageBoxButtons.OK,
                    MessageBoxImage.Information, this);
                    // Setting DialogResult on a modal window closes it, so the dialog closes only
                    // after a successful import; every failure path leaves it open for another
                    // try.
                    DialogResult = true;
                }
                else
                {
                    string message = LocalizationManager.GetString(StringResources.Failedtoimport);
                    string caption = LocalizationManager.GetString(StringResources.ImportErrorText);
                    EMDPMessageBox.ShowMessage(message, caption, this.Title, MessageBoxButtons.OK, MessageBoxImage.Error,
                        this);
                }
            }
            catch
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.Failedtoimport),
                    LocalizationManager.GetString(StringResources.ImportFailed),
                    LocalizationManager.GetString(StringResources.Information), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);
            }
        }

        /// <summary>
        /// Exports the security configuration to the selected file and shows the result.
        /// </summary>
        private void ExportConfiguration()
        {
            try
            {
                int fileNameMaxLength;
                // If the setting is missing or not an integer, TryParse leaves 0, and then no path
                // passes the length check below.
                Int32.TryParse(ConfigurationManager.AppSettings["SecurityExportFileNameMaximumAllowedLength"],
                     out fileNameMaxLength);
                // The comparison is strict: with a limit of 260, a 259-character path is exported
                // and a 260-character one is refused.
                if (fileName.Length < fileNameMaxLength)
                {
                    SecurityManager.Instance.ExportSecurityConfiguration(fileName);
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.ExportComplete),
                        LocalizationManager.GetString(StringResources.Failedtoexport), MessageBoxButtons.OK,

                        MessageBoxImage.Information, this);
                    // Closes the dialog only after a successful export; both failure branches
                    // below leave it open.
                    DialogResult = true;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.FailedToExportDuePath),
                        LocalizationManager.GetString(StringResources.ExportPathInformation),
                        LocalizationManager.GetString(StringResources.ExportFailed),
                        LocalizationManager.GetString(StringResources.ExportPathLengthInformation),
                        MessageBoxButtons.OK, MessageBoxImage.Error, this);
                }
            }
            catch (UnauthorizedAccessException)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.FailedToExportDuePath),
                    LocalizationManager.GetString(StringResources.PathAccessInformation),
                    LocalizationManager.GetString(StringResources.Failedtoexport),
                    MessageBoxButtons.OK, MessageBoxImage.Error, this);
            }
            catch
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.FailedToExportDuePath),
                    LocalizationManager.GetString(StringResources.Failedtoexport), MessageBoxButtons.OK,
                    MessageBoxImage.Error, this);
            }
        }

        /// <summary>
        /// Handles Click event of the OK button and starts the import or export.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty path makes OK do nothing, with no message.
            if (!string.IsNullOrEmpty(fileName))
            {
                if (isExport)
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        // The prompt defaults to No and is owned by the main window rather than
                        // this dialog; only an explicit Yes overwrites the existing file.
                        if (EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringResources.ExportFileExistsText),
                            LocalizationManager.GetString(StringResources.OverwriteFileText),
                            LocalizationManager.GetString(StringResources.Failedtoexport),
                            MessageBoxButtons.YesNo, MessageBoxImage.Question, Application.Current.MainWindow,
                            DefaultMessageBoxButton.No) == WELDATECMessageBoxResult.Yes)
                        {
                            ExportConfiguration();
                        }
                    }
                    else
                    {
                        ExportConfiguration();
                    }
                }
                else
                {
                    // Import needs no prompt here because ImportConfiguration checks for the file
                    // itself.
                    ImportConfiguration();
                }
            }
        }

        /// <summary>
        /// Handles Click event of the cancel button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Handles Click event of the browse button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void FileOpenButton_Click(object sender, RoutedEventArgs e)
        {
            var isValidFilePath = false;

            if (isExport)
            {
                // Export asks for a folder only; the file name is always fixed, so the resulting
                // path always has the .csetup extension and passes validation.
                var objExportFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                objExportFolderBrowserDialog.ShowNewFolderButton = true;
                var dlgResult = objExportFolderBrowserDialog.ShowDialog();
                if (dlgResult == System.Windows.Forms.DialogResult.OK)
                {
                    string selectedPath = objExportFolderBrowserDialog.SelectedPath;
                    // Example: choosing C:\Backup gives C:\Backup\SecuritySettings.csetup.
                    fileName = Path.Combine(selectedPath, "SecuritySettings.csetup");
                    filePathTextBox.Text = fileName;
                }

                objExportFolderBrowserDialog = null;
            }
            else
            {
                var objImportFileDialog = new System.Windows.Forms.OpenFileDialog();
                objImportFileDialog.DefaultExt = ".csetup";
                // The filter limits the picker's listing, but the extension is still checked
                // below.
                objImportFileDialog.Filter = "csetup Documents(.csetup) | *.csetup";
                var dlgResult = objImportFileDialog.ShowDialog();
                if (dlgResult == System.Windows.Forms.DialogResult.OK)
                {
                    fileName = objImportFileDialog.FileName;
                    filePathTextBox.Text = fileName;
                    confirmButton.IsEnabled = true;
                }
                objImportFileDialog = null;
            }
            // This runs even when a dialog was cancelled, so a previously chosen path is validated
            // again and an invalid one shows its error message again.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                isValidFilePath = IsValidImportFileType(fileName);
            }

            // Final decision on the confirm button: it overrides the enable set after a successful
            // import pick.
            if (string.IsNullOrEmpty(fileName) || !isValidFilePath)
            {
                confirmButton.IsEnabled = false;
            }
            else
            {
                confirmButton.IsEnabled = true;
            }
        }
        /// <summary>
        /// Validate input File Path-Name.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsValidImportFileType(string filePath)
        {
            // Returns false unless the extension is .csetup; every false result also shows a
            // message, so callers do not show their own.
            bool isValidFileType = false;

            try
            {
                string extension = Path.GetExtension(filePath);
                // A path without an extension, such as C:\Backup\settings, takes the else branch
                // with a different message.
                if (!string.IsNullOrWhiteSpace(extension))
                {
                    //Check if selected file has 'csetup' extension only.
                    if (extension.ToLower() == ".csetup")
                    {
                        isValidFileType = true;
                    }
                    else
                    {
                        string message = LocalizationManager.GetString(StringResources.ImportSelectCsetupFileText);
                        string caption = LocalizationManager.GetString(StringResources.ValidImportFileErrorText);
                        // Error messages here are owned by the main application window, not this
                        // dialog.
                        EMDPMessageBox.ShowMessage(message, caption,
                          this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    }
                }
                else
                {
                    string message = LocalizationManager.GetString(StringResources.ImportSelectValidFileText);
                    string caption = LocalizationManager.GetString(StringResources.ValidImportFileErrorText);
                    EMDPMessageBox.ShowMessage(message, caption,
                          this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                }
            }
            catch
            {
                // Any exception while reading the extension also counts as an invalid file.
                string message = LocalizationManager.GetString(StringResources.ImportFileMessageText);
                string caption = LocalizationManager.GetString(StringResources.FileFetchErrorText);
                EMDPMessageBox.ShowMessage(message, caption,
                    this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
            }
            return isValidFileType;
        }

        /// <summary>
        /// Handles Executed event of the Help command.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void Help_Execute(object sender, ExecutedRoutedEventArgs e)
        {

            // The topic depends only on the mode chosen at construction.
            if (isExport)
            {
                WELDATECHelpProvider.ShowTopic("EMDP Security_Export Configuration_Security Settings");
            }
            else
            {
                WELDATECHelpProvider.ShowTopic("EMDP Security_Import Configuration_Security Settings");
            }
        }

        /// <summary>
        /// Validates the typed file path and enables the OK button accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileName_Changed(object sender, RoutedEventArgs e)
        {
            // The local name hides the fileName field, which is only written at the end of this
            // handler.
            string fileName = filePathTextBox.Text.Trim();
            // Skipped while the mouse is over the browse button, so clicking browse after typing
            // does not show a validation message before the picker opens; the browse handler
            // validates afterwards. Whitespace-only text leaves both the field and the button
            // unchanged.
            if (!string.IsNullOrWhiteSpace(fileName) && !isTextboxMouseHoverEntered)
            {
                if (IsValidImportFileType(fileName))
                {
                    confirmButton.IsEnabled = true;
                }
                else
                {
                    confirmButton.IsEnabled = false;
                }
                // The trimmed text is stored even when it failed validation; the disabled confirm
                // button is what stops OK from using it.
                this.fileName = filePathTextBox.Text.Trim();
            }
        }

        /// <summary>
        /// This event handles the MouseHover for Entered State
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        private void TextBoxControl_TextChanged_MouseEnter(object sender, MouseEventArgs e)
        {
            // Set before the click, so the LostFocus raised when the browse button takes focus
            // sees true.
            isTextboxMouseHoverEntered = true;
        }

        /// <summary>
        /// This event handles the MouseHover for Left State
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        private void TextBoxControl_TextChanged_MouseLeave(object sender, MouseEventArgs e)
        {
            isTextboxMouseHoverEntered = false;
        }

        private void ImportExportWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Detaching on close releases the handlers attached in the constructor.
            DeAttachEvents();
        }
        #endregion
    }
}
