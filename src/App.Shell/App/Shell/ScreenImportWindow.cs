/*
 * Copies the screens checked in the grid out of the current project, either into another project's
 * screens folder and screen configuration, or into a staged screens configuration that is then
 * packed into a .NEW archive next to the staging folder. The import button calls
 * ImportFromProject, which calls ImportScreensToProject, or ImportFromFile, which calls
 * ImportFromFolder, then ImportScreensFromConfigFile, then PackExportFolder. Both paths check each
 * screen for a name clash, ask whether to replace, skip or cancel, and record one status per
 * screen. ShowImportResults then shows those statuses and closes the window. The checkbox handlers
 * maintain selectedScreens, and both paths read it together with screensFolderPath and
 * overwriteAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    public sealed partial class ScreenImportWindow : RibbonWindowBase
    {
        /// <summary>
        /// Screens checked in the grid, kept free of duplicates by the checkbox handlers. The
        /// import button replaces it with a copy sorted by name, so screens are processed, and
        /// cancelled, in name order.
        /// </summary>
        List<Screen> selectedScreens;
        /// <summary>
        /// Folder of the current project that holds one subfolder per screen, named by its
        /// ScreenId; both import paths copy screen folders from here.
        /// </summary>
        string screensFolderPath;
        /// <summary>
        /// Set when the user answers YesAll; while it is true, later name clashes are replaced
        /// without asking.
        /// </summary>
        bool overwriteAll;

        public ScreenImportWindow()
        {
            InitializeComponent();
            // Needs the named controls created by InitializeComponent, so it must run second.
            InitializeData();
        }

        void InitializeData()
        {
            selectedScreens = new List<Screen>();

            // Copies the project collection into a new list, so removing the current project below
            // leaves ProjectCollection itself unchanged.
            var projects = new System.Collections.ObjectModel.ObservableCollection<Project>(
                ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values);

            Project currentProject;
            ProjectManager.Instance.ProjectConfiguration.ProjectCollection.TryGetValue(
                ProjectManager.Instance.CurrentProjectId, out currentProject);
            // Leaves the current project out of the target list; if its id is not found,
            // currentProject is null and nothing is removed.
            projects.Remove(currentProject);

            projectComboBox.ItemsSource = projects.OrderBy((entity) => entity.Name).ToList();
            // The current project's screens folder is the source of every copy, whichever target
            // is chosen.
            screensFolderPath = EVRELIO.WELDATEC.Common.WELDATECApplicationSettings.GetProjectScreensFolderPath(
                ProjectManager.Instance.CurrentProjectId.ToString());
            // The grid lists only the current project's screens; GetScreen resolves checkbox tags
            // against the same collection.
            screensGrid.ItemsSource = ProjectManager.Instance.ScreenConfiguration.
                ScreenCollection.Values.OrderBy((screen) => screen.Name).ToList();

            // The handlers are attached before IsChecked is set, so the Checked event raised by
            // that assignment runs fromProjectRadio_Checked and sets up the panels and the button
            // state.
            fromProjectRadio.Checked += fromProjectRadio_Checked;
            fromFileRadio.Checked += fromFileRadio_Checked;
            fromProjectRadio.IsChecked = true;
        }

        /// <summary>
        /// Copies each selected screen folder into targetScreensFolderPath under a newly issued
        /// ScreenId, adds the new screen to screensConfiguration, and rewrites the project's common
        /// screen config file after every screen. Any exception stops the loop, shows an error, and
        /// returns the statuses recorded so far.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> ImportScreensToProject(
            string targetScreensFolderPath, long projectId, ScreensConfiguration screensConfiguration)
        {
            var importExportStatus = new System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus>();
            // replaceExisting and skipAll carry over from one screen to the next; skipAll makes
            // every later clash a silent NoAll.
            string destinationScreenPath = null;
            bool replaceExisting = false;
            bool skipAll = false;

            try
            {
                // Cleared at the start of each run, so an earlier YesAll does not carry into this
                // one.
                overwriteAll = false;

                foreach (var entity in selectedScreens)
                {
                    var selectedEntity = entity;
                    bool isScreenExists = false;
                    long screenId = selectedEntity.ScreenId;
                    var expression = screenId.ToString();
                    // Source folder of the screen, e.g. screensFolderPath\<ScreenId>.
                    var selectedScreenPath = System.IO.Path.Combine(screensFolderPath, expression);

                    // Clashes are matched by name, not by id. SingleOrDefault throws if the target
                    // holds two screens with this name, and the outer catch then ends the whole
                    // import.
                    var existingScreen = screensConfiguration.ScreenCollection.Values.Where(
                        (entities) => entities.Name == selectedEntity.Name).SingleOrDefault();

                    if (existingScreen != null)
                    {
                        // The target project's master screen can never be replaced, even under
                        // overwriteAll; this screen is recorded as an error and the loop moves on.
                        if (object.Equals(ProjectManager.Instance.GetProject(projectId).MasterScreenId,
                            existingScreen.ScreenId))
                        {
                            EMDPMessageBox.ShowMessage(
                                string.Format(LocalizationManager.GetString(
                                    "SIOFACENAME_IMPORTEXPORT_CANNOTREPLACEMSGBXMSG"), selectedEntity.Name),
                                LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_CANNOTREPLACEMSGBXTITLE"),
                                this.Title, MessageBoxButtons.OK, MessageBoxImage.Warning, this,
                                DefaultMessageBoxButton.Second);
                            importExportStatus.Add(new ImportExportScreenStatus()
                            {
                                Entity = selectedEntity.Name,
                                Status = ImportExport.error
                            });
                            continue;
                        }

                        // When overwriteAll is set, no dialog is shown and replaceExisting is
                        // still true from the YesAll answer, so the clash is replaced.
                        if (!overwriteAll)
                        {
                            replaceExisting = false;
                            string msgFormat = LocalizationManager.GetString(
                                "SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXMSG");
                            msgFormat = string.Format(msgFormat, existingScreen.Name);
                            WELDATECMessageBoxResult messageBoxResult;

                            if (skipAll)
                            {
                                messageBoxResult = WELDATECMessageBoxResult.NoAll;
                            }
                            else if (selectedScreens.Count > 1)
                            {
                                messageBoxResult = EMDPMessageBox.ShowMessage(msgFormat,
                                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXTITLE"),
                                    this.Title, MessageBoxButtons.YesNoCancelAllNo, MessageBoxImage.Question,
                                    this, DefaultMessageBoxButton.First);
                            }
                            else
                            {
                                messageBoxResult = EMDPMessageBox.ShowMessage(msgFormat,
                                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXTITLE"),
                                    this.Title, MessageBoxButtons.YesNo, MessageBoxImage.Question,
                                    this, DefaultMessageBoxButton.First);
                            }

                            // YesAll matches none of the checks that follow, so it falls through
                            // to the copy with replaceExisting set.
                            if (messageBoxResult == WELDATECMessageBoxResult.YesAll)
                            {
                                overwriteAll = true;
                                replaceExisting = true;
                            }

                            if (messageBoxResult == WELDATECMessageBoxResult.Yes)
                            {
                                replaceExisting = true;
                            }
                            else if (messageBoxResult == WELDATECMessageBoxResult.Cancel)
                            {
                                // Cancel marks this screen and every later one in selectedScreens
                                // as an error and stops. Screens already copied stay in the
                                // target.
                                for (int i = selectedScreens.IndexOf(selectedEntity); i < selectedScreens.Count; i++)
                                {
                                    importExportStatus.Add(new ImportExportScreenStatus()
                                    {
                                        Entity = selectedScreens.ElementAt(i).Name,
                                        Status = ImportExport.error
                                    });
                                }
                                break;
                            }
                            else if (messageBoxResult == WELDATECMessageBoxResult.NoAll ||
                                     messageBoxResult == WELDATECMessageBoxResult.No)
                            {
                                importExportStatus.Add(new ImportExportScreenStatus()
                                {
                                    Entity = selectedEntity.Name,
                                    Status = ImportExport.error
                                });
                                // Blocks the copy below for this screen only; isScreenExists is
                                // reset at the top of each pass.
                                isScreenExists = true;
                                skipAll = messageBoxResult == WELDATECMessageBoxResult.NoAll;
                            }
                        }
                    }

                    if (!isScreenExists && selectedEntity != null)
                    {
                        // The new screen supplies the ScreenId that names the destination folder.
                        // Only name, description and size are copied from the selected screen.
                        var newScreen = ScreenManager.Instance.GetNewScreenInfo();
                        newScreen.Name = selectedEntity.Name;
                        newScreen.Description = selectedEntity.Description;
                        newScreen.ScreenHeight = selectedEntity.ScreenHeight;
                        newScreen.ScreenWidth = selectedEntity.ScreenWidth;
                        destinationScreenPath = System.IO.Path.Combine(
                            targetScreensFolderPath, newScreen.ScreenId.ToString());
                        // Copies the whole source folder tree into the target project's folder
                        // under the new id.
                        MainWindow2.CopyDirectoryTree(selectedScreenPath, destinationScreenPath, true);

                        var project = ProjectManager.Instance.GetProject(projectId);
                        // Rescales the copied screen in place when its size does not fit the
                        // target project.
                        if (!ScreenLoader.GetInstance().IsScreenSizeMatching(newScreen, project))
                            ScreenLoader.GetInstance().ScaleAndSaveScreen(newScreen, project, destinationScreenPath);

                        // The old screen is deleted only after the new copy has been made and
                        // scaled, so a failure during copying leaves the existing screen in place.
                        // The replaced screen's folder and entry are both removed, and the new
                        // screen takes a different id.
                        if (replaceExisting && existingScreen != null)
                        {
                            destinationScreenPath = System.IO.Path.Combine(
                                targetScreensFolderPath, existingScreen.ScreenId.ToString());
                            System.IO.Directory.Delete(destinationScreenPath, true);
                            screensConfiguration.ScreenCollection.Remove(existingScreen.ScreenId);
                        }
                        screensConfiguration.ScreenCollection.Add(newScreen.ScreenId, newScreen);

                        string commonScreenConfigFilePath =
                            WELDATECApplicationSettings.GetCommonScreenConfigFileName(projectId.ToString());
                        // Writing the configuration after each screen keeps the file on disk in
                        // step with the folders already copied, even if a later screen fails.
                        WELDATECSerializer.Serialize(screensConfiguration, commonScreenConfigFilePath);

                        importExportStatus.Add(new ImportExportScreenStatus()
                        {
                            Entity = selectedEntity.Name,
                            Status = ImportExport.success
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception leaves the foreach, so remaining screens get no status at all;
                // what was recorded is still returned.
                EMDPMessageBox.ShowMessage(
                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_UNEXPECTED_ERROR"),
                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_EXPORTDIALOGTITLE"),
                    MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
                PlatformDiagnosticLogger.Instance.Logger.Error(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace,
                    ex.Message, ex.StackTrace);
            }
            return importExportStatus;
        }

        void ImportFromFile()
        {
            // The staging work is based in the folder of the chosen .ESC path; when that path has
            // no directory part, nothing happens.
            string folderPath = System.IO.Path.GetDirectoryName(filePathTextBox.Text);
            if (!string.IsNullOrEmpty(folderPath))
            {
                System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> mainOperationStatus = null;
                try
                {
                    // Runs ImportFromFolder through the window's dispatcher and waits for it; an
                    // exception escaping it is logged here, and no summary is shown.
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(() =>
                    {
                        mainOperationStatus = ImportFromFolder(folderPath);
                    }));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(
                        "Screen Import - Import Export",
                        "SIOFACENAME_EXPORT_SETBUSYINDICATOR_ERROR" + ex.Message,
                        ex.StackTrace);
                }
                // A null result means the path was too long, the staging failed, or the
                // configuration could not be loaded.
                if (mainOperationStatus != null && mainOperationStatus.Count != 0)
                {
                    ShowImportResults(mainOperationStatus);
                    mainOperationStatus.Clear();
                }
            }
        }

        /// <summary>
        /// configFilePath and folderPath are the staging configuration and folder; sourceFolderPath
        /// is the folder the screen folders are copied from. Each selected screen is added to the
        /// staged configuration as a clone under a fresh unique id, and its folder is copied into
        /// the staging folder. If anything was recorded, the configuration is saved and the folder
        /// is packed. Returns null only when an existing configuration cannot be read.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> ImportScreensFromConfigFile(
            string configFilePath, string folderPath, string sourceFolderPath)
        {
            var operationStatus = new System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus>();
            ScreensConfiguration sourceConfiguration = new ScreensConfiguration();
            bool skipAll = false;
            string sourceScreenPath = null;
            string destinationScreenPath = null;

            if (System.IO.File.Exists(configFilePath))
            {
                try
                {
                    // Loading an existing configuration lets new screens be added alongside those
                    // already staged, so name clashes can arise.
                    sourceConfiguration = WELDATECSerializer.DeSerialize(typeof(ScreensConfiguration), configFilePath)
                        as ScreensConfiguration;
                }
                catch (Exception ex)
                {
                    EMDPMessageBox.ShowMessage(
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_UNEXPECTED_ERROR"),
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_EXPORTDIALOGTITLE"),
                        MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Second);
                    PlatformDiagnosticLogger.Instance.Logger.Critical(
                        "Screen Import - Import Export",
                        "SIOFACENAME_IMPORTEXPORT_SCREENCONFIGURELOADERROR" + ex.Message,
                        ex.StackTrace);
                    // An unreadable configuration discards the whole staging folder before
                    // returning null.
                    if (System.IO.Directory.Exists(folderPath))
                    {
                        System.IO.Directory.Delete(folderPath, true);
                    }
                    return null;
                }
            }
            else
            {
                // With no configuration file yet, an empty one is written at once, so the file
                // exists before any screen is added.
                sourceConfiguration = new ScreensConfiguration();
                WELDATECSerializer.Serialize(sourceConfiguration, configFilePath);
            }

            foreach (var entity in selectedScreens)
            {
                var selectedEntity = entity;
                long screenId = selectedEntity.ScreenId;
                var screenIdString = screenId.ToString();
                sourceScreenPath = System.IO.Path.Combine(sourceFolderPath, screenIdString);
                destinationScreenPath = System.IO.Path.Combine(folderPath, screenIdString);

                int maxPath;
                // A missing or non-numeric TotalPathLength setting leaves maxPath at 0, and then
                // every screen fails the length check. With a setting of 100, a destination path
                // of 104 characters is rejected and recorded as an error.
                int.TryParse(System.Configuration.ConfigurationManager.AppSettings["TotalPathLength"], out maxPath);
                if (destinationScreenPath.Length < maxPath)
                {
                    // Matched by name against the staged configuration, so a screen of the same
                    // name already in the package counts as a clash; more than one match throws.
                    var existingScreen = sourceConfiguration.ScreenCollection.Values.
                        Where((entities) => entities.Name == selectedEntity.Name).SingleOrDefault();

                    if (existingScreen != null)
                    {
                        string msgFormat = LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXMSG");
                        msgFormat = string.Format(msgFormat, selectedEntity.Name);

                        WELDATECMessageBoxResult messageBoxResult;
                        // Under overwriteAll no dialog is shown and execution goes straight to
                        // deleting the staged copy.
                        if (!overwriteAll)
                        {
                            if (skipAll)
                            {
                                messageBoxResult = WELDATECMessageBoxResult.NoAll;
                            }
                            else if (selectedScreens.Count > 1)
                            {
                                messageBoxResult = EMDPMessageBox.ShowMessage(msgFormat,
                                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXTITLE"),
                                    this.Title, MessageBoxButtons.YesNoCancelAllNo, MessageBoxImage.Question, this,
                                    DefaultMessageBoxButton.First);
                            }
                            else
                            {
                                messageBoxResult = EMDPMessageBox.ShowMessage(msgFormat,
                                    LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_SCREENEXISTMSGBXTITLE"),
                                    this.Title, MessageBoxButtons.YesNo, MessageBoxImage.Question, this,
                                    DefaultMessageBoxButton.First);
                            }

                            // Yes and YesAll both fall through to the deletion below; YesAll also
                            // suppresses the dialog for later clashes.
                            if (messageBoxResult == WELDATECMessageBoxResult.YesAll)
                            {
                                if (!overwriteAll)
                                    overwriteAll = true;
                            }
                            else if (messageBoxResult == WELDATECMessageBoxResult.Cancel)
                            {
                                // Cancel records this and every later screen as an error and
                                // leaves the loop. The configuration is still saved and packed
                                // below with the screens already added.
                                for (int j = selectedScreens.IndexOf(selectedEntity); j < selectedScreens.Count; j++)
                                {
                                    operationStatus.Add(new ImportExportScreenStatus()
                                    {
                                        Entity = selectedScreens.ElementAt(j).Name,
                                        Status = ImportExport.error
                                    });
                                }
                                break;
                            }
                            else if (messageBoxResult == WELDATECMessageBoxResult.NoAll ||
                                     messageBoxResult == WELDATECMessageBoxResult.No)
                            {
                                operationStatus.Add(new ImportExportScreenStatus()
                                {
                                    Entity = selectedEntity.Name,
                                    Status = ImportExport.error
                                });
                                skipAll = messageBoxResult == WELDATECMessageBoxResult.NoAll;
                                // Skips the copy; nothing in the staging folder changes for this
                                // screen.
                                continue;
                            }
                        }
                        // Replacement removes the staged folder and entry of the clashing screen
                        // before the new copy is added. If that folder does not exist, Delete
                        // throws and the exception reaches ImportFromFolder.
                        var existingPath = System.IO.Path.Combine(folderPath, existingScreen.ScreenId.ToString());
                        System.IO.Directory.Delete(existingPath, true);
                        if (existingScreen != null)
                        {
                            if (sourceConfiguration.ScreenCollection.ContainsKey(existingScreen.ScreenId))
                                sourceConfiguration.ScreenCollection.Remove(existingScreen.ScreenId);
                        }
                    }

                    // A fresh unique id keeps the clone from colliding with keys already in the
                    // staged collection, while Clone keeps every other property of the source
                    // screen.
                    long uniqueScreenId = WELDATECUniqueIDGen.GetUniqueID();
                    var newScreen = selectedEntity.Clone() as Screen;
                    newScreen.ScreenId = uniqueScreenId;
                    sourceConfiguration.ScreenCollection.Add(newScreen.ScreenId, newScreen);
                    destinationScreenPath = System.IO.Path.Combine(folderPath, uniqueScreenId.ToString());

                    operationStatus.Add(new ImportExportScreenStatus()
                    {
                        Entity = selectedEntity.Name,
                        Status = ImportExport.success
                    });

                    // Copies the source screen folder into the staging folder under the new id.
                    MainWindow2.CopyDirectoryTree(sourceScreenPath, destinationScreenPath, true);

                    // Scaling here compares against the current project, not against any target
                    // project.
                    var project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
                    if (!ScreenLoader.GetInstance().IsScreenSizeMatching(newScreen, project))
                        ScreenLoader.GetInstance().ScaleAndSaveScreen(newScreen, project, destinationScreenPath);
                }
                else
                {
                    EMDPMessageBox.ShowMessage(
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_EXCEEDED_MSG"),
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_TITLE"),
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_CANCELBUTTONTEXT"),
                        this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
                    // A screen whose path is too long is reported and skipped; the loop continues
                    // with the next one.
                    operationStatus.Add(new ImportExportScreenStatus()
                    {
                        Entity = selectedEntity.Name,
                        Status = ImportExport.error
                    });
                }
            }

            // Saving and packing happen whenever any status exists, even when every entry is an
            // error.
            if (operationStatus.Count > 0)
            {
                WELDATECSerializer.Serialize(sourceConfiguration, configFilePath);
                try
                {
                    // The busy window is shown first, and packing starts only after the busy
                    // processor signals its autoResetEvent.
                    WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                    WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(() =>
                    {
                        PackExportFolder(folderPath, configFilePath);
                    }));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(
                        "Screen Import - Import Export",
                        "SIOFACENAME_IMPORTEXPORT_SCREENCONFIGURELOADERROR" + ex.Message,
                        ex.StackTrace);
                }
                finally
                {
                    // The busy window is closed whether the pack succeeds or not; a pack failure
                    // is only logged.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                }
                // Runs after packing, with the chosen file's folder, the staging folder and the
                // configuration file name.
                MainWindow2.DeleteStaleDirectory(
                    System.IO.Path.GetDirectoryName(filePathTextBox.Text),
                    folderPath,
                    System.IO.Path.GetFileName(configFilePath));
            }
            return operationStatus;
        }

        /// <summary>
        /// Decides where to stage the package. If "&lt;name&gt;.NEW" already exists next to the
        /// chosen file, it is unpacked and that folder is reused, so screens are added to the
        /// existing package; otherwise a new extraction folder is prepared. For D:\out\lineA.ESC
        /// the method looks for D:\out\lineA.NEW and uses lineA.ESC as the configuration name
        /// inside the staging folder.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> ImportFromFolder(string folderPath)
        {
            string configFilePath;
            System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> importStatus;
            int maxFileLength;
            // Falls back to 0 on a missing or invalid setting, which makes the length check below
            // reject every path.
            int.TryParse(System.Configuration.ConfigurationManager.AppSettings["TotalPathLength"], out maxFileLength);

            importStatus = null;
            configFilePath = System.IO.Path.Combine(folderPath, System.IO.Path.GetFileNameWithoutExtension(filePathTextBox.Text) + ".ESC");
            string fName = System.IO.Path.GetFileNameWithoutExtension(configFilePath);
            fName = fName + ".NEW";
            string sourceName = System.IO.Path.Combine(folderPath, fName);
            if (System.IO.File.Exists(sourceName))
            {
                // The returned folder becomes the staging folder, so the configuration path is
                // rebuilt inside it.
                folderPath = MainWindow2.UnpackProjectFile(ref sourceName);
                configFilePath = System.IO.Path.Combine(folderPath, System.IO.Path.GetFileNameWithoutExtension(filePathTextBox.Text) + ".ESC");
            }
            else
            {
                folderPath = MainWindow2.PrepareExtractionFolder(configFilePath);
                configFilePath = System.IO.Path.Combine(folderPath, System.IO.Path.GetFileNameWithoutExtension(filePathTextBox.Text) + ".ESC");
            }

            // Guards the configuration path; ImportScreensFromConfigFile separately checks each
            // screen's destination path.
            if (configFilePath.Length < maxFileLength)
            {
                try
                {
                    var dirInfo = new System.IO.DirectoryInfo(folderPath);
                    importStatus = ImportScreensFromConfigFile(configFilePath, folderPath, screensFolderPath);
                }
                catch (System.UnauthorizedAccessException unauth)
                {
                    // Closes the busy window before the error message appears.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                    EMDPMessageBox.ShowMessage(
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_DIRECTORY_ACCESSDENIED"),
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(this.Title),
                        MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
                    PlatformDiagnosticLogger.Instance.Logger.Critical(
                        "Screen Import - Import Export",
                        "SIOFACENAME_IMPORTEXPORT_DIRECTORYMISSING" + unauth.Message,
                        unauth.StackTrace);
                }
                catch (Exception ex)
                {
                    // Any other failure during staging, including a failed deletion, is reported
                    // as a file name collision, and importStatus stays null.
                    PlatformDiagnosticLogger.Instance.Logger.Critical(
                        "Screen Import - Import Export",
                        "SIOFACENAME_IMPORTEXPORT_DIRECTORYMISSING" + ex.Message,
                        ex.StackTrace);
                    EMDPMessageBox.ShowMessage(
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_FILENAMECOLLISION"),
                        EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                            "SIOFACENAME_IMPORTEXPORT_EXPORTDIALOGTITLE"),
                        MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
                }
            }
            else
            {
                EMDPMessageBox.ShowMessage(
                    EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                        "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_EXCEEDED_MSG"),
                    EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                        "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_TITLE"),
                    EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                        "SIOFACENAME_NOOFCHARACTERSMORE_MSGBOX_CANCELBUTTONTEXT"),
                    this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Second);
            }
            return importStatus;
        }

        /// <summary>
        /// The caller ensures a project is selected before this runs; the combo box never contains
        /// the current project.
        /// </summary>
        void ImportFromProject()
        {
            long projectId = ((Project)projectComboBox.SelectedItem).ProjectId;
            string targetScreensFolderPath = WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId.ToString());
            // Checks the source folder, not the target; with an empty source path nothing is
            // imported.
            if (!string.IsNullOrEmpty(screensFolderPath))
            {
                ScreensConfiguration screensConfiguration =
                    ScreenManager.Instance.GetProjectScreenConfiguration(projectId);
                var importStatus = ImportScreensToProject(targetScreensFolderPath, projectId, screensConfiguration);
                // With no statuses the window stays open and no summary appears.
                if (importStatus.Count != 0)
                {
                    ShowImportResults(importStatus);
                    importStatus.Clear();
                }
            }
        }

        /// <summary>
        /// Shows the statuses in a modal window owned by the main window. When that closes, the
        /// list is cleared and this window is closed, so any import with results ends the dialog.
        /// </summary>
        void ShowImportResults(System.Collections.ObjectModel.ObservableCollection<ImportExportScreenStatus> statuses)
        {
            var importExportStatusWindow = new ImportExportStatusWindow2(statuses,
                "SIOFACENAME_IMPORTEXPORT_ENTITYEPORTDESCRIPTION");
            importExportStatusWindow.Owner = System.Windows.Application.Current.MainWindow;
            importExportStatusWindow.Title = EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                "SIOFACENAME_IMPORTEXPORT_SCREENEXPORTSUMMARYDIALOGTITLE");
            importExportStatusWindow.ShowDialog();
            statuses.Clear();
            this.Close();
        }

        /// <summary>
        /// Resolves a checkbox tag to a screen of the current project. A tag that does not parse
        /// gives id 0, and an unknown id returns null.
        /// </summary>
        Screen GetScreen(object screenTag)
        {
            long screenId;
            long.TryParse(screenTag.ToString(), out screenId);
            Screen selectedScreen;
            ProjectManager.Instance.ScreenConfiguration.ScreenCollection.TryGetValue(screenId, out selectedScreen);
            return selectedScreen;
        }

        void importButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // With nothing selected the click does nothing.
                if (selectedScreens.Count > 0)
                {
                    // Sorting replaces the list, so the checkbox handlers keep updating the sorted
                    // copy from here on.
                    selectedScreens = selectedScreens.OrderBy((entity) => entity.Name).ToList();
                    // The file target wins when its radio is checked; the project target also
                    // needs a selected project.
                    if (fromFileRadio.IsChecked == true)
                    {
                        ImportFromFile();
                    }
                    else if (fromProjectRadio.IsChecked == true && projectComboBox.SelectedValue != null)
                    {
                        ImportFromProject();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either path are logged and then shown over the main window.
                PlatformDiagnosticLogger.Instance.Logger.Critical(
                    "Screen Import - Import Export",
                    "SIOFACENAME_IMPORTEXPORT_EXPORTMSGBXERRORMSG" + ex.Message,
                    ex.StackTrace);
                EMDPException.ShowMessage(
                    EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(
                        "SIOFACENAME_EXECUTIONERRORHMLINK"),
                    ex.Message,
                    EVRELIO.WELDATEC.Localization.LocalizationManager.GetString("SIOFACENAME_IMPORTEXPORT_EXPORTDIALOGTITLE"),
                    MessageBoxButtons.OK, MessageBoxImage.Error,
                    System.Windows.Application.Current.MainWindow, DefaultMessageBoxButton.Second);
            }
        }

        void cancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Closing through Cancel reports false as the dialog result; closing after an import
            // sets no result.
            this.DialogResult = false;
            this.Close();
        }

        void HelpCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("SIOFACE_10025");
        }

        void fromProjectRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            projectPanel.Visibility = System.Windows.Visibility.Visible;
            filePanel.Visibility = System.Windows.Visibility.Collapsed;
            // Switching to project mode always reselects the first project in the list.
            projectComboBox.SelectedIndex = 0;
            // Import is enabled only when at least one screen is selected and a project is chosen.
            if (selectedScreens.Count > 0 && projectComboBox.SelectedIndex != -1)
                importButton.IsEnabled = true;
            else
                importButton.IsEnabled = false;
        }

        void fromFileRadio_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // In file mode, import needs both selected screens and a non-empty file path.
            if (selectedScreens.Count > 0 && !string.IsNullOrEmpty(filePathTextBox.Text))
                importButton.IsEnabled = true;
            else
                importButton.IsEnabled = false;
            projectPanel.Visibility = System.Windows.Visibility.Collapsed;
            filePanel.Visibility = System.Windows.Visibility.Visible;
        }

        void browseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // OverwritePrompt is off, so an existing name can be picked without a warning;
            // ImportFromFolder then reuses a matching .NEW package if one exists.
            var sfd = new SaveFileDialog();
            sfd.DefaultExt = ".ESC";
            sfd.Filter = "Screen Export Files (*.ESC)|*.ESC";
            sfd.OverwritePrompt = false;
            Nullable<bool> result = sfd.ShowDialog();
            if (result == true)
            {
                filePathTextBox.Text = sfd.FileName;
            }
        }

        void ScreenCheckBox_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            bool? isChecked = (sender as CheckBox).IsChecked;
            if (isChecked == true)
            {
                // The checkbox Tag carries the screen id, and GetScreen resolves it.
                var entity = (sender as CheckBox).Tag;
                if (entity != null)
                {
                    var screenName = GetScreen(entity);
                    // Prevents the same screen from being added twice when Checked is raised
                    // again.
                    if (!selectedScreens.Contains(screenName))
                    {
                        selectedScreens.Add(screenName);
                        // Enables import only if the active mode also has a target: a file path in
                        // file mode, or a selected project in project mode.
                        if (!importButton.IsEnabled)
                        {
                            if (((fromFileRadio.IsChecked == true) && (!string.IsNullOrEmpty(filePathTextBox.Text)))
                                || (fromProjectRadio.IsChecked == true && projectComboBox.SelectedIndex != -1))
                            {
                                importButton.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        void ScreenCheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var entity = (sender as CheckBox).Tag;
            if (entity != null)
            {
                var screenName = GetScreen(entity);
                if (selectedScreens.Contains(screenName))
                {
                    selectedScreens.Remove(screenName);
                }
            }

            // Unchecking can only disable the button; it never re-enables it.
            if (selectedScreens.Count == 0)
            {
                importButton.IsEnabled = false;
            }
        }

        void filePathTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // The button state follows the selection count alone, not the text or the active mode.
            if (selectedScreens.Count > 0)
            {
                importButton.IsEnabled = true;
            }
            else
            {
                importButton.IsEnabled = false;
            }
        }

        void screensGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Position of the current row among the grid's items.
                int currentIndex = screensGrid.Items.IndexOf(screensGrid.CurrentCell.Item);

                // Only on the last row is Enter handled here: focus moves down out of the grid,
                // and marking the event handled keeps the grid from acting on the key.
                if (screensGrid.Items.Count == currentIndex + 1)
                {
                    screensGrid.MoveFocus(new System.Windows.Input.TraversalRequest(
                        System.Windows.Input.FocusNavigationDirection.Down));
                    e.Handled = true;
                }
            }
        }

        private void screensGridCell_GotFocus(object sender, RoutedEventArgs e)
        {
            // Starts editing as soon as a cell gets focus, so its content can be changed without a
            // separate edit gesture.
            screensGrid.BeginEdit(e);
        }

        //Pack the staging folder (screens configuration and one folder per screen) into the <name>.NEW package beside it
        private void PackExportFolder(string folderPath, string configFilePath)
        {
            // The archive name is the staging folder path plus .NEW, e.g. D:\out\lineA becomes
            // D:\out\lineA.NEW; the using block disposes the ZipFile after saving.
            using (Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile())
            {
                zipFile.AddDirectory(folderPath);
                zipFile.Save(folderPath + ".NEW");
            }
        }
    }
}
