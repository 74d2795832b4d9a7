/*
 * Copies the compiled output of existing projects into a chosen project file as new projects. The
 * grid offers only projects that have compiled screens. Checking a row adds its Project to
 * projectCollection, and the browse button picks the target file. Import runs btnRtSImport_Click,
 * then ImportReleaseToSource, then ImportProject, which prepares an extraction folder, then
 * ImportProjects. For each checked project ImportProjects may ask whether to replace an existing
 * entry, clones the project under a fresh id, copies its compiled screens and records the clone in
 * the configuration file. It then hands the folder to FaceController. A status list, one entry per
 * project, is shown before the window closes.
 */
using Divelements.SandDock;
using Ionic.Zip;
using Microsoft.Win32;
using Newtonsoft.Json;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.Framework.PL.Controller.FaceController;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// Window for importing released projects back to source
    /// </summary>
    public sealed partial class ProjectImportWindow2 : RibbonWindowBase
    {
        /// <summary>
        /// The projects checked in the grid. The checkbox handlers keep it free of duplicates, and
        /// the import sorts it by name before walking it in order.
        /// </summary>
        List<Project> projectCollection;
        string projectBaseFolderPath;
        /// <summary>
        /// Set when the user answers Yes-to-all in the replace prompt. From then on every existing
        /// entry is replaced without asking. Nothing in the window sets it back to false, so it
        /// holds for the rest of the window's life.
        /// </summary>
        bool isReplaceAll;
        /// <summary>
        /// Log name passed as the first argument of every Critical entry this window writes.
        /// </summary>
        const string DIAGNOSTIC_LOG_FILE_NAME = "ImportReleaseProject";

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectImportWindow2()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it fills ProjectsGrid and sets PathPanel and
            // StatusText, which must already exist.
            Initialize();
        }
        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// This method serves for initializing user interface
        /// </summary>
        void Initialize()
        {
            // Starts with nothing checked. CheckBox_Checked and CheckBox_Unchecked add and remove
            // entries.
            projectCollection = new List<Project>();
            projectBaseFolderPath = WELDATECApplicationSettings.GetProjectBaseFolderPath();
            FillProjectCollection();
            PathPanel.Visibility = Visibility.Visible;
            StatusText.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Fills Project Collection
        /// </summary>
        void FillProjectCollection()
        {
            List<Project> projectColl = new List<Project>(ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values.OrderBy(x => x.ProjectName));
            List<Project> normalProjectColl = new List<Project>();

            //Check for Project has Screen or not
            foreach (Project project in projectColl)
            {
                string ProjectCompiledScreenFolderPath;
                ProjectCompiledScreenFolderPath = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(project.ProjectId.ToString());


                // A project is listed only if its compiled-screens folder exists and contains, at
                // any depth, a directory whose name matches the pattern. Projects without such
                // output never appear, so they can never be imported.
                if (Directory.Exists(ProjectCompiledScreenFolderPath))
                {
                    if (Directory.GetDirectories(ProjectCompiledScreenFolderPath, "FendeTec-*", System.IO.SearchOption.AllDirectories).Length > 0)
                    {
                        normalProjectColl.Add(project);
                    }
                }
            }

            ProjectsGrid.ItemsSource = normalProjectColl.OrderBy(x => x.ProjectName).ToList();
        }
        /// <summary>
        /// Import Release to Source
        /// </summary>
        void ImportReleaseToSource()
        {
            // The folder of the chosen project file. When this yields null or an empty string,
            // nothing is imported and no message is shown.
            string exportedProjectPath = Path.GetDirectoryName(this.PathTextBox.Text);

            if (!string.IsNullOrEmpty(exportedProjectPath))
            {
                ObservableCollection<ImportExportProjectStatus> importExportProjectStatusCollection = null;
                try
                {
                    // ImportProject runs synchronously on the window's dispatcher. An exception it
                    // lets escape comes back through Invoke, is logged here and leaves the result
                    // null.
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
                    {
                        importExportProjectStatusCollection = ImportProject(exportedProjectPath);
                    }));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "Exported Project Path is Null Or Empty :  " + ex.Message, ex.StackTrace);
                }
                // The status window opens only if at least one project produced an entry, so a
                // failed or empty run closes nothing.
                if (importExportProjectStatusCollection != null && importExportProjectStatusCollection.Count > 0)
                {
                    ViewProjectStatusRelList(importExportProjectStatusCollection);
                    importExportProjectStatusCollection.Clear();
                }
            }
        }
        /// <summary>
        /// Import Project From to Source
        /// </summary>
        public ObservableCollection<ImportExportProjectStatus> ImportProjects(string selectedProjectRelPath, string sourceFolderPath, string projectBaseFolderPath)
        {
            ProjectsConfiguration projectConfigXml = new ProjectsConfiguration();
            string projectCompiledScreenPath;
            string projectPath = null;
            ObservableCollection<ImportExportProjectStatus> importExportProjectStatusCollection = new ObservableCollection<ImportExportProjectStatus>();
            if (File.Exists(selectedProjectRelPath))
            {
                try
                {
                    // A file that fails to deserialize aborts the whole import. The user is told,
                    // sourceFolderPath is removed with its contents, and null is returned, so no
                    // status list follows.
                    projectConfigXml = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), selectedProjectRelPath) as ProjectsConfiguration;
                }
                catch (Exception ex)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.ExpProjRepError), LocalizationManager.GetString(WELDATECApplicationConstants.InvalidFormat), MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.Button2);
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "DeSerialize failed for project :  " + ex.Message, ex.StackTrace);
                    if (Directory.Exists(sourceFolderPath))
                    {
                        Directory.Delete(sourceFolderPath, true);
                    }
                    return null;
                }
            }
            else
            {
                // When the file is missing, an empty configuration is written at once. The file
                // therefore exists even if every project is later skipped.
                projectConfigXml = new ProjectsConfiguration();
                WELDATECSerializer.Serialize(projectConfigXml, selectedProjectRelPath);
            }


            foreach (var selectedproject in projectCollection)
            {
                
                long selectedprojectId = selectedproject.ProjectId;
                string projectIdText = selectedprojectId.ToString();


                string projectExistsMessage = "";

                projectCompiledScreenPath = WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectIdText);


                projectPath = Path.Combine(sourceFolderPath, projectIdText);

                int pathLengthLimit = 0;
                // A missing or non-numeric limit setting leaves pathLengthLimit at 0. No path
                // length is below 0, so every project then takes the skip branch with the length
                // message.
                int.TryParse(System.Configuration.ConfigurationManager.AppSettings[WeldaTecConstants.PATH_LENGTH_LIMIT], out pathLengthLimit);

                // The test uses sourceFolderPath plus the project's current id. For example, with
                // a limit of 260, a 40-character path goes on to import, while a 300-character
                // path is skipped with an error message.
                if (projectPath.Length < pathLengthLimit)
                {
                    // Looks in the loaded configuration for an entry that has the same id as the
                    // selected project. Its presence is what triggers the replace prompt.
                    Project prjInfo = projectConfigXml.ProjectCollection.Values.Where(x => x.ProjectId == selectedproject.ProjectId).SingleOrDefault();
                    if (prjInfo != null)
                    {
                        projectExistsMessage = LocalizationManager.GetString(WELDATECApplicationConstants.ImpProjExistsError);
                        projectExistsMessage = string.Format(projectExistsMessage, selectedproject.ProjectName);
                        if (!isReplaceAll)
                        {
                            WELDATECMessageBoxResult messageBoxButtonResult;
                            // With more than one project checked, the prompt also offers
                            // Yes-to-all and Cancel. A single project gets only Yes and No.
                            if (projectCollection.Count > 1)
                            {
                                messageBoxButtonResult = EMDPMessageBox.ShowMessage(projectExistsMessage, LocalizationManager.GetString(WELDATECApplicationConstants.ProjRepError), this.Title, MessageBoxButtons.YesNoAllCancel, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);
                            }
                            else
                            {
                                messageBoxButtonResult = EMDPMessageBox.ShowMessage(projectExistsMessage, LocalizationManager.GetString(WELDATECApplicationConstants.ProjRepError), this.Title, MessageBoxButtons.YesNo, MessageBoxImage.Question, this, DefaultMessageBoxButton.Button1);

                            }

                            // Yes-to-all sets the flag and, like a plain Yes, falls through to the
                            // replacement below.
                            if (messageBoxButtonResult == WELDATECMessageBoxResult.YesAll)
                            {
                                if (!isReplaceAll)
                                {
                                    isReplaceAll = true;
                                }
                            }
                            else if (messageBoxButtonResult == WELDATECMessageBoxResult.Cancel)
                            {
                                // Cancel ends the loop. It marks this project and every later one
                                // in projectCollection as SKIPPED, while earlier projects keep the
                                // status they already got. For example, with five checked and
                                // Cancel on the third, the first two keep their entries and the
                                // last three are SKIPPED.
                                for (int index = projectCollection.IndexOf(selectedproject); index < projectCollection.Count; index++)
                                {
                                    importExportProjectStatusCollection.Add(new ImportExportProjectStatus() { Entity = projectCollection.ElementAt(index).ProjectName, Status = ImportExport.SKIPPED });
                                }
                                break;
                            }
                            else if (messageBoxButtonResult == WELDATECMessageBoxResult.No || messageBoxButtonResult == WELDATECMessageBoxResult.None)
                            {
                                importExportProjectStatusCollection.Add(new ImportExportProjectStatus() { Entity = selectedproject.ProjectName, Status = ImportExport.SKIPPED });
                                continue;
                            }
                        }
                        // Replacing deletes the old entry's folder under the extraction folder,
                        // then removes the entry from the configuration before the clone is added.
                        Directory.Delete(Path.Combine(sourceFolderPath, prjInfo.ProjectId.ToString()), true);
                        if (prjInfo != null && projectConfigXml.ProjectCollection.ContainsKey(prjInfo.ProjectId))
                        {
                            projectConfigXml.ProjectCollection.Remove(prjInfo.ProjectId);
                        }
                    }
                    else
                    {
                        if (prjInfo != null && projectConfigXml.ProjectCollection.ContainsKey(prjInfo.ProjectId))
                        {
                            projectConfigXml.ProjectCollection.Remove(prjInfo.ProjectId);
                        }
                    }
                    // Each import gets a fresh id from the unique id generator. The clone keeps
                    // the selected project's other properties but never its id, so it cannot
                    // collide with the project it came from.
                    long projectId = WELDATECUniqueIDGen.GetUniqueID();
                    Project projectInfo = selectedproject.Clone() as Project;
                    projectInfo.ProjectId = projectId;
                    projectConfigXml.ProjectCollection.Add(projectInfo.ProjectId, projectInfo);

                    // The target path is the extraction folder, then the new id, then the COMPILED
                    // subfolder.
                    projectPath = Path.Combine(sourceFolderPath, projectId.ToString(), WeldaTecConstants.COMPILED);
                    try
                    {
                        MainWindow2.CopyDirectoryTree(projectCompiledScreenPath, projectPath, true);
                        string srcInfoPath;
                        srcInfoPath = Path.Combine(projectPath, WeldaTecConstants.SOURCE_INFO_XML);
                        ProjectInfo projectinfoJson = new ProjectInfo();
                        // The copied source-info file is read whole as JSON and its ProjectId is
                        // set to the new id. The reading block closes the file before
                        // File.CreateText reopens it, because writing while the reader still held
                        // it open would fail.
                        using (var reader = File.OpenText(srcInfoPath))
                        {
                            projectinfoJson = JsonConvert.DeserializeObject(reader.ReadToEnd(), typeof(ProjectInfo)) as ProjectInfo;
                            projectinfoJson.ProjectId = projectId;
                        }
                        // File.CreateText truncates the file, so the serialized object replaces
                        // the old content completely.
                        using (var writer = File.CreateText(srcInfoPath))
                        {
                            writer.Write(JsonConvert.SerializeObject(projectinfoJson));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed copy or rewrite takes the clone back out of the configuration
                        // and records FAILED. The loop then continues with the next project.
                        PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "Copy of compiled screens failed for project :  " + ex.Message, ex.StackTrace);
                        projectConfigXml.ProjectCollection.Remove(projectInfo.ProjectId);
                        importExportProjectStatusCollection.Add(new ImportExportProjectStatus() { Entity = selectedproject.ProjectName, Status = ImportExport.FAILED });
                        continue;
                    }
                    importExportProjectStatusCollection.Add(new ImportExportProjectStatus() { Entity = selectedproject.ProjectName, Status = ImportExport.IMPORTED });

                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.ProjNameLenErr), LocalizationManager.GetString(WELDATECApplicationConstants.ErrInBlockingOpProj), LocalizationManager.GetString(WELDATECApplicationConstants.PlzConvProjName), this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                    importExportProjectStatusCollection.Add(new ImportExportProjectStatus() { Entity = selectedproject.ProjectName, Status = ImportExport.SKIPPED });

                }
            }
            // This runs whenever any entry exists, even if all of them are SKIPPED or FAILED. The
            // configuration is saved first, so the imported files below match the saved entries.
            if (importExportProjectStatusCollection.Count > 0)
            {
                WELDATECSerializer.Serialize(projectConfigXml, selectedProjectRelPath);
                try
                {
                    WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                    // Blocks this thread until the busy processor's autoResetEvent is signalled.
                    // Only then are the files handed to FaceController.
                    WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
                    {

                        FaceController.Instance.ImportReleaseProjectFilles(sourceFolderPath);
                    }));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "Import of release project files failed :  " + ex.Message, ex.StackTrace);
                    // The failure is logged and rethrown to ImportProject's catch blocks. The
                    // finally block still closes the busy window on both paths.
                    throw;
                }
                finally
                {
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                }
                // Runs only after a successful hand-over. It gets the chosen file's folder, the
                // extraction folder and the configuration file name.
                MainWindow2.DeleteStaleDirectory(Path.GetDirectoryName(PathTextBox.Text), sourceFolderPath, Path.GetFileName(selectedProjectRelPath));
            }

            return importExportProjectStatusCollection;
        }
        /// <summary>
        /// This method is used to Import Project from Release to Source
        /// </summary>
        /// <param name="sourceFolderPath"></param>
        /// <returns></returns>
        private ObservableCollection<ImportExportProjectStatus> ImportProject(string sourceFolderPath)
        {
            ObservableCollection<ImportExportProjectStatus> importProjectStatusCollection = null;
            string selectedProjectPath;
            string selectedProjectFull;

            int pathLengthLimit = 0;
            // Same setting as in ImportProjects. A missing value leaves the limit at 0 and rejects
            // every path below.
            int.TryParse(System.Configuration.ConfigurationManager.AppSettings[WeldaTecConstants.PATH_LENGTH_LIMIT], out pathLengthLimit);

            // The expected configuration file sits beside the chosen file: its base name plus
            // PROJECT_CONFIG_EXtNSION.
            selectedProjectPath = Path.Combine(sourceFolderPath, Path.GetFileNameWithoutExtension(PathTextBox.Text) + WeldaTecConstants.PROJECT_CONFIG_EXtNSION);
            string backUpFileName;
            backUpFileName = Path.GetFileNameWithoutExtension(selectedProjectPath);
            // The alternative name is the same base name with the text of DATE_TIME_FORMAT
            // appended as it stands. The code does not format it as a date here.
            backUpFileName = backUpFileName + WeldaTecConstants.DATE_TIME_FORMAT;
            selectedProjectFull = Path.Combine(sourceFolderPath, backUpFileName);
            if (File.Exists(selectedProjectFull))
            {
                // When that file exists, UnpackProjectFile returns the folder to use and may
                // replace selectedProjectFull through ref. The resulting path becomes the
                // configuration file.
                sourceFolderPath = MainWindow2.UnpackProjectFile(ref selectedProjectFull);
                selectedProjectPath = selectedProjectFull;
            }
            else
            {
                // Otherwise a new extraction folder is prepared, and the configuration file is
                // expected directly inside it under the chosen file's base name.
                sourceFolderPath = MainWindow2.PrepareExtractionFolder(selectedProjectPath);
                selectedProjectPath = Path.Combine(sourceFolderPath, Path.GetFileNameWithoutExtension(PathTextBox.Text) + WeldaTecConstants.PROJECT_CONFIG_EXtNSION);

            }
            // This checks the full configuration path, whereas ImportProjects checks each project
            // folder on its own.
            if (selectedProjectPath.Length < pathLengthLimit)
            {
                try
                {
                    DirectoryInfo selectedFolderPaths = new DirectoryInfo(sourceFolderPath);
                    importProjectStatusCollection = ImportProjects(selectedProjectPath, sourceFolderPath, projectBaseFolderPath);
                }
                catch (UnauthorizedAccessException ex)
                {
                    // The busy window that ImportProjects may have opened is closed before the
                    // access message, so the message is not hidden behind it.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.AccessConfig), LocalizationManager.GetString(this.Title), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "AccessControl : " + ex.Message, ex.StackTrace);
                }
                catch (Exception ex)
                {
                    // Any other failure, including one rethrown from ImportProjects, is logged and
                    // reported. The result stays null, so no status list is shown.
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "AccessControl : " + ex.Message, ex.StackTrace);
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.ConfigRestored), LocalizationManager.GetString(WELDATECApplicationConstants.InvalidFormat), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                }
            }
            else
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.ProjNameLenErr), LocalizationManager.GetString(WELDATECApplicationConstants.ErrInBlockingOpProj), LocalizationManager.GetString(WELDATECApplicationConstants.PlzConvProjName), this.Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
            }
            return importProjectStatusCollection;
        }



        /// <summary>
        /// Shows Project Import Status
        /// </summary>
        /// <param name="releaseProjectStatusCollection"></param>
        private void ViewProjectStatusRelList(ObservableCollection<ImportExportProjectStatus> releaseProjectStatusCollection)
        {

            // The status list is modal and owned by the main window. Closing this import window
            // right after it therefore leaves the main window in front.
            ImportExportStatusWindow winViewImport = new ImportExportStatusWindow(releaseProjectStatusCollection, LocalizationManager.GetString(WELDATECApplicationConstants.ImpStatus));
            winViewImport.Owner = Application.Current.MainWindow;
            winViewImport.Title = LocalizationManager.GetString(WELDATECApplicationConstants.ImpStatus);
            winViewImport.ShowDialog();
            // Clearing here leaves the caller's later Clear with nothing to remove.
            releaseProjectStatusCollection.Clear();
            this.Close();
        }
        /// <summary>
        /// This method serves for getting project
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        private Project GetImpProj(object projectId)
        {
            long id;
            // The Tag is parsed through its string form. A Tag that does not parse gives id 0, and
            // an id missing from the configuration makes the method return null.
            Int64.TryParse(projectId.ToString(), out id);
            Project project;
            ProjectManager.Instance.ProjectConfiguration.ProjectCollection.TryGetValue(id, out project);
            return project;
        }
        #endregion Private Methods

        #region Event Handlers
        /// <summary>
        /// Event for Import Release to Source Ok Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRtSImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (projectCollection.Count > 0)
                {
                    // Sorting by name makes prompts and statuses follow name order, not the order
                    // rows were checked. Cancel relies on this order through IndexOf when it marks
                    // the remaining projects.
                    projectCollection = projectCollection.OrderBy(x => x.ProjectName).ToList();
                    ImportReleaseToSource();
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(DIAGNOSTIC_LOG_FILE_NAME, "Selected Project has no path :  " + ex.Message, ex.StackTrace);
                // Any exception that escapes the import is logged and shown with the main window
                // as owner.
                EMDPException.ShowMessage(LocalizationManager.GetString(WELDATECApplicationConstants.ErrorFileSystem), ex.Message, LocalizationManager.GetString(WELDATECApplicationConstants.InvalidFormat), MessageBoxButtons.OK, MessageBoxImage.Error, System.Windows.Application.Current.MainWindow, DefaultMessageBoxButton.Button2);
            }
        }
        /// <summary>
        /// Event For Import Release project Cancel Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRtSCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// Event F1 Help for Import Release
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic(WeldaTecConstants.IMPORT_RELEASE_PROJECT);
        }
        /// <summary>
        /// Event for Import Button Enable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRelImportCheck(object sender, RoutedEventArgs e)
        {
            // The import button is enabled only when at least one project is checked and a path
            // has been entered.
            if (projectCollection.Count > 0 && !string.IsNullOrEmpty(PathTextBox.Text))
            {
                ImportButton.IsEnabled = true;
            }
            else
            {
                ImportButton.IsEnabled = false;
            }
        }
    
        /// <summary>
        /// Event for Save BrowseButton Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseImportProject_Click(object sender, RoutedEventArgs e)
        {
            // Overwrite prompting is off so the user can pick an existing project file or name a
            // new one. ImportProjects creates the file if it is missing.
            SaveFileDialog saveFile = new SaveFileDialog()
            {
                DefaultExt = WeldaTecDefaultValues.PROJECT_FILES_EXTN,
                Filter = WeldaTecDefaultValues.PROJECT_FILES_FILTER,
                OverwritePrompt = false
            };
            if (saveFile.ShowDialog() == true)
            {
                // The button turns on here only if a project is already checked. Otherwise
                // CheckBox_Checked enables it later.
                if (projectCollection.Count > 0)
                {
                    ImportButton.IsEnabled = true;
                    ImportButton.Focus();

                }
                PathTextBox.Text = saveFile.FileName;
            }
        }
        #endregion eventHandlers
        /// <summary>
        /// Event for Project isChecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true)
            {
                Project project;

                object projId = (sender as CheckBox).Tag;
                if (projId != null)
                {
                    project = GetImpProj(projId);
                    // Adding only absent projects keeps each project once in the list, so IndexOf
                    // in the Cancel branch finds its single position.
                    if (!projectCollection.Contains(project))
                    {
                        projectCollection.Add(project);
                        // Enables import on the first check if a path is already set. It never
                        // disables, since adding a project cannot make import invalid.
                        if (!ImportButton.IsEnabled && !string.IsNullOrEmpty(PathTextBox.Text))
                        {
                            ImportButton.IsEnabled = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Event for Project isUnChecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

            object impProjid = (sender as CheckBox).Tag;
            if (impProjid != null)
            {
                Project project = GetImpProj(impProjid);
                if (projectCollection.Contains(project))
                {
                    projectCollection.Remove(project);

                }
            }
            // Unchecking the last project disables import whatever the path says.
            if (projectCollection.Count == 0)
            {
                ImportButton.IsEnabled = false;

            }
        }

        /// <summary>
        /// Event for import path textChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtImportProjectPath_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // A grid with rows is enabled. With none, nothing can be checked, so import is
            // disabled.
            if (ProjectsGrid.Items.Count > 0)
            {
                ProjectsGrid.IsEnabled = true;
            }
            else
            {
                ImportButton.IsEnabled = false;
            }

        }
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                int currentItem = ProjectsGrid.Items.IndexOf(ProjectsGrid.CurrentCell.Item);

                // Return on the last row moves focus out of the grid and marks the key handled. On
                // other rows the grid handles Return itself.
                if (ProjectsGrid.Items.Count == currentItem + 1)
                {
                    ProjectsGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                }
            }
        }

        private void OnEntryGotFocus(object sender, RoutedEventArgs e)
        {
            // Starts edit mode on the grid's current cell as soon as an entry in it gets focus.
            ProjectsGrid.BeginEdit(e);
        }
    }
}
