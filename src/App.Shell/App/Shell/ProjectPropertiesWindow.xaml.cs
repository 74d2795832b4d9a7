/*
 * Edits one project's name, description, master screen, auto-start flag and physical and pixel
 * size in a dialog. The constructor binds the caller's project object itself as DataContext and
 * prepares a screen list headed by a shared "none" entry. Key and focus handlers keep the size
 * boxes to digits and repair empty or non-positive values. On OK the name is validated and the
 * auto-start setting in the shared project configuration is updated. The physical size is then
 * converted to inches and to pixels at the monitor DPI, and the dialog closes with a true result.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
    /// <summary>
    /// Interaction logic for ProjectPropertiesWindow.xaml
    /// </summary>
    public sealed partial class ProjectPropertiesWindow : RibbonWindowBase, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing field for IsProjectAutoStart; the constructor sets it from whether this project
        /// is the configured auto-start project.
        /// </summary>
        private Boolean isProjectAutoStart;
        /// <summary>
        /// Screens offered in screenComboBox; index 0 is always NoScreen.
        /// </summary>
        private ObservableCollection<EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen> screenCollection;
        /// <summary>
        /// A single static placeholder with ScreenId 0, shared by every instance of this window.
        /// Its name is localized once, when the type is initialized, and id 0 is the value this
        /// code treats as "no master screen".
        /// </summary>
        private static EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen NoScreen = new EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen() { ScreenId = 0L, Name = LocalizationManager.GetString("iScreenNone") };
        /// <summary>
        /// The project passed in by the caller. It becomes the DataContext as the same reference,
        /// not a copy.
        /// </summary>
        private EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project projectOriginal;

        #endregion Fields

        public ProjectPropertiesWindow(EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project _opOriginal)
        {
            this.projectOriginal = _opOriginal;
            // The screen manager's screens are copied into a new collection, so inserting the
            // placeholder leaves the manager's own list unchanged.
            this.screenCollection = new ObservableCollection<EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen>(EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.GetScreens());
            this.screenCollection.Insert(0, NoScreen);
            // Example: a configured auto-start id of 12 and a project id of 12 give true; any
            // other configured id, including 0 for none, gives false.
            if (ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId == this.projectOriginal.ProjectId)
            {
                IsProjectAutoStart = true;
            }
            else
            {
                IsProjectAutoStart = false;
            }

            this.InitializeComponent();
            this.InitializeStatic();

            // Assigned after InitializeComponent because the combo box exists only then.
            this.screenComboBox.ItemsSource = this.screenCollection;

            //if no Master screen was defined, set master screen is None
            if (this.projectOriginal.MasterScreenId == 0)
            {
                // Gives the project the very NoScreen instance that is item 0 of the combo list,
                // rather than an equal copy.
                this.projectOriginal.MasterScreen = NoScreen;
            }

            // Set last, after MasterScreen has been filled in.
            this.DataContext = this.projectOriginal;
        }

        private void InitializeStatic()
        {
            int iLength = 0;
            // A missing or non-numeric setting leaves the length at 0, which for a WPF TextBox
            // means no length limit.
            int.TryParse(ConfigurationManager.AppSettings[PlatformConstants.PROJECT_NAME_MAXLENGTH], out iLength);
            nameTextBox.MaxLength = iLength;

            int description_iLength = 0;
            // The same rule holds for the description: an unreadable setting gives 0, which means
            // no limit.
            int.TryParse(ConfigurationManager.AppSettings[PlatformConstants.PROJECT_DESCRIPTION_MAXLENGTH], out description_iLength);
            descriptionTextBox.MaxLength = description_iLength;
        }

        //Set focus when propertysheet is loaded
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.nameTextBox.Focus();
        }

        private void CloseCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Shows the project creation help topic.
            WELDATECHelpProvider.ShowIfFaceTopic(ResourceIds.PROJECT_CREATION);
        }

        private void cmdCancel_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The DataContext is cleared before the cancelled result is set and the window
                // closes. Any exception here is swallowed, so the handler never throws.
                this.DataContext = null;
                this.DialogResult = false;
                this.Close();
            }
            catch
            {
            }
        }

        private void cmdOK_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The DataContext is the project handed to the constructor, so the checks and
                // updates below act on that object.
                EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project project =
                this.DataContext as EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project;

                double projectWidthInInches = 0;
                double projectHeightInInches = 0;

                // The format check comes first; the reserved-name and duplicate checks run only on
                // a name that passes it.
                Boolean bValid = StringExtensions.IsValidTaskName(project.ProjectName);
                if (bValid)
                {
                    // check if project name is reserved folder name
                    if ((StringExtensions.IsResevedFolderName(project.ProjectName)))
                    {
                        EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("ScreenStudio_ReservedFolderErrorMessage"), project.ProjectName),
                            LocalizationManager.GetString("ScreenStudio_ReservedFolderErrorTitle"), this.Title,
                            MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error,
                            this, DefaultMessageBoxButton.Button1);

                        this.nameTextBox.Focus();
                        // Returning keeps the dialog open so the user can correct the name.
                        return;
                    }

                    // The project's own id is passed so the project is not counted as a duplicate
                    // of itself.
                    if (ProjectManager.Instance.ProjectNameExist(project.ProjectName, project.ProjectId))
                    {
                        EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("ScreenStudio_ReservedFolderErrorMessage"), project.ProjectName),
                                LocalizationManager.GetString("ScreenStudio_CreateTaskError"), this.Title,
                                MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error,
                                this, DefaultMessageBoxButton.Button1);

                        // This branch has no return, but the else below is skipped, so the dialog
                        // still stays open.
                        this.nameTextBox.Focus();
                    }
                    else
                    {
                        // Auto-start is settled first. If another existing project already holds
                        // auto-start, the dialog stays open and none of the description or size
                        // updates below are written.
                        if (!this.SetAutoStartProject(project.ProjectId))
                        {
                            return;
                        }
                        // Taken straight from the text box and trimmed of leading and trailing
                        // whitespace.
                        project.ProjectDescription = this.descriptionTextBox.Text.Trim();

                        project.ProjectHeightInResolution = project.ProjectHeightInResolution;
                        project.ProjectWidthInResolution = project.ProjectWidthInResolution;

                        //convert millimetres to inches
                        if (project.ProjectPhysicalSize == EVRELIO.WELDATEC.Common.ProjectPhysicalSize.Mm)
                        {
                            // Example: 254 times 0.0393701 gives about 10.0 inches. When the unit
                            // is Mm the inch fields hold millimetres; only the local values are
                            // converted, and the project's own fields are not rewritten.
                            projectWidthInInches = project.ProjectWidthInInches * 0.0393701;
                            projectHeightInInches = project.ProjectHeightInInches * 0.0393701;
                        }
                        else
                        {
                            // Values already in inches pass through unchanged.
                            projectWidthInInches = project.ProjectWidthInInches;
                            projectHeightInInches = project.ProjectHeightInInches;
                        }

                        //convert size from inches to pixel
                        this.ConvertInchesToPixels(projectWidthInInches, projectHeightInInches);

                        // Reached only after every check has passed and the pixel size has been
                        // written.
                        this.DialogResult = true;
                        this.Close();
                    }
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ScreenStudio_InvalidProjectNameErrorMessage"),
                            LocalizationManager.GetString("ScreenStudio_CreateTaskError"),
                            this.Title, MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    this.nameTextBox.Focus();
                }
            }
            catch (Exception ex)
            {
                // Any exception in validation, configuration or conversion is logged as critical
                // and reported with the main window as owner. The dialog then stays open.
                PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceIds.OBJECT_SCREEN_STUDIO,
                                                  "Project Manger<Project> :: AfterInitializationComplete: Event: " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("ErrorOccured"), ex.Message, LocalizationManager.GetString("ScreenStudio_CreateTaskError"),
                                                           MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
            }
        }

        /// <summary>
        /// Configures the project to be auto-started.
        /// </summary>
        /// <param name="projectId">Specifies the project id that to be set</param>
        /// <returns>True if the configuration in ProjectId file is successful; otherwise, false</returns>
        Boolean SetAutoStartProject(long projectId)
        {
            // Stays true unless another existing project blocks the change.
            Boolean bSucceeded = true;
            if (IsProjectAutoStart)
            {
                // cannot set as auto start if the auto start project has been configured (not None) and the auto start project is
                // not this project
                if (ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId != 0 &&
                    ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId != projectId)
                {
                    //check if config ProjectId is a valid project
                    if (ProjectManager.Instance.ProjectConfiguration.ProjectCollection.ContainsKey(ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId))
                    {
                        // Reached only when a different, non-zero project id is configured and
                        // that project still exists. The user is told its name, and the method
                        // reports failure without changing the configured id.
                        string prompstring = ProjectManager.Instance.ProjectConfiguration.ProjectCollection[ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId].ProjectName;
                        string AutoStartCaption = LocalizationManager.GetString("ProjectAlreadyAutoStarted");
                        string AutoStart = string.Format(LocalizationManager.GetString("AutoStartChange"), prompstring);
                        EMDPMessageBox.ShowMessage(AutoStart, AutoStartCaption, this.Title, EVRELIO.WELDATEC.Common.MessageBoxButtons.OK,
                                EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);

                        bSucceeded = false;
                    }
                    else
                    {
                        // The configured id no longer names an existing project, so it is
                        // overwritten. Example: configured id 5, no project 5 in the collection,
                        // and editing project 7 sets it to 7.
                        ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId = projectId;
                    }
                }
                else
                {
                    // Covers both cases: no auto-start project (id 0), or this project already
                    // holds it.
                    ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId = projectId;
                }
            }
            else
            {
                if (ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId == projectId)
                {
                    // Unchecking removes auto-start only when this project held it, and 0 means
                    // none. Another project's setting is left alone.
                    ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId = 0;
                }
            }

            // project compile state changed, reset the flag.
            ProjectManager.Instance.ProjectConfiguration.IsAutoStartProjectSuccessCompile = false;
            // The compile flag has just been cleared on every path, including the failing one.
            return bSucceeded;
        }

        private void ConvertInchesToPixels(double projectWidthInInches, double projectHeightInInches)
        {
            // Reads the monitor DPI by reflection from non-public static SystemParameters
            // properties. GetValue gets null as its target because the properties are static.
            System.Reflection.PropertyInfo _monitorDpihorizontal = typeof(SystemParameters).GetProperty("MonitorDpihorizontal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            System.Reflection.PropertyInfo _monitorDpivertical = typeof(SystemParameters).GetProperty("MonitorDpivertical", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            int _monitorDpihorizontalValue = (int)_monitorDpihorizontal.GetValue(null, null);
            int _monitorDpiverticalValue = (int)_monitorDpivertical.GetValue(null, null);

            EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project project = this.DataContext as EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project;
            // Example: at 96 DPI, 10 inches gives 960 pixels. Width uses the horizontal DPI and
            // height the vertical DPI.
            project.ProjectWidthInPixels = _monitorDpihorizontalValue * projectWidthInInches;
            project.ProjectHeightInPixels = _monitorDpiverticalValue * projectHeightInInches;
        }

        private void txtPixelWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            // Example: empty text becomes "0", which parses to 0 and fails the positive test, so
            // an empty box ends as "1.00".
            if (string.IsNullOrEmpty(this.pixelWidthTextBox.Text))
            {
                this.pixelWidthTextBox.Text = "0";
            }

            double pixelWidth;
            // Anything that does not parse, or is not above zero, becomes "1.00"; parsing follows
            // the current culture.
            if (!double.TryParse(this.pixelWidthTextBox.Text, out pixelWidth) || pixelWidth <= 0)
            {
                this.pixelWidthTextBox.Text = "1.00";
            }
        }

        private void txtPixelWidth_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // http://msdn.microsoft.com/en-us/library/system.windows.input.key(v=vs.100).aspx
            // Allow to use tab, use keypad number, or simply number

            if (e.Key == Key.Tab || (Keyboard.Modifiers == ModifierKeys.None &&
                ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) &&
                this.pixelWidthTextBox.Text.Length < ResourceIds.PIXEL_WIDTH_MAXLENGTH))
            {
                // Tab always passes. A digit from the main row or the keypad passes only with no
                // modifier held and while the text is shorter than PIXEL_WIDTH_MAXLENGTH, measured
                // before the key is added. Example: with a limit of 4 and the text "1234", a fifth
                // digit is blocked.
                e.Handled = false;
            }
            else
            {
                // Every other key, the decimal point included, is marked handled and never reaches
                // the text box.
                e.Handled = true;
            }
        }

        private void txtPixelHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same repair as the pixel width box: empty goes to "0" and then to "1.00".
            if (string.IsNullOrEmpty(this.pixelHeightTextBox.Text))
            {
                this.pixelHeightTextBox.Text = "0";
            }

            double pixelHeight;
            if (!double.TryParse(this.pixelHeightTextBox.Text, out pixelHeight) || pixelHeight <= 0)
            {
                this.pixelHeightTextBox.Text = "1.00";
            }
        }

        private void txtPixelHeight_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Allow to use tab, use keypad number, or simply number
            if (e.Key == Key.Tab || (Keyboard.Modifiers == ModifierKeys.None &&
                ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) &&
                this.pixelHeightTextBox.Text.Length < ResourceIds.PIXEL_HEIGHT_MAXLENGTH))
            {
                // Same rule as the pixel width box, with PIXEL_HEIGHT_MAXLENGTH as the limit.
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void txtProjectWidth_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.inchWidthTextBox.Text))
            {
                // Empty becomes "0.00", which parses to 0 and is then replaced by "1.00".
                this.inchWidthTextBox.Text = "0.00";
            }

            double width;
            if (!double.TryParse(this.inchWidthTextBox.Text, out width) || width <= 0)
            {
                this.inchWidthTextBox.Text = "1.00";
            }
        }

        private void txtProjectWidth_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // http://msdn.microsoft.com/en-us/library/system.windows.input.key(v=vs.100).aspx
            // Allow to use tab, decimal point, use keypad number, or simply number
            if (e.Key == Key.Tab || e.Key == Key.Decimal || e.Key == Key.OemPeriod || (
                    Keyboard.Modifiers == ModifierKeys.None &&
                    ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                    (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) &&
                    this.inchWidthTextBox.Text.Length < ResourceIds.PROJECT_WIDTH_MAXLENGTH))
            {
                // Tab and both decimal-point keys pass here without the modifier or length checks.
                // Digits follow the pixel-box rule, with PROJECT_WIDTH_MAXLENGTH as the limit.
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            //prevent more than one decimal point
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
            {
                // Overrides the decision above. Example: with the text "2.5" a further point is
                // blocked, while with "25" it passes.
                if ((sender as TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
        }

        private void txtProjectHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.inchHeightTextBox.Text))
            {
                // Empty becomes "0.00", which parses to 0 and is then replaced by "1.00".
                this.inchHeightTextBox.Text = "0.00";
            }

            double height;
            if (!double.TryParse(this.inchHeightTextBox.Text, out height) || height <= 0)
            {
                this.inchHeightTextBox.Text = "1.00";
            }
        }

        private void txtProjectHeight_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // http://msdn.microsoft.com/en-us/library/system.windows.input.key(v=vs.100).aspx
            // Allow to use tab, decimal point, use keypad number, or simply number
            if (e.Key == Key.Tab || e.Key == Key.Decimal || e.Key == Key.OemPeriod || (
                Keyboard.Modifiers == ModifierKeys.None &&
                ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) &&
                this.inchHeightTextBox.Text.Length < ResourceIds.PROJECT_HEIGHT_MAXLENGTH))
            {
                // Same rule as the inch width box, with PROJECT_HEIGHT_MAXLENGTH as the limit.
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            //prevent more than one decimal point
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
            {
                if ((sender as TextBox).Text.IndexOf('.') > -1)
                {
                    // A second decimal point is rejected once the text already contains '.'.
                    e.Handled = true;
                }
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by SetProperty only when a value actually changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void SetProperty<T>(ref T field, T newValue, string propertyName)
        {
            // object.Equals handles null on either side, so an equal value, null to null included,
            // raises no event.
            if (!object.Equals(field, newValue))
            {
                field = newValue;
                // The null check covers the case where nothing has subscribed yet.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this,
                        new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// A plain property: setting it raises no PropertyChanged. SetAutoStartProject reads it
        /// when OK is clicked.
        /// </summary>
        public Boolean IsProjectAutoStart
        {
            get
            {
                return isProjectAutoStart;
            }
            set
            {
                isProjectAutoStart = value;
            }
        }

        private void txtProjectWidth_GotFocus(object sender, RoutedEventArgs e)
        {
            // The detector gets the native handle of the window that holds the box. Whenever it
            // reports 1, a toast with the localized warning is shown, each time the box gains
            // focus.
            if (EVRELIO.WELDATEC.Common.ImeModeDetector.IsImeFullMode((new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this.inchWidthTextBox))).Handle) == 1)
            {
                EVRELIO.WELDATEC.Controls.PopupToastMessageControl popUpToastDialogBox = new PopupToastMessageControl(LocalizationManager.GetString("ImeClosedWarningMsg"));
                popUpToastDialogBox.Show();
            }
        }

        private void txtProjectHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same check as the inch width box, done for the inch height box.
            if (EVRELIO.WELDATEC.Common.ImeModeDetector.IsImeFullMode((new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this.inchHeightTextBox))).Handle) == 1)
            {
                EVRELIO.WELDATEC.Controls.PopupToastMessageControl popUpToastDialogBox = new PopupToastMessageControl(LocalizationManager.GetString("ImeClosedWarningMsg"));
                popUpToastDialogBox.Show();
            }
        }

        private void txtPixelHeight_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same check as the inch width box, done for the pixel height box.
            if (EVRELIO.WELDATEC.Common.ImeModeDetector.IsImeFullMode((new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this.pixelHeightTextBox))).Handle) == 1)
            {
                EVRELIO.WELDATEC.Controls.PopupToastMessageControl popUpToastDialogBox = new PopupToastMessageControl(LocalizationManager.GetString("ImeClosedWarningMsg"));
                popUpToastDialogBox.Show();
            }
        }

        private void txtPixelWidth_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same check as the inch width box, done for the pixel width box.
            if (EVRELIO.WELDATEC.Common.ImeModeDetector.IsImeFullMode((new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this.pixelWidthTextBox))).Handle) == 1)
            {
                EVRELIO.WELDATEC.Controls.PopupToastMessageControl popUpToastDialogBox = new PopupToastMessageControl(LocalizationManager.GetString("ImeClosedWarningMsg"));
                popUpToastDialogBox.Show();
            }
        }
    }
}
