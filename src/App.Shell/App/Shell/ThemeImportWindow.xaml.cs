/*
 * Imports themes from a themes file into the application's theme store, through a WPF dialog. When
 * a file is chosen, the window reads a dictionary of themes keyed by ID into the grid. It also
 * copies the numerically named theme folders next to that file into a temporary restore folder.
 * The user checks themes and may rename them in the grid, and the checked ones collect in a
 * selection list. On import, each selected theme is processed in name order. A theme whose name
 * already exists triggers overwrite prompts that set shared flags. The importer then creates the
 * theme, copies its folder from the restore folder into the theme data folder, and rewrites its
 * record to the new ID. A result window follows, and the restore folder is deleted on completion,
 * on cancel and on closing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Configuration;
using System.Windows.Markup;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using System.ComponentModel;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Serializer;
using System.Windows.Threading;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using ImportExport = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.ImportExport;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;


namespace App.Shell
{
    /// <summary>
    /// Interaction logic for ThemeImportWindow.xaml
    /// </summary>
    public sealed partial class ThemeImportWindow : RibbonWindowBase
    {

        #region Members

        /// <summary>
        /// Reset to false for each theme in the import loop; ShowOverWriteMessage sets it when the
        /// user declines the overwrite or cancels all, so the theme is not created.
        /// </summary>
        Boolean _skipTheme;
        /// <summary>
        /// Reset to false for each theme; when true, the existing same-named theme is deleted and
        /// its ID is reused for the imported one.
        /// </summary>
        Boolean IsOverwrite;
        /// <summary>
        /// Set by the Apply All answer and not reset anywhere in this class, so later conflicts in
        /// the same run are overwritten without the four-button prompt.
        /// </summary>
        Boolean _applyAll;
        /// <summary>
        /// Once set, every remaining theme in the loop is skipped and recorded as failed, including
        /// the theme whose prompt set it.
        /// </summary>
        Boolean _cancelAll;
        /// <summary>
        /// Temporary folder filled by PrepareThemesFile with one subfolder per theme ID;
        /// StartImportScreens reads each theme's files from here.
        /// </summary>
        string _restorePath;
        /// <summary>
        /// Themes read from the chosen file, keyed by ID; GetThemeFromTag resolves checkbox tags
        /// against it, so it must be loaded before any theme can be checked.
        /// </summary>
        SerializableDictionary<long, IfFaceTheme> _dicThemeList;
        /// <summary>
        /// Themes the user has checked; cleared on every reload of the file, and sorted by name
        /// just before the import runs.
        /// </summary>
        List<IfFaceTheme> _lstSelectedThemes;
        /// <summary>
        /// Outcome rows (theme name and Success or Failed) shown in the result window; created on
        /// first import and cleared after the window is shown.
        /// </summary>
        ObservableCollection<ImportExportScreenStatus> _lstResultList;
        /// <summary>
        /// ID-to-name map rebuilt on each load; Add throws on a repeated ThemeID, and the callers'
        /// catch blocks then report the file as invalid.
        /// </summary>
        private Dictionary<long, string> ProjID;
        /// <summary>
        /// Set on every edit of the path box and cleared when loading starts, so leaving the box
        /// only reloads after the text actually changed.
        /// </summary>
        private Boolean _isFileContentChanged;
        #endregion Members

        #region Constructor

        public ThemeImportWindow()
        {
            // Must run first: the style lookup and the event wiring below use controls that
            // InitializeComponent creates.
            InitializeComponent();
            //Load style values from configuration file
            LoadStyleValueFromConfiguration();
            // Path box, browse button and closing handlers are attached in code here and detached
            // again in the Closing handler.
            this.RegisterCloseControlEvents();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Attaches the four handlers that drive loading, change tracking, browsing and cleanup;
        /// DeRegisterCloseControlEvents must detach the same set.
        /// </summary>
        private void RegisterCloseControlEvents()
        {
            this.FilePathTextBox.LostFocus += this.OnLoadThemesFileLostFocus;
            this.FilePathTextBox.TextChanged += this.OnProjectNameChanged;
            this.BrowseButton.Click += this.OnButtonBrowseClick;
            this.Closing += this.OnViewParameterWindowClosing;
        }

        /// <summary>
        /// Counterpart of RegisterCloseControlEvents, called from the Closing handler before the
        /// final cleanup.
        /// </summary>
        private void DeRegisterCloseControlEvents()
        {
            this.FilePathTextBox.LostFocus -= this.OnLoadThemesFileLostFocus;
            this.FilePathTextBox.TextChanged -= this.OnProjectNameChanged;
            this.BrowseButton.Click -= this.OnButtonBrowseClick;
            this.Closing -= this.OnViewParameterWindowClosing;
        }

        #region Private Methods

        //Load style values from the configuration file
        private void LoadStyleValueFromConfiguration()
        {
            // The selection list is created before the try block, so a failure in the style lookup
            // still leaves it ready for the check handlers.
            _lstSelectedThemes = new List<IfFaceTheme>();
            try
            {
                // If the style resource is not found the cast yields null and reading Setters
                // throws, which the catch below only logs.
                foreach (Setter setter in ((Style)ActionPanel.TryFindResource(ValuesDefinition.ThemeNameStyleKey)).Setters)
                {
                    if (setter.Property == TextBox.MaxLengthProperty)
                    {
                        int maxLengthValue;
                        // A missing or non-numeric setting leaves the value at 0, and a TextBox
                        // MaxLength of 0 means no length limit.
                        int.TryParse(ConfigurationManager.AppSettings[ValuesDefinition.ThemeNameMaxLengthKey], out maxLengthValue);
                        setter.Value = maxLengthValue;
                        // Only the first MaxLength setter in the style is changed.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        //Dump the import process status
        private void ShowImportResultScreen(ObservableCollection<ImportExportScreenStatus> pScreenResultType)
        {
            // Result window is modal and owned by the main window, so the code below runs only
            // after the user closes it.
            Window resultScreen = new ImportExportStatusWindow2(pScreenResultType, ValuesDefinition.ImportResultScreenMode);
            resultScreen.Owner = Application.Current.MainWindow;
            resultScreen.Title = (LocalizationManager.GetString(ValuesDefinition.ImportResultTitleKey));
            resultScreen.ShowDialog();
            // Rows are cleared once they have been shown so that a later import starts with an
            // empty result list.
            pScreenResultType.Clear();
            // Setting DialogResult requires this window to have been opened with ShowDialog; the
            // Close that follows raises Closing, which deletes the restore folder.
            this.DialogResult = true;
            this.Close();
        }

        //Start the import process
        private void StartImportScreens()
        {
            string projectDirectory = null;
            //if results list not exist than create new
            if (_lstResultList == null)
                _lstResultList = new ObservableCollection<ImportExportScreenStatus>();

            // Root of the installed themes; each imported theme gets a subfolder here named after
            // its new ID.
            string themeFolderPath = WELDATECApplicationSettings.GetThemeDataFolderPath();

            //Collect the existing themes that have the same name as a selected theme
            List<IfFaceTheme> matchedThemes = new List<IfFaceTheme>();
            // The size of matchedThemes decides the prompt style in ShowOverWriteMessage: more
            // than one conflict offers Apply All, exactly one offers Yes/No/Cancel.
            foreach (IfFaceTheme selectedTheme in _lstSelectedThemes)
            {
                // SingleOrDefault throws if two installed themes share the name; the exception
                // leaves this method and is reported by OnTreeNodeExpanded.
                IfFaceTheme existingTheme = ThemeManager.Instance.GetThemeList().Where(eachTheme => string.Equals(eachTheme.ThemeName, selectedTheme.ThemeName, StringComparison.Ordinal)).SingleOrDefault();
                if (existingTheme != null)
                {
                    matchedThemes.Add(existingTheme);
                }
            }

            foreach (IfFaceTheme theme in _lstSelectedThemes)
            {
                // Per-theme flags are cleared here, because ShowOverWriteMessage only sets them
                // when a conflict is found.
                _skipTheme = false;
                IsOverwrite = false;
                string currentExtractedPath = string.Empty;

                //set current theme extracting folder
                long DestThemeFolder = theme.ThemeID;
                string destDirectoryName = DestThemeFolder.ToString();
                // For example, ThemeID 42 is read from <restore folder>\42, matching the folder
                // names PrepareThemesFile copies.
                currentExtractedPath = Path.Combine(_restorePath, destDirectoryName);

                // Looked up again for each theme, using the possibly renamed name; themes created
                // or deleted earlier in this loop are already reflected in the list.
                IfFaceTheme matchMainTheme = ThemeManager.Instance.GetThemeList().Where(eachTheme => string.Equals(eachTheme.ThemeName, theme.ThemeName, StringComparison.Ordinal)).SingleOrDefault();

                //Check if the theme name already exists for theme import
                if (matchMainTheme != null && !_cancelAll)
                {
                    //If the directory does not exists in the extracted folder, dump the status and continue for other themes to import
                    if (!Directory.Exists(currentExtractedPath))
                    {
                        _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Failed });

                        //Set the fail message with theme name
                        var failMessage = LocalizationManager.GetString("MIP_ImportResultScreen_NoImportScreenFile");
                        failMessage = string.Format(failMessage, theme.ThemeName);
                        ShowFailMessage(failMessage);
                        continue;
                    }

                    // Sets IsOverwrite, _skipTheme, _applyAll or _cancelAll from the user's
                    // answer; the checks below read them.
                    ShowOverWriteMessage(matchMainTheme, matchedThemes);
                }
                else if (_cancelAll)
                {
                    _skipTheme = true;
                }
                if (!_skipTheme)
                {
                    // Checked again here for themes without a name conflict, which did not go
                    // through the check above.
                    if (!Directory.Exists(currentExtractedPath))
                    {
                        _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Failed });

                        //Set the fail message with theme name
                        var failMessage = LocalizationManager.GetString("MIP_ImportResultScreen_NoImportScreenFile");
                        failMessage = string.Format(failMessage, theme.ThemeName);
                        ShowFailMessage(failMessage);
                    }
                    else
                    {
                        try
                        {
                            if (theme != null)
                            {
                                // A fresh theme object from the manager carries over only the
                                // name; the source theme's ID is not reused unless overwriting.
                                IfFaceTheme newTheme = ThemeManager.Instance.GetNewThemeInfo();
                                newTheme.ThemeName = theme.ThemeName;

                                // The existing theme is deleted before the new one is created, and
                                // its ID is handed to the new theme, so the import takes its
                                // place.
                                if (IsOverwrite)
                                {
                                    newTheme.ThemeID = matchMainTheme.ThemeID;
                                    ThemeManager.Instance.DeleteTheme(matchMainTheme.ThemeID);
                                }

                                ThemeManager.Instance.CreateNewTheme(newTheme);

                                //Get Entire Theme Directory
                                projectDirectory = Path.Combine(themeFolderPath, newTheme.ThemeID.ToString());
                                // Copies the whole extracted folder, e.g. <restore>\42 into <theme
                                // data>\57 when the new ID is 57.
                                MainWindow2.CopyDirectoryTree(currentExtractedPath, projectDirectory, true);

                                // The record file is only rewritten when the copied theme contains
                                // a subfolder named ThemeRecordFolderName; the file itself is read
                                // from the theme folder's root.
                                string[] directories = Directory.GetDirectories(projectDirectory);
                                foreach (string tempDirName in directories)
                                {
                                    if (Path.GetFileName(tempDirName) != ValuesDefinition.ThemeRecordFolderName)
                                    {
                                        continue;
                                    }

                                    string lastKnownFormPositionFilePath = Path.Combine(projectDirectory, ValuesDefinition.ThemeRecordFileName);
                                    SerializableDictionary<int, GalneraThemeRecord> themeRecords = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<int, GalneraThemeRecord>), lastKnownFormPositionFilePath) as SerializableDictionary<int, GalneraThemeRecord>;
                                    if (themeRecords != null)
                                    {
                                        // Finds the record whose code equals the ID from the
                                        // imported file, i.e. the ID the copied files still refer
                                        // to.
                                        GalneraThemeRecord themeRecord = themeRecords.Values.FirstOrDefault(eachTheme => eachTheme.GalneraCode == theme.ThemeID);
                                        if (themeRecord != null)
                                        {
                                            string parameter = themeRecord.GalneraParametersString;
                                            // Plain text replacement of every occurrence of the
                                            // old ID's digits: with old ID 42 and new ID 57,
                                            // "id=42" becomes "id=57".
                                            parameter = parameter.Replace(theme.ThemeID.ToString(),
                                                newTheme.ThemeID.ToString());
                                            themeRecord.GalneraParametersString = parameter;
                                            // The record is stored back under its original code
                                            // and the whole dictionary is reserialized to the same
                                            // file.
                                            themeRecords[themeRecord.GalneraCode] = themeRecord;
                                            WELDATECSerializer.Serialize(themeRecords, Path.Combine(projectDirectory, ValuesDefinition.ThemeRecordFileName));
                                        }
                                    }
                                    // Stops after the first matching subfolder, so the record file
                                    // is processed at most once per theme.
                                    break;
                                }

                                //Add and show the success message for each theme import
                                _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Success });
                            }
                            else
                            {
                                _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Failed });
                                var message = LocalizationManager.GetString("SceneryControl_FailCreateTheme");
                                EMDPMessageBox.ShowMessage(string.Format(message, theme.ThemeName), LocalizationManager.GetString("SRD_General_Error"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure is logged, recorded and shown for this theme only; the
                            // loop continues with the next selected theme.
                            PlatformDiagnosticLogger.Instance.Logger.Critical(ValuesDefinition.LogCategory, ValuesDefinition.ImportThemeLogPrefix + ex.Message, ex.StackTrace);
                            _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Failed });

                            //Set the fail message with theme name
                            var message = LocalizationManager.GetString("SceneryControl_FailCreateTheme");
                            EMDPMessageBox.ShowMessage(string.Format(message, theme.ThemeName), LocalizationManager.GetString("SRD_General_Error"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                        }
                    }
                }
                // Every theme reached after cancel-all, including the one whose prompt chose it,
                // gets a Failed row.
                if (_cancelAll)
                {
                    _lstResultList.Add(new ImportExportScreenStatus { Entity = theme.ThemeName, Status = ImportExport.Failed });
                }
            }

            //if any theme was processed then result screen should be displayed
            if (_lstResultList.Count != 0)
            {
                // The result window closes this window after the user dismisses it, so the code
                // that follows runs with the window already closed.
                ShowImportResultScreen(_lstResultList);
                _lstResultList.Clear();
            }

            //delete restore folder
            MainWindow2.DeleteStaleDirectory(FilePathTextBox.Text, _restorePath, ValuesDefinition.RestoreFolderName);
        }

        /// <summary>
        /// Translates the user's answer into the shared flags read by StartImportScreens; the
        /// prompt depends on how many selected themes conflict overall, not on this theme alone.
        /// </summary>
        private void ShowOverWriteMessage(IfFaceTheme pMatchMainTheme, List<IfFaceTheme> pMatchThemes)
        {
            //set the overwrite message w.r.t theme name
            string overWriteMessage = LocalizationManager.GetString("MIP_ImportWindow_Overwrite_Message");
            overWriteMessage = string.Format(overWriteMessage, pMatchMainTheme.ThemeName);

            WELDATECMessageBoxResult result = default(WELDATECMessageBoxResult);
            // With Apply All already chosen, the multi-conflict prompt is skipped and the theme is
            // overwritten.
            if (!_applyAll)
            {
                if (pMatchThemes.Count > 1)
                {
                    // Four-button prompt, shown only when more than one selected theme clashes
                    // with an installed theme.
                    result = EMDPMessageBox.ShowMessage(overWriteMessage, LocalizationManager.GetString("VSG_General_Information"), Title, MessageBoxButtons.YesNoCancelApplyAll, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);

                    if (result == WELDATECMessageBoxResult.ApplyAll)
                    {
                        _applyAll = true;
                        IsOverwrite = true;
                    }
                    else if (result == WELDATECMessageBoxResult.Yes)
                    {
                        IsOverwrite = true;
                    }
                    else if (result == WELDATECMessageBoxResult.No || result == WELDATECMessageBoxResult.Cancel)
                    {
                        IsOverwrite = false;
                        _lstResultList.Add(new ImportExportScreenStatus { Entity = pMatchMainTheme.ThemeName, Status = ImportExport.Failed });
                        _skipTheme = true;
                    }
                    else if (result == WELDATECMessageBoxResult.OK)
                    {
                        _cancelAll = true;
                        _skipTheme = true;
                    }
                }
            }
            else
            {
                IsOverwrite = true;
            }

            // A single conflict always gets the three-button prompt; any answer other than Yes
            // skips the theme and records a failure.
            if (pMatchThemes.Count == 1)
            {
                result = EMDPMessageBox.ShowMessage(overWriteMessage, LocalizationManager.GetString("VSG_General_Information"), Title, MessageBoxButtons.YesNoCancel, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);
                if (result == WELDATECMessageBoxResult.Yes)
                {
                    IsOverwrite = true;
                }
                else
                {
                    _lstResultList.Add(new ImportExportScreenStatus { Entity = pMatchMainTheme.ThemeName, Status = ImportExport.Failed });
                    _skipTheme = true;
                }
            }
        }

        //Get the theme that belongs to the check box tag
        private IfFaceTheme GetThemeFromTag(object pTag)
        {
            long themeID;
            // A tag that does not parse gives ID 0; an ID missing from _dicThemeList makes the
            // indexer throw KeyNotFoundException. Example: tag "42" returns _dicThemeList[42].
            long.TryParse(pTag.ToString(), out themeID);
            return _dicThemeList[themeID];
        }

        //Show the fail message
        private void ShowFailMessage(string pMessage)
        {
            // Error box owned by the main window with a localized caption; shared by the
            // missing-folder and file-loading failures.
            EMDPMessageBox.ShowMessage(pMessage, LocalizationManager.GetString(ValuesDefinition.FailMessageTitleKey), Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
        }

        //Get the folder of the given file path, or null if it cannot be determined
        private static string GetFolderOfPath(string pPath)
        {
            try
            {
                // For example, "C:\themes\set.thm" gives "C:\themes"; an invalid path throws and
                // is turned into null for the caller's comparison.
                return Path.GetDirectoryName(pPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        //Load the themes from the selected file
        private void LoadRestoreThemes()
        {
            // State is reset before any validation, so every early return leaves an empty grid and
            // a disabled import button.
            _dicThemeList = null;
            //Disable ok button till import operation
            ImportButton.IsEnabled = false;
            //clear theme listing
            ThemeGrid.ItemsSource = null;
            // Cleared before validation, so a rejected path is not loaded again on lost focus
            // until the text changes or the grid is empty.
            _isFileContentChanged = false;

            int maxLength;
            int maxfileLength;
            int.TryParse(ConfigurationManager.AppSettings[ValuesDefinition.AppendedPathLengthKey], out maxLength);
            int.TryParse(ConfigurationManager.AppSettings[ValuesDefinition.MaxFilePathLengthKey], out maxfileLength);
            // The path must leave room for the appended length: with a maximum of 260 and an
            // appended length of 40, a 230-character path is rejected since 230 + 40 > 260.
            // Missing settings parse as 0.
            if ((FilePathTextBox.Text.ToString()).Length > maxfileLength || ((FilePathTextBox.Text.ToString()).Length + maxLength) > maxfileLength)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Scene_Entity_Name_Too_Long"), LocalizationManager.GetString("Scene_Name_Too_Long"), LocalizationManager.GetString("SET_General_Title"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                return;
            }

            if (!string.IsNullOrEmpty(FilePathTextBox.Text))
            {
                string sourceFileFullPath = FilePathTextBox.Text;
                try
                {
                    // Shows the busy window and blocks until its reset event is signaled, before
                    // the folder copy starts.
                    WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                    WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                    // Invoke runs PrepareThemesFile synchronously on this window's dispatcher; any
                    // exception it throws is logged by the catch below.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => PrepareThemesFile(sourceFileFullPath)));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(ValuesDefinition.LogCategory, ValuesDefinition.LoadThemesLogPrefix + ex.Message, ex.StackTrace);
                }
                finally
                {
                    // The busy window is closed whether or not preparing the restore folder
                    // succeeded.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                }

                //if the file does not exist then show error and clean up
                if (!File.Exists(sourceFileFullPath))
                {
                    string failMessage = LocalizationManager.GetString(ValuesDefinition.FileNotFoundMessageKey);
                    ShowFailMessage(failMessage);
                    MainWindow2.DeleteStaleDirectory(FilePathTextBox.Text, _restorePath, ValuesDefinition.RestoreFolderName);
                    return;
                }

                try
                {
                    // A file of another type gives null through the as cast, and reading Values
                    // then throws, which ends in the invalid-file message.
                    _dicThemeList = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), sourceFileFullPath) as SerializableDictionary<long, IfFaceTheme>;
                    _lstSelectedThemes.Clear();
                    // The same name-sorted list is the grid source and the map source;
                    // CheckIfThemeExists relies on the grid source being a List.
                    List<IfFaceTheme> themeList = _dicThemeList.Values.OrderBy(i => i.ThemeName).ToList();
                    ThemeGrid.ItemsSource = themeList;
                    AssignThemesToDictionary(themeList);
                }
                catch (Exception ex)
                {
                    //Incorrect formatted file to restore
                    string failMessage = LocalizationManager.GetString(ValuesDefinition.InvalidFileMessageKey);
                    ShowFailMessage(failMessage);
                    MainWindow2.DeleteStaleDirectory(FilePathTextBox.Text, _restorePath, ValuesDefinition.RestoreFolderName);
                    PlatformDiagnosticLogger.Instance.Logger.Critical(ValuesDefinition.LogCategory, ValuesDefinition.LoadThemesLogPrefix + ex.Message, ex.StackTrace);
                }
            }
        }

        //Check whether the file has the theme file extension
        private Boolean IsValidThemeFile(string pFilePath)
        {
            // Starts invalid; only a non-empty extension that matches ThemeFileType after
            // lowercasing sets it to true.
            Boolean isValid = false;
            try
            {
                string fileType = Path.GetExtension(pFilePath);
                if (!string.IsNullOrWhiteSpace(fileType))
                {
                    // GetExtension includes the leading dot, so "set.THM" is compared as ".thm".
                    if (fileType.ToLower() == ValuesDefinition.ThemeFileType)
                    {
                        isValid = true;
                    }
                    else
                    {
                        // Wrong extension, missing extension and a thrown check all clear the
                        // loaded themes and disable import before showing their message.
                        _dicThemeList = null;
                        ImportButton.IsEnabled = false;
                        ThemeGrid.ItemsSource = null;
                        string message = LocalizationManager.GetString(ValuesDefinition.WrongFileTypeMessageKey);
                        string caption = LocalizationManager.GetString(ValuesDefinition.InvalidFileTitleKey);
                        EMDPMessageBox.ShowMessage(message, caption, Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                    }
                }
                else
                {
                    _dicThemeList = null;
                    ImportButton.IsEnabled = false;
                    ThemeGrid.ItemsSource = null;
                    string message = LocalizationManager.GetString(ValuesDefinition.MissingFileTypeMessageKey);
                    string caption = LocalizationManager.GetString(ValuesDefinition.InvalidFileTitleKey);
                    EMDPMessageBox.ShowMessage(message, caption, Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                }
            }
            catch
            {
                _dicThemeList = null;
                ImportButton.IsEnabled = false;
                ThemeGrid.ItemsSource = null;
                string message = LocalizationManager.GetString(ValuesDefinition.FileCheckFailedMessageKey);
                string caption = LocalizationManager.GetString(ValuesDefinition.FileCheckFailedTitleKey);
                EMDPMessageBox.ShowMessage(message, caption, Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
            }
            return isValid;
        }

        #endregion

        #region Events

        //While clicking on import, start the import process
        private void OnTreeNodeExpanded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Sorting by name makes themes import, prompt and appear in the result list in
                // alphabetical order.
                _lstSelectedThemes = _lstSelectedThemes.OrderBy(i => i.ThemeName).ToList();

                StartImportScreens();
            }
            catch (Exception ex)
            {
                // Exceptions escaping the import loop are logged and shown, and the window stays
                // open.
                PlatformDiagnosticLogger.Instance.Logger.Critical(ValuesDefinition.LogCategory, ValuesDefinition.StartImportLogPrefix + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("VSG_General_ErrorDetials"), ex.Message, LocalizationManager.GetString("VSG_General_ErrorMessage"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
            }
        }

        //Close the window without importing
        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            //Clean up the restore folder
            MainWindow2.DeleteStaleDirectory(FilePathTextBox.Text, _restorePath, ValuesDefinition.RestoreFolderName);

            DialogResult = false;
            Close();
        }

        //To display help topic
        private void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the help topic for theme import.
            WELDATECHelpProvider.ShowIfFaceTopic(ValuesDefinition.ThemeImportHelpTopic);
        }

        //Open Browse dialog
        private void OnButtonBrowseClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // The filter is a localized label followed by the ThemeFileFilter pattern suffix.
            openFileDialog.Filter = LocalizationManager.GetString("VIS_ExportCollenction_SelectFile") + ValuesDefinition.ThemeFileFilter;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Clearing the path first means the lost-focus handler skips its stale-folder
                // check until a new restore folder is prepared.
                _restorePath = null;
                // Setting the text to empty first makes TextChanged fire even when the same file
                // is chosen again.
                FilePathTextBox.Text = string.Empty;
                FilePathTextBox.Text = openFileDialog.FileName;
                // Loading here clears the change flag, so the lost-focus that follows does not
                // load the file a second time.
                LoadRestoreThemes();
            }
        }

        //Delegate the event to be handled when a theme is being selected for import
        private void OnThemeChecked(object sender, RoutedEventArgs e)
        {
            var eventSender = (CheckBox)sender;
            // IsChecked is a nullable bool; only a definite true adds the theme.
            if (eventSender.IsChecked == true)
            {
                // The tag carries the theme ID, which GetThemeFromTag resolves against the loaded
                // dictionary.
                var tag = eventSender.Tag;
                if (tag != null)
                {
                    //Get the theme selected
                    IfFaceTheme theme = GetThemeFromTag(tag);

                    //If not present in the list, add to the _lstSelectedThemes
                    if (_lstSelectedThemes.Contains(theme) == false)
                    {
                        _lstSelectedThemes.Add(theme);

                        // Import is enabled only while a file path is present.
                        if (ImportButton.IsEnabled == false && !string.IsNullOrEmpty(FilePathTextBox.Text))
                        {
                            ImportButton.IsEnabled = true;
                        }
                    }
                }
            }
        }
        private void OnThemeUnChecked(object sender, RoutedEventArgs e)
        {
            var eventSender = (CheckBox)sender;
            var tag = eventSender.Tag;
            if (tag != null)
            {
                //Get the theme selected
                IfFaceTheme theme = GetThemeFromTag(tag);

                //if theme exist then remove it
                if (_lstSelectedThemes.Contains(theme) == true)
                {
                    _lstSelectedThemes.Remove(theme);
                }
            }

            //If theme list empty then disable ok button
            if (_lstSelectedThemes.Count == 0)
            {
                ImportButton.IsEnabled = false;
            }
        }

        //On zip path text field changed
        private void OnWaitForFocusChange(object sender, TextChangedEventArgs e)
        {
            // Same load as LoadRestoreThemes, without preparing or cleaning the restore folder and
            // without clearing the change flag.
            _dicThemeList = null;
            //Disable ok button till import operation
            ImportButton.IsEnabled = false;
            //clear theme listing
            ThemeGrid.ItemsSource = null;

            int maxLength;
            int maxfileLength;
            int.TryParse(ConfigurationManager.AppSettings[ValuesDefinition.AppendedPathLengthKey], out maxLength);
            int.TryParse(ConfigurationManager.AppSettings[ValuesDefinition.MaxFilePathLengthKey], out maxfileLength);
            if ((FilePathTextBox.Text.ToString()).Length > maxfileLength || ((FilePathTextBox.Text.ToString()).Length + maxLength) > maxfileLength)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Scene_Entity_Name_Too_Long"), LocalizationManager.GetString("Scene_Name_Too_Long"), LocalizationManager.GetString("SET_General_Title"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                return;
            }

            if (!string.IsNullOrEmpty(FilePathTextBox.Text))
            {
                string sourcefullfilepath = FilePathTextBox.Text;
                //if zip file not exist than show error and hide theme listing
                if (File.Exists(sourcefullfilepath) == false)
                {
                    string failMessage = LocalizationManager.GetString(ValuesDefinition.FileNotFoundMessageKey);
                    ShowFailMessage(failMessage);
                }
                else
                {
                    try
                    {
                        _dicThemeList = WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), sourcefullfilepath) as SerializableDictionary<long, IfFaceTheme>;

                        _lstSelectedThemes.Clear();
                        List<IfFaceTheme> ThemeLst = _dicThemeList.Values.OrderBy(i => i.ThemeName).ToList();
                        ThemeGrid.ItemsSource = ThemeLst;
                        AssignThemesToDictionary(ThemeLst);
                    }
                    catch (Exception you)
                    {
                        //Incorrect formatted zip file to restore
                        string Dam = LocalizationManager.GetString(ValuesDefinition.InvalidFileMessageKey);
                        ShowFailMessage(Dam);
                        PlatformDiagnosticLogger.Instance.Logger.Critical(ValuesDefinition.LogCategory, ValuesDefinition.ReadThemesLogPrefix + you.Message, you.StackTrace);
                    }
                }
            }
        }

        private void AssignThemesToDictionary(List<IfFaceTheme> pThemes)
        {
            // A new map is built on each load, so entries from a previously loaded file do not
            // remain.
            ProjID = new Dictionary<long, string>();
            foreach (IfFaceTheme project in pThemes)
            {
                ProjID.Add(project.ThemeID, project.ThemeName);
            }
        }

        //Validate the edited theme name.
        private void OnCellEdited(object sender, DataGridCellEditEndingEventArgs e)
        {
            var textBox = e.EditingElement as TextBox;

            if (textBox != null)
            {
                //Get selected theme
                IfFaceTheme theme = e.Row.Item as IfFaceTheme;
                if (theme != null)
                {
                    //Store current theme name for validation
                    var existingName = theme.ThemeName.Trim(' ', '\b');


                    //Remove white spaces
                    theme.ThemeName = textBox.Text = textBox.Text.Trim(' ', '\b');

                    //Validate theme name
                    if (textBox.Text.IsValidTaskName() == false)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("System_Name_Not_Valid"), LocalizationManager.GetString("General_NotValid"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                        // Model and editor are restored together, and focus returns to the editor
                        // so the user can correct the name.
                        textBox.Text = theme.ThemeName = existingName;
                        textBox.Focus();
                        return;
                    }

                    //Check if the theme name already exists
                    if (CheckIfThemeExists(textBox.Text))
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("System_Name_Not_Valid"), LocalizationManager.GetString("System_Name_Duplicate"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
                        textBox.Text = theme.ThemeName = existingName;
                        textBox.Focus();
                    }
                }
            }
        }

        //Check whether the theme name occurs more than once in the grid
        private Boolean CheckIfThemeExists(string itemID)
        {
            Boolean exists = false;
            // Case-sensitive exact match counted over the grid rows; the edited row already holds
            // the new name, so a count above 1 means another row has it. Example: rows "A" and
            // "B", editing "B" to "A" gives 2.
            if ((ThemeGrid.ItemsSource as List<IfFaceTheme>).Count(obj => obj.ThemeName == itemID) > 1)
            {
                exists = true;
            }
            return exists;
        }

        //Sets if the file path has changed
        private void OnProjectNameChanged(object sender, TextChangedEventArgs e)
        {
            // Fires for typing and for programmatic changes alike.
            _isFileContentChanged = true;
        }

        //Once the control focus lost, load the themes from the file 
        private void OnLoadThemesFileLostFocus(object sender, RoutedEventArgs e)
        {
            //Get the source file path
            string sourceFileFullPath = FilePathTextBox.Text;

            //If new file path is gven/present
            if (_restorePath != null && string.Compare(GetFolderOfPath(sourceFileFullPath), _restorePath) != 0) //Compare strings
            {
                MainWindow2.DeleteStaleDirectory(_restorePath, _restorePath, ValuesDefinition.RestoreFolderName);
            }

            //Load the files if only content is changed in the file
            if (_isFileContentChanged || ThemeGrid.Items.Count <= 0)
            {
                LoadRestoreThemes();
            }
        }

        private void OnViewParameterWindowClosing(object sender, CancelEventArgs e)
        {
            // Handlers are detached before cleanup, so no further text or focus events reach this
            // window while it closes.
            this.DeRegisterCloseControlEvents();
            // Runs on every way the window closes: after import, from the cancel handler, or from
            // the title bar.
            MainWindow2.DeleteStaleDirectory(FilePathTextBox.Text, _restorePath, ValuesDefinition.RestoreFolderName);
        }

        #endregion Events

        //Delegate the handling of eneter key press
        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter on the last row is intercepted; on other rows the grid handles the key
            // itself.
            if (e.Key == Key.Return)
            {
                // With no current item IndexOf gives -1, so i + 1 equals the item count only when
                // the grid is empty.
                int i = ThemeGrid.Items.IndexOf(ThemeGrid.CurrentCell.Item);
                if (ThemeGrid.Items.Count == i + 1)
                {
                    // Moves focus out of the grid below the last row and marks the key handled so
                    // the grid does not process it too.
                    ThemeGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                }
            }
        }

        private void OnGridCellGotFocus(object sender, RoutedEventArgs e)
        {
            // Enters edit mode as soon as a cell gets focus, so a click or tab starts renaming
            // directly.
            ThemeGrid.BeginEdit(e);
        }

        //Copy the theme folders beside the themes file into a restore folder, which the import reads and deletes afterwards
        private void PrepareThemesFile(string themesFile)
        {
            // A fixed folder under the user's temp path, set before any copying so the cleanup
            // calls can find it even if the copy fails.
            _restorePath = Path.Combine(Path.GetTempPath(), ValuesDefinition.RestoreFolderName);
            if (Directory.Exists(_restorePath))
            {
                // Deleted recursively first so folders from a previously chosen file do not
                // remain.
                Directory.Delete(_restorePath, true);
            }
            foreach (string themeFolder in Directory.GetDirectories(Path.GetDirectoryName(themesFile)))
            {
                long themeId;
                // Only subfolders whose names parse as a long are copied, e.g. "42" is copied and
                // "Images" is ignored, matching the ID-named folders StartImportScreens looks for.
                if (long.TryParse(Path.GetFileName(themeFolder), out themeId))
                {
                    MainWindow2.CopyDirectoryTree(themeFolder, Path.Combine(_restorePath, Path.GetFileName(themeFolder)), true);
                }
            }
        }

        #endregion Methods
    }
}
