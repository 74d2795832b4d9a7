/*
 * Lets the user pick a packaged screens file, unpacks it into a temporary import folder,
 * deserializes the screens configuration inside it and lists its screens in a grid sorted by name,
 * where rows can be ticked and renamed. Importing walks the ticked screens in name order and
 * matches each one by name against the current project's screens. On a conflict it asks whether to
 * overwrite, then creates a new screen record, copies the screen's folder into the project's
 * screens folder and rescales it when sizes differ. The skip and overwrite flags carry the user's
 * answers from ConfirmOverwrite back to the import loop, and per-screen outcomes collect in
 * importStatuses for a final status window. The temporary import folder is deleted after import,
 * on cancel, on load failures and when the window closes.
 */
namespace App.Shell
{
    using Microsoft.Win32;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.WELDATEC.Controls;
    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.WELDATEC.Platform.Common.Entities;
    using EVRELIO.WELDATEC.Serializer;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
    using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
    using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

    public sealed partial class ScreenImportWindow2 : RibbonWindowBase
    {
        // Fields
        private List<Screen> selectedScreens;
        /// <summary>
        /// Configuration deserialized from the chosen file; FindScreen resolves ticked rows against
        /// it, and every reload or failed check resets it to null.
        /// </summary>
        private ScreensConfiguration screensConfiguration;
        /// <summary>
        /// Reset to false at the start of each loop pass; once set, the current screen is not
        /// copied into the project.
        /// </summary>
        private bool skipCurrentScreen;
        /// <summary>
        /// Set by ConfirmOverwrite; makes the loop delete the existing screen's folders and reuse
        /// its id instead of taking a fresh one.
        /// </summary>
        private bool overwriteCurrentScreen;
        /// <summary>
        /// Created on first import, filled with one entry per screen outcome, and cleared once the
        /// status window has shown it.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> importStatuses;
        /// <summary>
        /// Set only by a Yes-to-all answer and never cleared in this class, so later conflicts in
        /// the same window are overwritten without a prompt.
        /// </summary>
        private bool overwriteAll;
        /// <summary>
        /// Set only by a No-to-all answer; later conflicting screens skip the prompt and are
        /// reported as failed at the end of their loop pass.
        /// </summary>
        private bool skipAll;
        /// <summary>
        /// Folder that unpacking the package produced; it is null until a file has been loaded, and
        /// deleting it is guarded by Directory.Exists, which returns false for null.
        /// </summary>
        private string importFolder;
        /// <summary>
        /// Maps each loaded screen id to its name; it is rebuilt on every successful load and stays
        /// null until then.
        /// </summary>
        private Dictionary<long, string> screenNames;
        /// <summary>
        /// Raised by every text edit and cleared by LoadScreensFile; LostFocus reloads only while
        /// it is set or while the grid is empty.
        /// </summary>
        private bool pathChanged;

        // Methods
        public ScreenImportWindow2()
        {
            // InitializeComponent must run first, because the next two calls touch elements such
            // as rootPanel and pathTextBox that the markup creates.
            this.InitializeComponent();
            this.InitializeState();
            this.AttachHandlers();
        }

        /// <summary>
        /// Each handler attached here is removed again by DetachHandlers, which runs from the
        /// Closing handler attached on the last line.
        /// </summary>
        private void AttachHandlers()
        {
            this.pathTextBox.LostFocus += new RoutedEventHandler(this.PathTextBox_LostFocus);
            this.pathTextBox.TextChanged += new TextChangedEventHandler(this.PathTextBox_TextChanged);
            this.browseButton.Click += new RoutedEventHandler(this.BrowseButton_Click);
            base.Closing += new CancelEventHandler(this.Window_Closing);
        }

        /// <summary>
        /// Mirrors AttachHandlers one for one; called from Window_Closing so the window's own
        /// controls no longer call back into it.
        /// </summary>
        private void DetachHandlers()
        {
            this.pathTextBox.LostFocus -= new RoutedEventHandler(this.PathTextBox_LostFocus);
            this.pathTextBox.TextChanged -= new TextChangedEventHandler(this.PathTextBox_TextChanged);
            this.browseButton.Click -= new RoutedEventHandler(this.BrowseButton_Click);
            base.Closing -= new CancelEventHandler(this.Window_Closing);
        }

        /// <summary>
        /// Starts an empty selection, then overwrites the MaxLength setter of a style looked up in
        /// rootPanel's resources with a value taken from the application settings.
        /// </summary>
        private void InitializeState()
        {
            this.selectedScreens = new List<Screen>();
            try
            {
                // If the resource is missing, the cast yields null and reading Setters throws; the
                // catch below logs that and the window still opens.
                foreach (Setter setter in ((Style)this.rootPanel.TryFindResource(ResourceStrings.jd(904698534))).Setters)
                {
                    if (setter.Property == System.Windows.Controls.TextBox.MaxLengthProperty)
                    {
                        int num;
                        // TryParse leaves 0 when the setting is missing or not a number, and a WPF
                        // TextBox treats MaxLength 0 as no limit.
                        int.TryParse(ConfigurationManager.AppSettings[ResourceStrings.jd(904695387)], out num);
                        setter.Value = num;
                        // Only the first MaxLength setter is changed; the method stops there
                        // without visiting the remaining setters.
                        return;
                    }
                }
            }
            catch (Exception exception)
            {
                // The namespace of the declaring type is passed as the log source.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, exception.Message, exception.StackTrace);
            }
        }

        /// <summary>
        /// Shows the collected outcomes modally, owned by the main window; after that window
        /// closes, it clears the list and closes this dialog with a true result.
        /// </summary>
        private void ShowImportResults(System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> statuses)
        {
            Window wnd = new ImportExportStatusWindow2(statuses, ResourceStrings.jd(904693396));
            wnd.Owner = Application.Current.MainWindow;
            wnd.Title = LocalizationManager.GetString(ResourceStrings.jd(904698555));
            wnd.ShowDialog();
            statuses.Clear();
            base.DialogResult = true;
            base.Close();
        }

        /// <summary>
        /// Imports every ticked screen in selectedScreens order, one pass per screen, and records
        /// one status per screen outcome. Exceptions from the name matching escape to
        /// ImportButton_Click, while errors during the copy step are caught for each screen so the
        /// loop moves on.
        /// </summary>
        private void ImportSelectedScreens()
        {
            ImportScreenCapture importCapture;
            Screen screen;
            // Created on first use; it is kept between calls and cleared after each results
            // display.
            if (this.importStatuses == null)
            {
                this.importStatuses = new System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus>();
            }
            long projectId = ProjectManager.Instance.CurrentProjectId;
            string projectScreensFolderPath = WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId.ToString());
            // Names the main window reports as its window tags are reserved; an imported screen
            // that conflicts under one of these names is rejected.
            List<string> internalScreenNames = ((MainWindow2)Application.Current.MainWindow).GetWindowTags();
            // Collects the project screens that share a name with some ticked screen. Its count
            // decides whether ConfirmOverwrite offers the all-buttons (more than one conflict) or
            // plain Yes/No (exactly one).
            List<Screen> selectedScreensLat = new List<Screen>();
            foreach (Screen selected in this.selectedScreens)
            {
                ScreenMatchCapture matchCapture = new ScreenMatchCapture
                {
                    Screen = selected
                };
                // Name equality is exact and case-sensitive; two project screens with the same
                // name make SingleOrDefault throw, which ImportButton_Click catches and logs.
                Screen match = ProjectManager.Instance.ScreenConfiguration.ScreenCollection.Values.Where<Screen>(new Func<Screen, bool>(matchCapture.IsSameScreen)).SingleOrDefault<Screen>();
                if (match != null)
                {
                    selectedScreensLat.Add(match);
                }
            }
            foreach (Screen screen2 in this.selectedScreens)
            {
                importCapture = new ImportScreenCapture
                {
                    Screen = screen2
                };
                // The per-screen answers must not leak from the previous pass, so both are cleared
                // before this screen is examined.
                this.skipCurrentScreen = false;
                this.overwriteCurrentScreen = false;
                string screenIdText = importCapture.Screen.ScreenId.ToString();
                // Inside the unpacked package each screen's files sit in a folder named after the
                // imported screen's own id.
                string sourcePath = Path.Combine(this.importFolder, screenIdText);
                // The project screen this import would replace, matched by name; null means the
                // screen is simply added.
                screen = ProjectManager.Instance.ScreenConfiguration.ScreenCollection.Values.Where<Screen>(new Func<Screen, bool>(importCapture.IsSameScreen)).SingleOrDefault<Screen>();
                string existingScreenPath = null;
                // Conflict handling runs only while No-to-all has not been chosen; otherwise the
                // next branch skips the screen without asking.
                if ((screen != null) && !this.skipAll)
                {
                    // The existing folder is named by the project screen's id, which may differ
                    // from the imported screen's id used for sourcePath.
                    existingScreenPath = Path.Combine(projectScreensFolderPath, screen.ScreenId.ToString());
                    // The project's master screen is never replaced: the user is warned, it is
                    // recorded as a duplicate not imported, and the loop moves on.
                    if (object.Equals(ProjectManager.Instance.GetProject(projectId).MasterScreenId, screen.ScreenId))
                    {
                        EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString(ResourceStrings.jd(904693129)), screen.Name), LocalizationManager.GetString(ResourceStrings.jd(904693174)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Warning, this, DefaultMessageBoxButton.OK);
                        this.importStatuses.Add(new ImportExportScreenStatus
                        {
                            Entity = screen.Name,
                            Status = ImportExport.DuplicateNotImported
                        });
                        continue;
                    }
                    // A reserved window name cannot be overwritten; ReportInternalScreenConflict
                    // records the failure and sets skipCurrentScreen, so no copy follows.
                    if (internalScreenNames.Contains(importCapture.Screen.Name))
                    {
                        this.ReportInternalScreenConflict(importCapture.Screen);
                    }
                    else
                    {
                        // The source folder is checked before the overwrite prompt, so the user is
                        // not asked about a screen whose files cannot be copied anyway.
                        if (!Directory.Exists(sourcePath))
                        {
                            this.importStatuses.Add(new ImportExportScreenStatus
                            {
                                Entity = importCapture.Screen.Name,
                                Status = ImportExport.FailedToImport
                            });
                            string message = LocalizationManager.GetString(ResourceStrings.jd(904699523));
                            message = string.Format(message, importCapture.Screen.Name);
                            this.ShowError(message);
                            continue;
                        }
                        // Sets overwriteCurrentScreen or skipCurrentScreen (and possibly the
                        // all-flags) from the user's answer.
                        this.ConfirmOverwrite(screen, selectedScreensLat);
                    }
                }
                else if ((screen != null) && this.skipAll)
                {
                    this.skipCurrentScreen = true;
                }
                // Reached by non-conflicting screens (both flags false, so a fresh screen is
                // created) and by conflicts the user chose to overwrite.
                if (!this.skipCurrentScreen)
                {
                    // For screens without a conflict this is the first check that the package
                    // actually holds their folder.
                    if (!Directory.Exists(sourcePath))
                    {
                        this.importStatuses.Add(new ImportExportScreenStatus
                        {
                            Entity = importCapture.Screen.Name,
                            Status = ImportExport.FailedToImport
                        });
                        string message = LocalizationManager.GetString(ResourceStrings.jd(904699523));
                        message = string.Format(message, importCapture.Screen.Name);
                        this.ShowError(message);
                    }
                    else
                    {
                        try
                        {
                            if (importCapture.Screen != null)
                            {
                                // The new record takes name, description and size from the
                                // imported screen; all other values come from GetNewScreenInfo.
                                Screen newScreenInfo = ScreenManager.Instance.GetNewScreenInfo();
                                newScreenInfo.Name = importCapture.Screen.Name;
                                newScreenInfo.Description = importCapture.Screen.Description;
                                newScreenInfo.ScreenHeight = importCapture.Screen.ScreenHeight;
                                newScreenInfo.ScreenWidth = importCapture.Screen.ScreenWidth;
                                // For an overwrite the old screen's source and compiled folders
                                // are removed and its id is reused. The old entry is dropped from
                                // the collections before CreateNewScreen registers the replacement
                                // under that id.
                                if (this.overwriteCurrentScreen)
                                {
                                    // existingScreenPath is only set when the conflict branch ran,
                                    // so folders are deleted only for a matched screen.
                                    if (existingScreenPath != null)
                                    {
                                        if (Directory.Exists(existingScreenPath))
                                        {
                                            Directory.Delete(existingScreenPath, true);
                                        }
                                        // Compiled output for the same id is deleted as well, so
                                        // nothing built from the old screen stays behind.
                                        string projectCompiledScreensFolderPath = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectId.ToString());
                                        long num8 = screen.ScreenId;
                                        string compiledScreenPath = Path.Combine(projectCompiledScreensFolderPath, num8.ToString());
                                        if (Directory.Exists(compiledScreenPath))
                                        {
                                            Directory.Delete(compiledScreenPath, true);
                                        }
                                    }
                                    newScreenInfo.ScreenId = screen.ScreenId;
                                    ScreenManager.Instance.RemoveScreenFromCollections(screen.ScreenId, screen.Name, ProjectManager.Instance.CurrentProjectId);
                                }
                                ScreenManager.Instance.CreateNewScreen(newScreenInfo, ProjectManager.Instance.CurrentProjectId);
                                // The destination folder is named by the new record's id: the old
                                // id for an overwrite, otherwise the id GetNewScreenInfo supplied.
                                string destinationPath = Path.Combine(projectScreensFolderPath, newScreenInfo.ScreenId.ToString());
                                MainWindow2.CopyDirectoryTree(sourcePath, destinationPath, true);
                                Project project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
                                // When the imported screen's size does not match the project, the
                                // copied files are rescaled and saved in place at destinationPath.
                                if (!ScreenLoader.GetInstance().IsScreenSizeMatching(newScreenInfo, project))
                                {
                                    ScreenLoader.GetInstance().ScaleAndSaveScreen(newScreenInfo, project, destinationPath);
                                }
                                this.importStatuses.Add(new ImportExportScreenStatus
                                {
                                    Entity = importCapture.Screen.Name,
                                    Status = ImportExport.Success
                                });
                            }
                            else
                            {
                                this.importStatuses.Add(new ImportExportScreenStatus
                                {
                                    Entity = importCapture.Screen.Name,
                                    Status = ImportExport.FailedToImport
                                });
                                EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString(ResourceStrings.jd(904699565)), importCapture.Screen.Name), LocalizationManager.GetString(ResourceStrings.jd(904699605)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                            }
                        }
                        catch (Exception exception)
                        {
                            PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904699647) + exception.Message, exception.StackTrace);
                            this.importStatuses.Add(new ImportExportScreenStatus
                            {
                                Entity = importCapture.Screen.Name,
                                Status = ImportExport.FailedToImport
                            });
                            EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString(ResourceStrings.jd(904699565)), importCapture.Screen.Name), LocalizationManager.GetString(ResourceStrings.jd(904699605)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                        }
                    }
                }
                // Covers screens skipped because of No-to-all, including the one on which
                // No-to-all was chosen, because ConfirmOverwrite adds no status for that answer.
                if (this.skipAll && this.skipCurrentScreen)
                {
                    this.importStatuses.Add(new ImportExportScreenStatus
                    {
                        Entity = importCapture.Screen.Name,
                        Status = ImportExport.FailedToImport
                    });
                }
            }
            // ShowImportResults closes the dialog with a true result; with no statuses at all the
            // dialog stays open.
            if (this.importStatuses.Count != 0)
            {
                this.ShowImportResults(this.importStatuses);
                this.importStatuses.Clear();
            }
            // The unpacked package is removed after every import run, whether or not the results
            // were shown.
            if (Directory.Exists(this.importFolder))
            {
                Directory.Delete(this.importFolder, true);
            }
        }

        /// <summary>
        /// Reports a screen whose name clashes with a reserved window name, records it as failed
        /// and marks the current screen to be skipped.
        /// </summary>
        private void ReportInternalScreenConflict(Screen screen)
        {
            string message = string.Format(LocalizationManager.GetString(ResourceStrings.jd(904699413)), screen.Name);
            string caption = LocalizationManager.GetString(ResourceStrings.jd(904699435));
            EMDPMessageBox.ShowMessage(message, caption, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
            this.importStatuses.Add(new ImportExportScreenStatus
            {
                Entity = screen.Name,
                Status = ImportExport.FailedToImport
            });
            this.skipCurrentScreen = true;
        }

        /// <summary>
        /// Returns the name stored for screenId in screenNames, or an empty string when the id is
        /// absent or stored with an empty name. If no file has been loaded the map is null; the
        /// lookup then throws, and the exception text is shown and logged before the empty string
        /// is returned.
        /// </summary>
        private string GetScreenName(long screenId)
        {
            string str = string.Empty;
            try
            {
                string item = this.pathTextBox.Text;
                string str3 = null;
                this.screenNames.TryGetValue(screenId, out str3);
                if (!string.IsNullOrEmpty(str3))
                {
                    str = str3;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
                PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904699470) + exception.Message, exception.StackTrace);
            }
            return str;
        }

        /// <summary>
        /// Same report as ReportInternalScreenConflict, but it uses the project's name and marks
        /// the current screen to be skipped.
        /// </summary>
        private void ReportProjectConflict(Project project)
        {
            string message = string.Format(LocalizationManager.GetString(ResourceStrings.jd(904699413)), project.ProjectName);
            string caption = LocalizationManager.GetString(ResourceStrings.jd(904699435));
            EMDPMessageBox.ShowMessage(message, caption, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
            this.importStatuses.Add(new ImportExportScreenStatus
            {
                Entity = project.ProjectName,
                Status = ImportExport.FailedToImport
            });
            this.skipCurrentScreen = true;
        }

        /// <summary>
        /// Called only after a name match, so conflictingScreens holds at least this screen. With
        /// several conflicts the prompt offers Yes, No, Yes to all and No to all; with exactly one
        /// it offers Yes and No, and the default button is No in both cases. Example: three
        /// conflicts and Yes to all on the first sets overwriteAll, so the next two are overwritten
        /// without a prompt.
        /// </summary>
        private void ConfirmOverwrite(Screen screen, List<Screen> conflictingScreens)
        {
            string str = LocalizationManager.GetString(ResourceStrings.jd(904699488));
            str = string.Format(str, screen.Name);
            WELDATECMessageBoxResult result = WELDATECMessageBoxResult.None;
            // A previous Yes-to-all answer overrides any prompt for this screen.
            if (this.overwriteAll)
            {
                this.overwriteCurrentScreen = true;
            }
            else if (conflictingScreens.Count > 1)
            {
                result = EMDPMessageBox.ShowMessage(str, LocalizationManager.GetString(ResourceStrings.jd(904692317)), base.Title, MessageBoxButtons.YesNoAll, MessageBoxImage.Question, this, DefaultMessageBoxButton.No);
                switch (result)
                {
                    case WELDATECMessageBoxResult.YesToAll:
                        this.overwriteAll = true;
                        this.overwriteCurrentScreen = true;
                        break;

                    case WELDATECMessageBoxResult.Yes:
                        this.overwriteCurrentScreen = true;
                        break;

                    // No and Cancel record this screen as failed here, so no second status is
                    // added later in the loop.
                    case WELDATECMessageBoxResult.No:
                    case WELDATECMessageBoxResult.Cancel:
                        this.overwriteCurrentScreen = false;
                        this.importStatuses.Add(new ImportExportScreenStatus
                        {
                            Entity = screen.Name,
                            Status = ImportExport.FailedToImport
                        });
                        this.skipCurrentScreen = true;
                        break;

                    // Only the flags are set here; the failed status is added at the end of the
                    // loop pass by the skipAll check.
                    case WELDATECMessageBoxResult.NoToAll:
                        this.skipAll = true;
                        this.skipCurrentScreen = true;
                        break;
                }
            }
            // This check stands apart from the chain above, so a single conflict is always decided
            // by its own Yes/No prompt, where any answer other than Yes skips the screen.
            if (conflictingScreens.Count == 1)
            {
                result = EMDPMessageBox.ShowMessage(str, LocalizationManager.GetString(ResourceStrings.jd(904692317)), base.Title, MessageBoxButtons.YesNo, MessageBoxImage.Question, this, DefaultMessageBoxButton.No);
                if (result == WELDATECMessageBoxResult.Yes)
                {
                    this.overwriteCurrentScreen = true;
                }
                else
                {
                    this.importStatuses.Add(new ImportExportScreenStatus
                    {
                        Entity = screen.Name,
                        Status = ImportExport.FailedToImport
                    });
                    this.skipCurrentScreen = true;
                }
            }
        }

        /// <summary>
        /// A checkbox Tag carries the screen id; text that does not parse becomes 0, and an id not
        /// found in the loaded configuration gives null.
        /// </summary>
        private Screen FindScreen(object tag)
        {
            long result = 0L;
            long.TryParse(tag.ToString(), out result);
            Screen screen = null;
            this.screensConfiguration.ScreenCollection.TryGetValue(result, out screen);
            return screen;
        }

        /// <summary>
        /// Shows a fixed localized text together with the given message as an error box owned by
        /// the main window.
        /// </summary>
        private void ShowError(string message)
        {
            EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904699786)), message, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
        }

        /// <summary>
        /// Counts grid rows with exactly this name, case-sensitive. The edited row already carries
        /// the new name when CellEditEnding calls this, so a count above one means another row has
        /// it too. Example: renaming a row to "Main" while another row is "Main" counts 2.
        /// </summary>
        private bool IsDuplicateName(string name)
        {
            NameCapture nameCapture = new NameCapture
            {
                Name = name
            };
            bool flag = false;
            if ((this.screenGrid.ItemsSource as List<Screen>).Count<Screen>(new Func<Screen, bool>(nameCapture.HasName)) > 1)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Resets the grid and selection state, checks the path length against two settings,
        /// unpacks the package behind a busy window and deserializes the unpacked configuration
        /// into the grid. Every failure path after unpacking removes the import folder again.
        /// </summary>
        private void LoadScreensFile()
        {
            ImportFileCapture fileCapture = new ImportFileCapture
            {
                owner = this
            };
            this.screensConfiguration = null;
            this.importButton.IsEnabled = false;
            this.screenGrid.ItemsSource = null;
            this.pathChanged = false;
            int num = 0;
            int num2 = 0;
            int.TryParse(ConfigurationManager.AppSettings[ResourceStrings.jd(904698678)], out num2);
            int.TryParse(ConfigurationManager.AppSettings[ResourceStrings.jd(904692243)], out num);
            // The path is rejected when it, plus the reserve from the second setting, exceeds the
            // maximum. Example: maximum 260 and reserve 20 reject a 245-character path (265 >
            // 260). If both settings are missing, both values are 0 and every non-empty path is
            // rejected.
            if ((this.pathTextBox.Text.ToString().Length > num) || ((this.pathTextBox.Text.ToString().Length + num2) > num))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904692610)), LocalizationManager.GetString(ResourceStrings.jd(904692640)), LocalizationManager.GetString(ResourceStrings.jd(904692679)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.OK);
            }
            else if (!string.IsNullOrEmpty(this.pathTextBox.Text))
            {
                fileCapture.FilePath = this.pathTextBox.Text;
                try
                {
                    // The busy window is shown first and this thread blocks on the processor's
                    // event before the unpack runs through the dispatcher.
                    WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                    WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                    base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(fileCapture.Load));
                }
                catch (Exception exception)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904699818) + exception.Message, exception.StackTrace);
                }
                finally
                {
                    // The busy window is closed even when unpacking throws.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                }
                // FilePath now names the configuration file inside the unpacked folder; if that
                // file is not there, loading stops with an error.
                if (!File.Exists(fileCapture.FilePath))
                {
                    string message = LocalizationManager.GetString(ResourceStrings.jd(904699848));
                    this.ShowError(message);
                    if (Directory.Exists(this.importFolder))
                    {
                        Directory.Delete(this.importFolder, true);
                    }
                }
                else
                {
                    ScreensConfiguration configuration2 = null;
                    try
                    {
                        try
                        {
                            // A deserialization exception is treated the same as a result that is
                            // not a ScreensConfiguration: both leave null and lead to the same
                            // error.
                            configuration2 = WELDATECSerializer.DeSerialize(typeof(ScreensConfiguration), fileCapture.FilePath) as ScreensConfiguration;
                        }
                        catch
                        {
                            configuration2 = null;
                        }
                        if (configuration2 == null)
                        {
                            string str2 = LocalizationManager.GetString(ResourceStrings.jd(904699881));
                            this.ShowError(str2);
                            if (Directory.Exists(this.importFolder))
                            {
                                Directory.Delete(this.importFolder, true);
                            }
                        }
                        else
                        {
                            // The previous selection is dropped because its rows are gone. The
                            // import button stays disabled until a row is ticked.
                            this.screensConfiguration = configuration2;
                            this.selectedScreens.Clear();
                            List<Screen> list = (from x in this.screensConfiguration.ScreenCollection.Values
                                                 orderby x.Name
                                                 select x).ToList<Screen>();
                            this.screenGrid.ItemsSource = list;
                            this.BuildScreenNameMap(list);
                        }
                    }
                    catch (Exception exception)
                    {
                        string str3 = LocalizationManager.GetString(ResourceStrings.jd(904699881));
                        this.ShowError(str3);
                        if (Directory.Exists(this.importFolder))
                        {
                            Directory.Delete(this.importFolder, true);
                        }
                        PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904699818) + exception.Message, exception.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the lower-cased extension equals the expected one. A wrong
        /// extension, a missing extension or an exception each clears the loaded state, disables
        /// import and shows its own error.
        /// </summary>
        private bool IsValidExtension(string filePath)
        {
            bool flag = false;
            try
            {
                string extension = Path.GetExtension(filePath);
                if (!string.IsNullOrWhiteSpace(extension))
                {
                    if (extension.ToLower() == ResourceStrings.jd(904699657))
                    {
                        flag = true;
                    }
                    else
                    {
                        this.screensConfiguration = null;
                        this.importButton.IsEnabled = false;
                        this.screenGrid.ItemsSource = null;
                        string str3 = LocalizationManager.GetString(ResourceStrings.jd(904699054));
                        string str4 = LocalizationManager.GetString(ResourceStrings.jd(904699666));
                        EMDPMessageBox.ShowMessage(str3, str4, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                    }
                }
                else
                {
                    this.screensConfiguration = null;
                    this.importButton.IsEnabled = false;
                    this.screenGrid.ItemsSource = null;
                    string message = LocalizationManager.GetString(ResourceStrings.jd(904699126));
                    string caption = LocalizationManager.GetString(ResourceStrings.jd(904699666));
                    EMDPMessageBox.ShowMessage(message, caption, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                }
            }
            catch
            {
                this.screensConfiguration = null;
                this.importButton.IsEnabled = false;
                this.screenGrid.ItemsSource = null;
                string str5 = LocalizationManager.GetString(ResourceStrings.jd(904698901));
                string str6 = LocalizationManager.GetString(ResourceStrings.jd(904698923));
                EMDPMessageBox.ShowMessage(str5, str6, base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
            }
            return flag;
        }

        /// <summary>
        /// Sorting by name makes the import, and its overwrite prompts, run in alphabetical order
        /// regardless of tick order.
        /// </summary>
        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.selectedScreens = (from x in this.selectedScreens
                                        orderby x.Name
                                        select x).ToList<Screen>();
                this.ImportSelectedScreens();
            }
            catch (Exception exception)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904699717) + exception.Message, exception.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904705737)), exception.Message, LocalizationManager.GetString(ResourceStrings.jd(904699750)), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Removes the unpacked package and closes with a false result; Window_Closing then runs as
        /// well, and its delete finds nothing left.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (Directory.Exists(this.importFolder))
            {
                Directory.Delete(this.importFolder, true);
            }
            base.DialogResult = false;
            base.Close();
        }

        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic(ResourceStrings.jd(904699768));
        }

        /// <summary>
        /// The file filter joins a localized label with a fixed pattern. Emptying the text before
        /// assigning the file name makes the assignment a change even when the same file is picked
        /// again. LoadScreensFile then clears the pathChanged flag that those changes raised.
        /// </summary>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = LocalizationManager.GetString(ResourceStrings.jd(904699302)) + ResourceStrings.jd(904699312)
            };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Forgetting the previous import folder here means the LostFocus check has no old
                // folder to compare against.
                this.importFolder = null;
                this.pathTextBox.Text = string.Empty;
                this.pathTextBox.Text = dialog.FileName;
                this.LoadScreensFile();
            }
        }

        /// <summary>
        /// Adds the screen named by the checkbox Tag once, and enables import only when a path is
        /// entered.
        /// </summary>
        private void SelectCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true)
            {
                object tag = (sender as CheckBox).Tag;
                if (tag != null)
                {
                    Screen item = this.FindScreen(tag);
                    if (!this.selectedScreens.Contains(item))
                    {
                        this.selectedScreens.Add(item);
                        if (!this.importButton.IsEnabled && !string.IsNullOrEmpty(this.pathTextBox.Text))
                        {
                            this.importButton.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the screen if present; import is disabled again as soon as nothing is ticked.
        /// </summary>
        private void SelectCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            object tag = (sender as CheckBox).Tag;
            if (tag != null)
            {
                Screen item = this.FindScreen(tag);
                if (this.selectedScreens.Contains(item))
                {
                    this.selectedScreens.Remove(item);
                }
            }
            if (this.selectedScreens.Count == 0)
            {
                this.importButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Variant of LoadScreensFile that deserializes the typed path directly, without unpacking.
        /// Here result holds the reserve and num2 the maximum, so the length rule is the same. A
        /// file that is not a ScreensConfiguration makes the as-cast null, and the next access
        /// throws into the catch.
        /// </summary>
        private void ReloadScreensOnTextChanged(object sender, TextChangedEventArgs e)
        {
            this.screensConfiguration = null;
            this.importButton.IsEnabled = false;
            this.screenGrid.ItemsSource = null;
            int result = 0;
            int num2 = 0;
            int.TryParse(ConfigurationManager.AppSettings[ResourceStrings.jd(904698678)], out result);
            int.TryParse(ConfigurationManager.AppSettings[ResourceStrings.jd(904692243)], out num2);
            if ((this.pathTextBox.Text.ToString().Length > num2) || ((this.pathTextBox.Text.ToString().Length + result) > num2))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904692610)), LocalizationManager.GetString(ResourceStrings.jd(904692640)), LocalizationManager.GetString(ResourceStrings.jd(904692679)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.OK);
            }
            else if (!string.IsNullOrEmpty(this.pathTextBox.Text))
            {
                string filePath = this.pathTextBox.Text;
                if (!File.Exists(filePath))
                {
                    string message = LocalizationManager.GetString(ResourceStrings.jd(904699848));
                    this.ShowError(message);
                    if (Directory.Exists(this.importFolder))
                    {
                        Directory.Delete(this.importFolder, true);
                    }
                }
                else
                {
                    try
                    {
                        this.screensConfiguration = WELDATECSerializer.DeSerialize(typeof(ScreensConfiguration), filePath) as ScreensConfiguration;
                        this.selectedScreens.Clear();
                        List<Screen> list = (from x in this.screensConfiguration.ScreenCollection.Values
                                             orderby x.Name
                                             select x).ToList<Screen>();
                        this.screenGrid.ItemsSource = list;
                        this.BuildScreenNameMap(list);
                    }
                    catch (Exception exception)
                    {
                        string str3 = LocalizationManager.GetString(ResourceStrings.jd(904699881));
                        this.ShowError(str3);
                        if (Directory.Exists(this.importFolder))
                        {
                            Directory.Delete(this.importFolder, true);
                        }
                        PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904695957) + exception.Message, exception.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt on every load; Add throws on a repeated screen id, and that exception goes to
        /// the caller's catch.
        /// </summary>
        private void BuildScreenNameMap(List<Screen> screens)
        {
            this.screenNames = new Dictionary<long, string>();
            foreach (Screen screen in screens)
            {
                this.screenNames.Add(screen.ScreenId, screen.Name);
            }
        }

        /// <summary>
        /// Trims backspace characters and spaces from both ends, writes the trimmed name into the
        /// row at once, and then validates it. An invalid or duplicate name restores the old name,
        /// trimmed the same way, and puts focus back on the editor. Example: "  Pump " becomes
        /// "Pump".
        /// </summary>
        private void ScreenGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox editingElement = e.EditingElement as TextBox;
            if (editingElement != null)
            {
                Screen row = e.Row.Item as Screen;
                if (row != null)
                {
                    char[] chArray1 = new char[] { '\x0008', ' ' };
                    string name = row.Name.Trim(chArray1);
                    Screen screen2 = row;
                    string str3 = editingElement.Text.Trim(chArray1);
                    editingElement.Text = str3;
                    screen2.Name = str3;
                    if (!StringExtensions.IsValidTaskName(editingElement.Text))
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904695994)), LocalizationManager.GetString(ResourceStrings.jd(904695585)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                        editingElement.Text = row.Name = name;
                        editingElement.Focus();
                    }
                    else if (this.IsDuplicateName(editingElement.Text))
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904695994)), LocalizationManager.GetString(ResourceStrings.jd(904696024)), base.Title, MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                        editingElement.Text = row.Name = name;
                        editingElement.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Only marks the path as edited; the reload itself waits for LostFocus.
        /// </summary>
        private void PathTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.pathChanged = true;
        }

        /// <summary>
        /// When an import folder exists and the text no longer equals it, that folder is handed to
        /// DeleteStaleDirectory. The file is reloaded only when the text changed or the grid is
        /// empty, so leaving the box unchanged does not unpack again.
        /// </summary>
        private void PathTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string str = this.pathTextBox.Text;
            if ((this.importFolder != null) && (string.Compare(str, this.importFolder) != 0))
            {
                MainWindow2.DeleteStaleDirectory(this.importFolder, this.importFolder, ResourceStrings.jd(904695822));
            }
            if (this.pathChanged || (this.screenGrid.Items.Count <= 0))
            {
                this.LoadScreensFile();
            }
        }

        /// <summary>
        /// Runs on every close, including the one after the results window and the one after
        /// Cancel, so handlers are always detached and the unpacked folder removed.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.DetachHandlers();
            if (Directory.Exists(this.importFolder))
            {
                Directory.Delete(this.importFolder, true);
            }
        }

        /// <summary>
        /// Enter on the last row moves focus down out of the grid and is marked handled, so the
        /// grid does not also act on it. With no current cell IndexOf gives -1, which matches only
        /// an empty grid.
        /// </summary>
        private void ScreenGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                int num = this.screenGrid.Items.IndexOf(this.screenGrid.CurrentCell.Item);
                if (this.screenGrid.Items.Count == (num + 1))
                {
                    this.screenGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Entering a cell starts editing at once, so a single click or tab is enough to rename.
        /// </summary>
        private void ScreenGridCell_GotFocus(object sender, RoutedEventArgs e)
        {
            this.screenGrid.BeginEdit(e);
        }

        private sealed partial class ImportScreenCapture
        {
            /// <summary>
            /// The ticked screen from the package that a project screen is compared with.
            /// </summary>
            public Screen Screen;

            /// <summary>
            /// Predicate for Where: exact, case-sensitive name equality between a project screen
            /// and the imported one.
            /// </summary>
            public bool IsSameScreen(Screen existing)
            {
                return existing.Name == Screen.Name;
            }
        }

        private sealed partial class ImportFileCapture
        {
            /// <summary>
            /// Window whose importFolder Load sets.
            /// </summary>
            public ScreenImportWindow2 owner;
            /// <summary>
            /// Path of the chosen package on entry; after Load, the path of the configuration file
            /// inside the unpacked folder.
            /// </summary>
            public string FilePath;

            /// <summary>
            /// Unpacks the package and records the resulting folder on the owner, then points
            /// FilePath at the file named after the package with an ".ESC" extension. Example: a
            /// package named Line1 gives Line1.ESC in that folder. The name is read before the ref
            /// call, so it comes from the chosen file and not from whatever the call writes back.
            /// </summary>
            public void Load()
            {
                string packageName = Path.GetFileNameWithoutExtension(FilePath);
                owner.importFolder = MainWindow2.UnpackProjectFile(ref FilePath);
                FilePath = Path.Combine(owner.importFolder, packageName + ".ESC");
            }
        }

        private sealed partial class NameCapture
        {
            /// <summary>
            /// Name that grid rows are compared with.
            /// </summary>
            public string Name;

            /// <summary>
            /// Predicate for Count in IsDuplicateName; the comparison is exact and case-sensitive.
            /// </summary>
            public bool HasName(Screen screen)
            {
                return screen.Name == Name;
            }
        }

        private sealed partial class ScreenMatchCapture
        {
            /// <summary>
            /// The ticked screen from the package that project screens are matched with.
            /// </summary>
            public Screen Screen;

            /// <summary>
            /// Same name test as ImportScreenCapture, used while collecting the project screens
            /// that conflict.
            /// </summary>
            public bool IsSameScreen(Screen existing)
            {
                return existing.Name == Screen.Name;
            }
        }
    }
}
