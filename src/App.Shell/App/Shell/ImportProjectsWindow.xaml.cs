/*
 * Lets the user tick projects from the ProjectManager's configuration and pick a .fmip path. For
 * each ticked project, it copies the project's folder from the application's project base folder
 * into a working folder derived from that path, and records the copy under a new ID in that
 * folder's project configuration. The checkbox and text handlers keep selectedProjects and the
 * Import button's enabled state in step. An import runs ImportSelectedProjects, then
 * ImportProjects, which resolves the working folder and config path, then
 * ImportProjectsFromConfig, which handles name clashes, copying, saving and syncing. The
 * per-project statuses are then shown in a modal window, after which this window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    public sealed partial class ImportProjectsWindow : EVRELIO.WELDATEC.Controls.RibbonWindowBase
    {
        /// <summary>
        /// Projects ticked in the grid. The Checked and Unchecked handlers add and remove them, and
        /// ImportButton_Click re-sorts the list by name before each import.
        /// </summary>
        private List<Project> selectedProjects;
        /// <summary>
        /// Read once in Initialize. It is passed to ImportProjectsFromConfig as the folder that
        /// project directories are copied from.
        /// </summary>
        private string projectBaseFolder;
        /// <summary>
        /// Set by a Yes to All answer. It stays set for the rest of this window's life, so later
        /// name clashes are replaced without asking.
        /// </summary>
        private bool replaceAll;

        public ImportProjectsWindow()
        {
            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            selectedProjects = new List<Project>();
            projectBaseFolder = WELDATECApplicationSettings.GetProjectBaseFolderPath();
            // The grid shows every project in the ProjectManager's configuration, sorted by name.
            // Checkbox Tags are later resolved back to these projects by ID through
            // GetProjectById.
            ProjectsGrid.ItemsSource = ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values.OrderBy(project => project.ProjectName).ToList();
            OptionsPanel.Visibility = Visibility.Visible;
        }

        private void ImportSelectedProjects()
        {
            string importFolder;
            // The working folder starts as the directory of the chosen file path. A path without a
            // directory part gives an empty result, and then nothing is imported.
            importFolder = Path.GetDirectoryName(FilePathTextBox.Text);
            if (!string.IsNullOrEmpty(importFolder))
            {
                ObservableCollection<ImportExportProjectStatus> statuses = null;
                try
                {
                    // Dispatcher.Invoke runs the import synchronously. Any exception it lets
                    // through is logged here, which leaves statuses null so that no status window
                    // appears.
                    Dispatcher.Invoke(() => statuses = ImportProjects(importFolder));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception occurred : " + ex.Message, ex.StackTrace);
                }

                // The status window opens only when at least one project produced a status.
                if (statuses != null && statuses.Count > 0)
                {
                    ShowStatus(statuses);
                    statuses.Clear();
                }
            }
        }

        /// <summary>
        /// The configuration at configFilePath is loaded, or created and saved if the file is
        /// missing. Each selected project is then cloned under a new ID, its folder is copied from
        /// sourceFolder into projectFolder, and one status is collected per project. It returns
        /// null only when the configuration file cannot be deserialized. Otherwise it returns the
        /// statuses, which are empty when no projects are selected.
        /// </summary>
        public ObservableCollection<ImportExportProjectStatus> ImportProjectsFromConfig(string configFilePath, string projectFolder, string sourceFolder)
        {
            ProjectsConfiguration projectsConfiguration;
            EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project clonedProject;
            ObservableCollection<ImportExportProjectStatus> statuses = new ObservableCollection<ImportExportProjectStatus>();
            WELDATECMessageBoxResult messageBoxResult;
            string replaceMessage;
            int maxPathLength;
            string sourcePath = null;
            string destinationPath;

            if (File.Exists(configFilePath))
            {
                try
                {
                    projectsConfiguration = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), configFilePath) as ProjectsConfiguration;
                }
                catch(Exception ex)
                {
                    // A file that fails to deserialize aborts the whole run. The message is shown
                    // and the working folder projectFolder is deleted with all its contents before
                    // returning null.
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("IsInvalidProjectConfigFile"), LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Information, this, DefaultMessageBoxButton.First);
                    PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception Occurred:" + ex.Message, ex.StackTrace);
                    if (Directory.Exists(projectFolder))
                        Directory.Delete(projectFolder, true);
                    return null;
                }
            }
            else
            {
                projectsConfiguration = new ProjectsConfiguration();
                WELDATECSerializer.Serialize(projectsConfiguration, configFilePath);
            }

            foreach (Project project in selectedProjects)
            {
                sourcePath = Path.Combine(sourceFolder, project.ProjectId.ToString());
                destinationPath = Path.Combine(projectFolder, project.ProjectId.ToString());
                maxPathLength = 0;
                // A missing or non-numeric MaxPathLength setting leaves maxPathLength at 0, and
                // then no path passes the length check. Every project then goes to the
                // length-message branch.
                int.TryParse(System.Configuration.ConfigurationManager.AppSettings["MaxPathLength"], out maxPathLength);
                if (destinationPath.Length < maxPathLength)
                {
                    // A clash is detected by ProjectName, not by ID. SingleOrDefault throws
                    // InvalidOperationException if the configuration already holds two projects
                    // with that name.
                    Project existingProject = projectsConfiguration.ProjectCollection.Values.Where(
                       candidate => candidate.ProjectName == project.ProjectName).SingleOrDefault<EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project>();

                    if (existingProject != null)
                    {
                        replaceMessage = LocalizationManager.GetString("ReplaceProjectMessage");
                        replaceMessage = string.Format(replaceMessage, project.ProjectName);
                        if (!replaceAll)
                        {
                            // Yes to All and Cancel are offered only when more than one project is
                            // selected. A single import gets a plain Yes/No prompt.
                            if (selectedProjects.Count > 1)
                                messageBoxResult = EMDPMessageBox.ShowMessage(replaceMessage, LocalizationManager.GetString("ImportProject"), Title, MessageBoxButtons.YesNoAllCancel, MessageBoxImage.Question, this, DefaultMessageBoxButton.RightNo);
                            else
                                messageBoxResult = EMDPMessageBox.ShowMessage(replaceMessage, LocalizationManager.GetString("ImportProject"), Title, MessageBoxButtons.YesNo, MessageBoxImage.Question, this, DefaultMessageBoxButton.RightNo);

                            if (messageBoxResult == WELDATECMessageBoxResult.YesToAll)
                            {
                                replaceAll = true;
                            }
                            else if (messageBoxResult == WELDATECMessageBoxResult.Cancel)
                            {
                                // Cancel marks this project and every later one in
                                // selectedProjects as UserCancel, then stops the loop, while
                                // earlier projects keep their statuses. For example, with A, B and
                                // C selected and Cancel answered on B, B and C get UserCancel. The
                                // order is the name order set in ImportButton_Click.
                                for (int index = selectedProjects.IndexOf(project); index < selectedProjects.Count; index++)
                                {
                                    statuses.Add(new ImportExportProjectStatus() { Entity = selectedProjects.ElementAt(index).ProjectName, Status = (ImportExport)BririRioErrorCode.UserCancel });
                                }
                                break;
                            }
                            else if ((messageBoxResult == WELDATECMessageBoxResult.No) || (messageBoxResult == WELDATECMessageBoxResult.None))
                            {
                                statuses.Add(new ImportExportProjectStatus() { Entity = project.ProjectName, Status = (ImportExport)BririRioErrorCode.UserCancel });
                                continue;
                            }

                        }


                        // Reached after Yes, Yes to All, or when replaceAll is already set. The
                        // clashing project's folder under projectFolder is deleted recursively and
                        // its configuration entry is removed before the clone is added. A missing
                        // folder makes Directory.Delete throw.
                        Directory.Delete(Path.Combine(projectFolder, existingProject.ProjectId.ToString()), true);
                        if (existingProject != null && projectsConfiguration.ProjectCollection.ContainsKey(existingProject.ProjectId))
                            projectsConfiguration.ProjectCollection.Remove(existingProject.ProjectId);
                    }
                    else
                    {
                        if (existingProject != null && projectsConfiguration.ProjectCollection.ContainsKey(existingProject.ProjectId))
                            projectsConfiguration.ProjectCollection.Remove(existingProject.ProjectId);
                    }

                    long newProjectId;

                    // The clone gets a freshly generated ID, which serves as both its
                    // configuration key and its destination folder name.
                    newProjectId = WELDATECUniqueIDGen.GetUniqueID();

                    clonedProject = project.Clone() as Project;
                    clonedProject.ProjectId = newProjectId;
                    projectsConfiguration.ProjectCollection.Add(clonedProject.ProjectId, clonedProject);

                    destinationPath = Path.Combine(projectFolder, newProjectId.ToString());

                    try
                    {
                        MainWindow2.CopyDirectoryTree(sourcePath, destinationPath, true);
                    }
                    catch (Exception ex)
                    {
                        PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception Occurred:" + ex.Message, ex.StackTrace);
                        // When the copy fails, the entry added just above is removed, so the saved
                        // configuration does not list this clone. The project is reported as
                        // Failed and the loop continues.
                        projectsConfiguration.ProjectCollection.Remove(clonedProject.ProjectId);
                        statuses.Add(new ImportExportProjectStatus() { Entity = project.ProjectName, Status = ImportExport.Failed });
                        continue;
                    }

                    statuses.Add(new ImportExportProjectStatus() { Entity = project.ProjectName, Status = (ImportExport)BririRioErrorCode.Success });
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ImportExportLengthMsg"), LocalizationManager.GetString("ImportExportLengthMsgCap"), LocalizationManager.GetString("Close"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.First);
                    statuses.Add(new ImportExportProjectStatus() { Entity = project.ProjectName, Status = (ImportExport)BririRioErrorCode.UserCancel });
                }
            }

            // The configuration is saved and synced whenever any status exists, including runs
            // where every project was cancelled or failed.
            if (statuses.Count > 0)
            {
                WELDATECSerializer.Serialize(projectsConfiguration, configFilePath);
                try
                {
                    WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                    // Blocks until the busy processor's autoResetEvent is signalled after
                    // ShowWindow, before the sync of projectFolder runs.
                    WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                    Dispatcher.Invoke(() => new EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager.SyncProjectManager(projectFolder, true));
                }
                catch (Exception ex)
                {
                    PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception Occurred:" + ex.Message, ex.StackTrace);
                    // The exception is logged and rethrown to ImportProjects, where it is caught.
                    // The finally block still closes the busy window.
                    throw;
                }
                finally
                {
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                }

                // Called only after a successful save and sync. It receives the folder of the
                // chosen file, the working folder and the config file's name.
                MainWindow2.DeleteStaleDirectory(Path.GetDirectoryName(FilePathTextBox.Text), projectFolder, Path.GetFileName(configFilePath));
            }

            return statuses;
        }

        /// <summary>
        /// The config path is built from the chosen file's name without extension plus
        /// VLDResources.ProjectConfigFile. For example, "C:\Pkg\Alpha.fmip" gives "C:\Pkg\Alpha"
        /// followed by that suffix, and the lock file name is the config name without extension
        /// plus the lock extension.
        /// </summary>
        private ObservableCollection<ImportExportProjectStatus> ImportProjects(string importFolder)
        {
            string configFilePath, lockFileName;
            ObservableCollection<ImportExportProjectStatus> statuses;
            string lockFilePath;
            int maxPathLength;

            int.TryParse(System.Configuration.ConfigurationManager.AppSettings["MaxPathLength"], out maxPathLength);
            statuses = null;
            configFilePath = Path.Combine(importFolder, Path.GetFileNameWithoutExtension(FilePathTextBox.Text) + VLDResources.ProjectConfigFile);
            lockFileName = Path.GetFileNameWithoutExtension(configFilePath);
            lockFileName += VLDResources.LockFileExtention;
            lockFilePath = Path.Combine(importFolder, lockFileName);
            // The working folder comes from UnpackProjectFile when the lock file exists and from
            // PrepareExtractionFolder otherwise. In both cases the config path is rebuilt inside
            // the returned folder.
            if (File.Exists(lockFilePath))
            {
                importFolder = MainWindow2.UnpackProjectFile(ref lockFilePath);
                configFilePath = Path.Combine(importFolder, Path.GetFileNameWithoutExtension(FilePathTextBox.Text) + VLDResources.ProjectConfigFile);
            }
            else
            {
                importFolder = MainWindow2.PrepareExtractionFolder(configFilePath);
                configFilePath = Path.Combine(importFolder, Path.GetFileNameWithoutExtension(FilePathTextBox.Text) + VLDResources.ProjectConfigFile);
            }

            if (configFilePath.Length < maxPathLength)
            {
                try
                {
                    new DirectoryInfo(importFolder);

                    statuses = ImportProjectsFromConfig(configFilePath, importFolder, projectBaseFolder);
                }
                catch (UnauthorizedAccessException e)
                {
                    // The busy window may still be open when the exception arrives, so it is
                    // closed before the permission message is shown. Statuses is still null here
                    // because the assignment never completed.
                    WELDATECBusyMessageProcessor.Instance.CloseWindow();
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ExportMsgInUsePermission"), LocalizationManager.GetString(Title), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.First);
                    PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception occurred : " + e.Message, e.StackTrace);
                    return statuses;
                }
                catch (Exception ex)
                {
                    // Any other failure, including the rethrow from the sync step, is logged and
                    // reported, and the method then returns null.
                    PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception occurred : " + ex.Message, ex.StackTrace);
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ExportImportExists"), LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.First);
                }
            }
            else
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ImportExportLengthMsg"), LocalizationManager.GetString("ImportExportLengthMsgCap"), LocalizationManager.GetString("Close"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.First);
            }

            return statuses;
        }


        /// <summary>
        /// The status window is modal and owned by the application's main window. After it closes,
        /// this window closes too, so each instance performs at most one import.
        /// </summary>
        private void ShowStatus(ObservableCollection<ImportExportProjectStatus> statuses)
        {
            Window statusWindow;

            statusWindow = new ImportExportStatusWindow(statuses, "importex");
            statusWindow.Owner = Application.Current.MainWindow;
            statusWindow.Title = LocalizationManager.GetString("ImportProject");
            statusWindow.ShowDialog();
            statuses.Clear();
            Close();
        }

        /// <summary>
        /// The Tag is parsed as a long project ID, and an unparseable Tag gives 0. An ID missing
        /// from the ProjectManager's configuration returns null.
        /// </summary>
        private Project GetProjectById(object tag)
        {
            long projectId;
            Project project;

            long.TryParse(tag.ToString(), out projectId);
            ProjectManager.Instance.ProjectConfiguration.ProjectCollection.TryGetValue(projectId, out project);
            return project;
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (selectedProjects.Count > 0)
                {
                    // Sorting by name puts the replace prompts and the statuses in the same order
                    // as the grid.
                    selectedProjects = selectedProjects.OrderBy(project => project.ProjectName).ToList();
                    ImportSelectedProjects();
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical("ImportProject", "Exception Occurred:" + ex.Message, ex.StackTrace);
                // Exceptions from the import path are logged and shown with their message over the
                // main window.
                EMDPException.ShowMessage(LocalizationManager.GetString("ProjectManagerExportErrorMsgCaption"), ex.Message, LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, System.Windows.Application.Current.MainWindow, DefaultMessageBoxButton.First);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("hid_Project_Imp_Exp");
        }

        private void RefreshImportButton(object sender, RoutedEventArgs e)
        {
            // The Import button is enabled only when at least one project is ticked and a file
            // path is present.
            if (selectedProjects.Count > 0 && !string.IsNullOrEmpty(FilePathTextBox.Text))
            {
                ImportButton.IsEnabled = true;
            }
            else
            {
                ImportButton.IsEnabled = false;
            }
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog;
            bool? dialogResult;

            // OverwritePrompt is off, so an existing .fmip file can be chosen without an overwrite
            // warning.
            saveFileDialog = new SaveFileDialog() { DefaultExt = ".fmip", Filter = "FACE MOTOR ZIP Files|*.fmip", OverwritePrompt = false };
            dialogResult = saveFileDialog.ShowDialog();
            if (true == dialogResult)
            {
                // The Import button is enabled here because FilePathTextBox_TextChanged never
                // enables it.
                if (selectedProjects.Count > 0)
                {
                    ImportButton.IsEnabled = true;
                    ImportButton.Focus();
                }

                FilePathTextBox.Text = saveFileDialog.FileName;
            }
        }

        private void ProjectCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The Tag holds the project ID. Contains keeps a project from being added twice, and
            // the button is enabled once a path has been chosen.
            if (true == (sender as CheckBox).IsChecked)
            {
                object tag;

                tag = (sender as CheckBox).Tag;
                if (tag != null)
                {
                    Project project;

                    project = GetProjectById(tag);
                    if (!selectedProjects.Contains(project))
                    {
                        selectedProjects.Add(project);
                        if (!ImportButton.IsEnabled && !string.IsNullOrEmpty(FilePathTextBox.Text))
                        {
                            ImportButton.IsEnabled = true;
                        }
                    }
                }
            }
        }

        private void ProjectCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            object tag;

            tag = (sender as CheckBox).Tag;
            if (tag != null)
            {
                Project project;

                project = GetProjectById(tag);
                if (selectedProjects.Contains(project))
                {
                    selectedProjects.Remove(project);
                }
            }

            // The Import button is disabled as soon as the last ticked project is cleared.
            if (selectedProjects.Count == 0)
            {
                ImportButton.IsEnabled = false;
            }
        }

        private void FilePathTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            // A path change enables the grid when it has rows. With an empty grid the Import
            // button is disabled instead.
            if (ProjectsGrid.Items.Count > 0)
            {
                ProjectsGrid.IsEnabled = true;
            }
            else
            {
                ImportButton.IsEnabled = false;
            }
        }

        private void ProjectsGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return on the last row moves focus downward out of the grid, and marking the event
            // handled stops the grid's own Return handling. On other rows the grid handles Return
            // itself.
            if (e.Key == Key.Return)
            {
                int currentIndex = ProjectsGrid.Items.IndexOf(ProjectsGrid.CurrentCell.Item);
                if (ProjectsGrid.Items.Count == currentIndex + 1)
                {
                    ProjectsGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    e.Handled = true;
                }
            }
        }


        private void DataGridCell_GotFocus(object sender, RoutedEventArgs e)
        {
            // A cell enters edit mode as soon as it gains focus.
            ProjectsGrid.BeginEdit(e);
        }
    }
}
