/*
 * Lets the user pick a packaged project file, unpacks it, lists the projects it contains in a grid
 * and imports the checked ones into the project base folder. Loading runs from the browse button
 * or when the path box loses focus: ReadZipFile unpacks the package into originalImportPackagePath
 * and points at the configuration file inside it, which is deserialized into projectsConfiguration
 * and shown in the grid. Checkboxes add or remove the grid's Project objects in projectList, and
 * name edits in the grid change those same objects, so renamed projects are imported under their
 * new names. Import walks projectList in name order, asks how to treat name clashes with existing
 * projects, copies each project's folder, records a status per project, shows the results and
 * finally deletes the unpacked folder.
 */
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
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    public sealed partial class ProjectImportWindow : RibbonWindowBase
    {
        /// <summary>
        /// Projects checked in the grid. These are the same instances as the grid rows and the
        /// projectsConfiguration values, because GetProjectFromID looks them up there.
        /// </summary>
        private List<Project> projectList;
        /// <summary>
        /// Configuration deserialized from the current package; GetProjectFromID reads it, and
        /// every reload or invalid path resets it to null.
        /// </summary>
        private ProjectsConfiguration projectsConfiguration;
        /// <summary>
        /// Per-project flag inside the import loop: true means this project is not copied (skipped
        /// or already reported as failed).
        /// </summary>
        private bool flagModifyOverwrite;
        /// <summary>
        /// Per-project flag inside the import loop: true means the existing project with the same
        /// name is deleted and its id is reused.
        /// </summary>
        private bool flagOverWriteAction;
        /// <summary>
        /// Collects one status entry per handled project; it is created on first import and handed
        /// to the status window.
        /// </summary>
        private ObservableCollection<ImportExportProjectStatus> lstImpExpProjectsStatus;
        /// <summary>
        /// Set when the user picks the cancel result in the multi-clash dialog; later clashes in
        /// the same run are then overwritten without the multi-clash dialog.
        /// </summary>
        private bool OverwriteRemainingProjects;
        /// <summary>
        /// Set on the yes-to-all result; every later project in the run is skipped and reported as
        /// failed, even if its name does not clash.
        /// </summary>
        private bool IgnoreRemainingProjects;
        /// <summary>
        /// Folder the package was unpacked into; project data lies in subfolders named by the
        /// package project id, and the folder is deleted after import, cancel or close.
        /// </summary>
        private string originalImportPackagePath;
        /// <summary>
        /// Maps package project ids to their names as loaded, rebuilt by BindData on each load.
        /// </summary>
        private Dictionary<long, string> oldImportPackageProjects;
        /// <summary>
        /// Set whenever the path text changes so the next focus loss reloads the package; cleared
        /// at the start of LoadImportPackage.
        /// </summary>
        private bool ForceReload;

        public ProjectImportWindow()
        {
            // InitializeComponent must run first because the named elements used by the next two
            // calls (RootPanel, PathTextBox, BrowseButton) are created there.
            this.InitializeComponent();
            this.InitializeSettings();
            this.SubscribeEvents();
        }

        /// <summary>
        /// Wires the path box and browse button; each handler added here is removed again in
        /// UnsubscribeEvents, which the Closing handler calls.
        /// </summary>
        private void SubscribeEvents()
        {
            PathTextBox.LostFocus += new RoutedEventHandler(ImportExport_Text_Box_LostFocus);
            PathTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.Import_Project_Name_Editing);
            BrowseButton.Click += new RoutedEventHandler(this.btnImport_Text_Click);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RibbonWindow_Closing);

        }

        /// <summary>
        /// Mirrors SubscribeEvents exactly; removing a delegate works because delegates to the same
        /// method on the same instance compare equal.
        /// </summary>
        private void UnsubscribeEvents()
        {
            PathTextBox.LostFocus -= new RoutedEventHandler(ImportExport_Text_Box_LostFocus);
            PathTextBox.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(this.Import_Project_Name_Editing);
            BrowseButton.Click -= new RoutedEventHandler(this.btnImport_Text_Click);
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.RibbonWindow_Closing);
        }

        /// <summary>
        /// Pushes the configured maximum project name length into the MaxLength setter of the text
        /// box error-template style, so name editors in the grid limit input length.
        /// </summary>
        private void InitializeSettings()
        {
            projectList = new List<Project>();
            try
            {
                // If the resource is not found, temp is null and the loop throws; the catch below
                // logs it and the window still opens.
                Style temp = (Style)RootPanel.TryFindResource("DataValidation.ErrorTemplate.TextBox");
                foreach (var aa in temp.Setters)
                {
                    if ((aa as Setter).Property == TextBox.MaxLengthProperty)
                    {
                        int maxLength;
                        // A missing or non-numeric setting leaves maxLength at 0, which is then
                        // written into the style as is.
                        int.TryParse(ConfigurationManager.AppSettings["WELDATEC_ALLOWED_CHARACTERS_PROJECT"], out maxLength);
                        (aa as Setter).Value = maxLength;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged, so the window works without the length limit.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows the per-project results modally over the main window, then ends this dialog with a
        /// true result.
        /// </summary>
        private void ShowImportStatus(ObservableCollection<ImportExportProjectStatus> importExportProjectStatuslist)
        {
            Window impExpStatusWindow = new ImportExportStatusWindow(importExportProjectStatuslist, "IMPORT");
            impExpStatusWindow.Owner = Application.Current.MainWindow;
            impExpStatusWindow.Title = LocalizationManager.GetString("FENDETEC_IMPORT_LIST_HEADER");
            impExpStatusWindow.ShowDialog();
            // The list is cleared only after the status window closes, since that window is given
            // this same collection.
            importExportProjectStatuslist.Clear();
            // WPF allows setting DialogResult only on a window opened with ShowDialog, so this
            // window must be shown that way.
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Imports every project in projectList, one by one, into the project base folder,
        /// reporting each outcome in lstImpExpProjectsStatus and showing them at the end.
        /// </summary>
        private void ImportSelectedProjects()
        {
            Project oldProject;
            string tobeDeletedProject, strSourceDirectionPath, strDestDirectionPath, destProjectFolderPath;
            if (lstImpExpProjectsStatus == null)
            {
                lstImpExpProjectsStatus = new ObservableCollection<ImportExportProjectStatus>();
            }
            // Existing projects live in numbered subfolders of this base folder; old ones are
            // deleted from and new ones copied into it.
            string projectsPathFromConfigFile = WELDATECApplicationSettings.GetProjectBaseFolderPath();
            // Collects existing projects whose names match a selected package project; only its
            // count is used, to choose the clash dialog in ModifyOVerwrite (more than one gives
            // the to-all buttons, exactly one gives the two-button dialog).
            List<Project> projectstoImport = new List<Project>();
            foreach (Project projectToImport in projectList)
            {
                // SingleOrDefault throws if two existing projects share the name; that exception
                // leaves this method and is reported by btnImport_Click.
                Project project_Import = ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values.Where(A => A.ProjectName == projectToImport.ProjectName).SingleOrDefault();
                if (project_Import != null)
                {
                    projectstoImport.Add(project_Import);
                }
            }

            foreach (Project project in projectList)
            {
                // Both flags are reset for each project, because ModifyOVerwrite and the skip
                // paths set them per project.
                flagModifyOverwrite = false;
                flagOverWriteAction = false;
                tobeDeletedProject = string.Empty;
                long id = project.ProjectId;
                // The package stores each project under a folder named by its package id, e.g. id
                // 17 gives <unpacked folder>\17.
                string importfrompath = Path.Combine(originalImportPackagePath, id.ToString());
                oldProject = ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values.Where(p => p.ProjectName == project.ProjectName).SingleOrDefault();
                // A name clash with the project that is currently open is refused outright,
                // because that project cannot be replaced; the busy window is hidden while the
                // message is shown and then restored.
                if (oldProject != null && ProjectManager.Instance.CurrentProjectId != 0 && oldProject.ProjectId == ProjectManager.Instance.CurrentProjectId)
                {
                    WELDATECBusyMessageProcessor.Instance.HideUnhideMsgWindow(false);
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"),
                        string.Format(LocalizationManager.GetString("FENDETEC_OVERWRITE_OPEN_PROJ_FAILURE_MSG"), oldProject.ProjectName),
                        Title, MessageBoxButtons.OK,
                        MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    WELDATECBusyMessageProcessor.Instance.HideUnhideMsgWindow(true);
                    lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                    {
                        Entity = project.ProjectName,
                        Status = ImportExport.FAILED
                    });
                    continue;
                }
                else if (oldProject != null && !this.IgnoreRemainingProjects)
                {
                    // The existing project's id decides which folder is deleted if the user
                    // chooses to overwrite.
                    id = oldProject.ProjectId;
                    string strID = id.ToString();
                    tobeDeletedProject = Path.Combine(projectsPathFromConfigFile, strID);

                    // The package folder is checked before asking about overwriting, so the user
                    // is not asked about a project that cannot be copied.
                    if (!Directory.Exists(importfrompath))
                    {
                        lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                        {
                            Entity = project.ProjectName,
                            Status = ImportExport.FAILED
                        });
                        string message = LocalizationManager.GetString("FENDETEC_COULD_NOT_FIND_PROJECT_FOLDER_WIHTIN_PACKAGE");
                        message = string.Format(message, project.ProjectId.ToString());
                        DisplayErrorMessageBox(message);
                        continue;
                    }
                    //Can be yes to all or no to all
                    this.ModifyOVerwrite(oldProject, projectstoImport);
                }
                else if (this.IgnoreRemainingProjects)
                {
                    flagModifyOverwrite = true;
                }

                // Reached for projects without a clash and for clashes the user chose to import or
                // overwrite.
                if (!flagModifyOverwrite)
                {
                    if (!Directory.Exists(importfrompath))
                    {
                        lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                        {
                            Entity = project.ProjectName,
                            Status = ImportExport.FAILED
                        });
                        string message = LocalizationManager.GetString("FENDETEC_COULD_NOT_FIND_PROJECT_FOLDER_WIHTIN_PACKAGE");
                        message = string.Format(message, project.ProjectName);
                        DisplayErrorMessageBox(message);
                        continue;
                    }

                    Project newProject = null;
                    try
                    {
                        if (project != null)
                        {
                            // A new Project is taken from the project manager and only the name,
                            // description, size, resolution and version values are copied from the
                            // package entry; its own id is kept unless overwriting.
                            newProject = ProjectManager.Instance.GetNewProjectInfo();
                            newProject.ProjectName = project.ProjectName;
                            newProject.ProjectDescription = project.ProjectDescription;
                            newProject.ProjectHeightInPixels = project.ProjectHeightInPixels;
                            newProject.ProjectHeightInResolution = project.ProjectHeightInResolution;
                            newProject.ProjectPhysicalSize = project.ProjectPhysicalSize;
                            newProject.ProjectHeightInInches = project.ProjectHeightInInches;
                            newProject.ProjectWidthInInches = project.ProjectWidthInInches;
                            newProject.ProjectPhysicalSizeRatio = project.ProjectPhysicalSizeRatio;
                            newProject.ProjectResolutionSizeRatio = project.ProjectResolutionSizeRatio;
                            newProject.ProjectWidthInPixels = project.ProjectWidthInPixels;
                            newProject.ProjectWidthInResolution = project.ProjectWidthInResolution;
                            newProject.Version = project.Version;
                            // Overwriting deletes the old project folder, gives the new project
                            // the old id and removes the old entry before the new one is created,
                            // so the same id and name are not registered twice.
                            if (flagOverWriteAction)
                            {
                                if (!string.IsNullOrEmpty(tobeDeletedProject) && Directory.Exists(tobeDeletedProject))
                                {
                                    Directory.Delete(tobeDeletedProject, true);
                                }
                                newProject.ProjectId = oldProject.ProjectId;
                                ProjectManager.Instance.RemoveProjectFromCollections(oldProject.ProjectId, oldProject.ProjectName);
                            }
                            // The id is read back after creation because CreateNewExportedProject
                            // decides the final id when not overwriting; the folder copy below
                            // depends on it.
                            ProjectManager.Instance.CreateNewExportedProject(newProject);
                            id = newProject.ProjectId;
                            destProjectFolderPath = Path.Combine(projectsPathFromConfigFile, id.ToString());
                            strSourceDirectionPath = importfrompath;
                            strDestDirectionPath = destProjectFolderPath;

                            // Copies the whole package folder for this project into the new
                            // project folder, e.g. <unpacked folder>\17 into <base folder>\42.
                            MainWindow2.CopyDirectoryTree(strSourceDirectionPath, strDestDirectionPath, true);
                            lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                            {
                                Entity = project.ProjectName,
                                Status = ImportExport.SUCCEEDED
                            });
                            // Imported screens are marked uncompiled so they are rebuilt in this
                            // installation.
                            ScreenManager.Instance.MarkAllScreensUncompiled(newProject.ProjectId);
                        }
                        else
                        {
                            lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                            {
                                Entity = project.ProjectName,
                                Status = ImportExport.FAILED
                            });
                            EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("FENDETEC__IMPORT_FAILURE_MSG"), project.ProjectName),
                            LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"),
                            Title,
                            MessageBoxButtons.OK,
                            MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while creating or copying one project is logged and
                        // reported, and the loop continues with the next project.
                        PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in ImportDataFunction  : " + ex.Message, ex.StackTrace);
                        lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                        {
                            Entity = project.ProjectName,
                            Status = ImportExport.FAILED
                        });
                        EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("FENDETEC__IMPORT_FAILURE_MSG"), project.ProjectName),
                            LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"),
                            Title,
                            MessageBoxButtons.OK,
                            MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    }
                    finally
                    {

                    }
                }
                // Adds the failed status for projects skipped by yes-to-all, including the one on
                // which yes-to-all was chosen, since ModifyOVerwrite adds no status in that case.
                if (this.IgnoreRemainingProjects)
                {
                    lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                    {
                        Entity = project.ProjectName,
                        Status = ImportExport.FAILED
                    });
                }
            }
            // ShowImportStatus also closes this window; it runs only when at least one status was
            // recorded.
            if (lstImpExpProjectsStatus.Count != 0)
            {
                ShowImportStatus(lstImpExpProjectsStatus);
                lstImpExpProjectsStatus.Clear();
            }

            // The unpacked package folder is removed once all projects are handled.
            if (Directory.Exists(originalImportPackagePath))
            {
                Directory.Delete(originalImportPackagePath, true);
            }
        }

        /// <summary>
        /// Returns the package name recorded for an id by BindData, or an empty string when the id
        /// is unknown.
        /// </summary>
        private string GetPackageProjectName(long Id)
        {
            string ToBeDeletedProject = string.Empty;
            try
            {
                string projectName = null;
                // TryGetValue leaves projectName null for an unknown id, which the check below
                // turns into the empty result.
                oldImportPackageProjects.TryGetValue(Id, out projectName);
                if (!string.IsNullOrEmpty(projectName))
                {
                    ToBeDeletedProject = projectName;
                }
            }
            catch (Exception ex)
            {
                // If BindData has not run yet, the null map throws here; the exception is shown
                // and logged and the empty string is returned.
                MessageBox.Show(ex.ToString());
                PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in ImportDataFunction  : " + ex.Message, ex.StackTrace);
            }
            return ToBeDeletedProject;
        }

        /// <summary>
        /// Reports a failed version conversion for one project, records it as failed and sets
        /// flagModifyOverwrite so the import loop does not copy it.
        /// </summary>
        private void DisplayErrorMessageBox(Project project)
        {
            string msg = string.Format(LocalizationManager.GetString("FENDETEC_IMPORT_FAILED_WHILE_DDOCVERTING_VERSION"), project.ProjectName); ;
            string Subtitle = LocalizationManager.GetString("FENDETEC_ERROR_LOG");
            EMDPMessageBox.ShowMessage(msg, Subtitle, Title, MessageBoxButtons.OK,
                                             MessageBoxImage.Error, Application.Current.MainWindow,
                                             DefaultMessageBoxButton.Button1);
            lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
            {
                Entity = project.ProjectName,
                Status = ImportExport.FAILED
            }); ;
            flagModifyOverwrite = true;
        }

        /// <summary>
        /// Asks the user how to handle a package project whose name matches an existing one, and
        /// answers only through flagOverWriteAction, flagModifyOverwrite,
        /// OverwriteRemainingProjects and IgnoreRemainingProjects.
        /// </summary>
        private void ModifyOVerwrite(Project project, List<Project> projectstoImport)
        {
            string overWriteMsg = LocalizationManager.GetString("FENDETEC_IMPORT_SIMILAR_PROJ_NAMES_MSG");
            overWriteMsg = string.Format(overWriteMsg, project.ProjectName);
            WELDATECMessageBoxResult result = WELDATECMessageBoxResult.Cancel;
            // With more than one clash a dialog with to-all choices is shown; once
            // overwrite-remaining is set, later clashes are overwritten without it.
            if (!OverwriteRemainingProjects)
            {
                if (projectstoImport.Count > 1)
                {
                    result = EMDPMessageBox.ShowMessage(overWriteMsg,
                       LocalizationManager.GetString("FENDETEC_WARNING_HEADER"),
                       Title,
                       MessageBoxButtons.AllYesNoCancel,
                        MessageBoxImage.WARNING, this, DefaultMessageBoxButton.Button3);
                    // Result mapping as coded: cancel overwrites this and all later clashes, no
                    // overwrites only this one, no-to-all or ok skip this one as failed,
                    // yes-to-all skips this and every later project. Any other result leaves both
                    // flags false, so the project is created as a new project and the existing one
                    // is kept.
                    if (result == WELDATECMessageBoxResult.cancel)
                    {
                        OverwriteRemainingProjects = true;
                        flagOverWriteAction = true;
                    }
                    else if (result == WELDATECMessageBoxResult.no)
                    {
                        flagOverWriteAction = true;
                    }
                    else if (result == WELDATECMessageBoxResult.noToAll || result == WELDATECMessageBoxResult.ok)
                    {
                        flagOverWriteAction = false;
                        lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                        {
                            Entity = project.ProjectName,
                            Status = ImportExport.FAILED
                        });
                        flagModifyOverwrite = true;
                    }
                    else if (result == WELDATECMessageBoxResult.yesToAll)
                    {
                        flagModifyOverwrite = true;
                        this.IgnoreRemainingProjects = true;
                    }
                }
            }
            else
            {
                flagOverWriteAction = true;
            }
            // With exactly one clash a two-button dialog is shown, even if the overwrite-remaining
            // branch above already set flagOverWriteAction.
            if (projectstoImport.Count == 1)
            {
                result = EMDPMessageBox.ShowMessage(overWriteMsg,
                   LocalizationManager.GetString("FENDETEC_WARNING_HEADER"),
                   Title,
                   MessageBoxButtons.LeftRightButton,
                    MessageBoxImage.WARNING, this, DefaultMessageBoxButton.Button3);
                // The no result overwrites the existing project; every other result skips this one
                // and records it as failed.
                if (result == WELDATECMessageBoxResult.no)
                {
                    flagOverWriteAction = true;
                    return;
                }
                else
                {
                    lstImpExpProjectsStatus.Add(new ImportExportProjectStatus()
                    {
                        Entity = project.ProjectName,
                        Status = ImportExport.FAILED
                    });
                    flagModifyOverwrite = true;
                }
            }
        }
        /// <summary>
        /// Looks up a package project by the id held in a checkbox Tag; a Tag that does not parse
        /// gives id 0, and an unknown id returns null.
        /// </summary>
        private Project GetProjectFromID(object projectId)
        {
            long id;
            long.TryParse(projectId.ToString(), out id);
            Project oldproject;
            projectsConfiguration.ProjectCollection.TryGetValue(id, out oldproject);
            return oldproject;
        }
        /// <summary>
        /// Shows an import failure message box with the given text over the main window.
        /// </summary>
        private void DisplayErrorMessageBox(string message)
        {
            EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"),
                           message,
                           Title,
                           MessageBoxButtons.OK,
                           MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
        }

        /// <summary>
        /// The edited row already holds the new name when this runs, so a match count above 1 means
        /// another row has it; e.g. rows "Line" and "Cell" with "Cell" renamed to "line" give a
        /// count of 2.
        /// </summary>
        private bool IsDuplicateProjectName(string NewName)
        {
            bool valueExists = false;
            // ItemsSource is a List<Project> only after a package has loaded; otherwise no
            // duplicate is reported.
            if (ProjectGrid.ItemsSource as List<Project> != null)
            {
                if (((ProjectGrid.ItemsSource as List<Project>).Count(A => A.ProjectName.ToLower().Equals(NewName.ToLower())) > 1))
                {
                    valueExists = true;
                }
            }
            return valueExists;
        }
        /// <summary>
        /// Clears the previous package state and reloads the package named in the path box.
        /// </summary>
        private void LoadImportPackage()
        {
            projectsConfiguration = null;
            ImportButton.IsEnabled = false;
            ProjectGrid.ItemsSource = null;
            // Cleared first so that only text changes after this load cause another reload on
            // focus loss.
            ForceReload = false;

            // Either missing setting parses to 0.
            int maxLength;
            int.TryParse(ConfigurationManager.AppSettings["WELDATEC_ALLOWED_CHARACTERS_PROJECT"], out maxLength);
            int alllowedChar2;
            int.TryParse(ConfigurationManager.AppSettings["WELDATEC_ALLOWED_PACKAGENAME_CHARACTERS"], out alllowedChar2);
            // Rejects paths whose length plus the allowed project name length exceeds the package
            // name limit; e.g. with limit 100 and name length 30, a 75-character path gives 105
            // and is refused. With a non-negative name length the second test covers the first.
            if (PathTextBox.Text.ToString().Length > alllowedChar2 || (PathTextBox.Text.ToString().Length + maxLength) > alllowedChar2)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_ILLEGAL_CHAR_TITLE"), LocalizationManager.GetString("FENDETEC_ALLOWED_COUNT"), LocalizationManager.GetString("FENDETEC_ALLOWED_COUNT_210"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                return;
            }
            if (!string.IsNullOrEmpty(PathTextBox.Text))
            {
                string strFilePath = PathTextBox.Text;
                ProjectsConfiguration configuration = null;
                // The null configuration passed here is only a slot; ExtractAndPopulateDataGrid
                // fills it from the file.
                ExtractAndPopulateDataGrid(configuration, strFilePath);
            }
        }

        /// <summary>
        /// Unpacks the package while the busy window is shown, then deserializes its configuration
        /// file and fills the grid; any failure shows a message and deletes the unpacked folder.
        /// </summary>
        void ExtractAndPopulateDataGrid(ProjectsConfiguration configuration, string strFilePath)
        {
            try
            {
                WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
                // Blocks until the busy message processor signals its event, and only then
                // unpacks.
                WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
                // Dispatcher.Invoke runs ReadZipFile synchronously, so strFilePath has been
                // replaced with the configuration file path when this returns.
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    ReadZipFile(ref strFilePath);
                }));
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in extraction  : " + ex.Message, ex.StackTrace);
            }
            finally
            {
                // The busy window is closed whether unpacking succeeded or not.
                WELDATECBusyMessageProcessor.Instance.CloseWindow();
            }

            // After a failed unpack strFilePath can still be the package path or a missing
            // configuration file; both end with a message and cleanup.
            if (!File.Exists(strFilePath))
            {
                string message = LocalizationManager.GetString("FENDETEC_IMPORT_FILE_NOT_EXISTS");
                DisplayErrorMessageBox(message);
                MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
                return;
            }
            try
            {
                configuration = null;
                try
                {
                    // Any deserialization exception is turned into null so both failure kinds
                    // reach the same message below.
                    configuration = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), strFilePath) as ProjectsConfiguration;
                }
                catch
                {
                    configuration = null;
                }
                if (configuration == null)
                {
                    string message = LocalizationManager.GetString("FENDETEC_COULD_NOT_READ_JSON_FILE");
                    DisplayErrorMessageBox(message);
                    MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
                    return;
                }
                else
                {
                    projectsConfiguration = configuration;
                    projectList.Clear();
                    // Rows are sorted by name; the list holds the configuration's own Project
                    // objects, so grid edits change the projects that checkboxes later select.
                    var lst = projectsConfiguration.ProjectCollection.Values.OrderBy(a => a.ProjectName).ToList();
                    // The previous selection is cleared just before, since it refers to projects
                    // of the earlier package.
                    ProjectGrid.ItemsSource = lst;
                    BindData(lst);
                }
            }
            catch (Exception ex)
            {
                string message = LocalizationManager.GetString("FENDETEC_COULD_NOT_READ_JSON_FILE");
                DisplayErrorMessageBox(message);
                MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
                PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in extraction  : " + ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns true only for a ".zip" extension, compared case-insensitively; any other
        /// extension, a missing extension or an exception resets the loaded package and shows a
        /// message.
        /// </summary>
        private bool ValidateImportFile(string filePath)
        {
            bool isValid = false;
            try
            {
                string extension = System.IO.Path.GetExtension(filePath);
                // Path.GetExtension returns an empty string for a name without an extension, which
                // leads to the empty-file message below.
                if (!string.IsNullOrWhiteSpace(extension))
                {
                    if (extension.ToLower() == ".zip")
                    {
                        isValid = true;
                    }
                    else
                    {
                        projectsConfiguration = null;
                        ImportButton.IsEnabled = false;
                        ProjectGrid.ItemsSource = null;
                        string strMessage = LocalizationManager.GetString("FENDETEC_FILE_FORMATE_INVALID_MSG");
                        string strSubTitle = LocalizationManager.GetString("FENDETEC_FILE_FORMATE_INVALID_SUB_TITLE");
                        EMDPMessageBox.ShowMessage(strMessage,
                                                        strSubTitle,
                                                        Title,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    }
                }
                else
                {
                    projectsConfiguration = null;
                    ImportButton.IsEnabled = false;
                    ProjectGrid.ItemsSource = null;
                    string strMessage = LocalizationManager.GetString("FENDETEC_DOWNLOADED_FILE_EMPTY_MSG");
                    string strSubTitle = LocalizationManager.GetString("FENDETEC_FILE_FORMATE_INVALID_SUB_TITLE");
                    EMDPMessageBox.ShowMessage(strMessage,
                                                    strSubTitle,
                                                    Title,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                }
            }
            catch (Exception ex)
            {
                projectsConfiguration = null;
                ImportButton.IsEnabled = false;
                ProjectGrid.ItemsSource = null;
                string strMessage = LocalizationManager.GetString("FENDETEC_READ_IMPORT_FILE_ERROR_MSG");
                string strSubTitle = LocalizationManager.GetString("FENDETEC_LOAD_PROJECT_CONFIGURATION_ERROR_MSG");
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                EMDPMessageBox.ShowMessage(strMessage,
                                                strSubTitle,
                                                Title,
                                                MessageBoxButtons.OK,
                                                MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
            }
            return isValid;
        }

        /// <summary>
        /// Handles the import button: sorts the selection by name, so projects and their clash
        /// dialogs come in name order, and runs the import.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                projectList = projectList.OrderBy(a => a.ProjectName).ToList();
                ImportSelectedProjects();
            }
            catch (Exception ex)
            {
                // An exception that escapes the import loop is logged and shown, and the unpacked
                // folder is deleted.
                PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in btn import OK click  : " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(
                                    LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"), ex.Message,
                                    LocalizationManager.GetString("FENDETEC_IMPORT_DATA_EXCEPTION_DETAILS"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
            }
        }
        /// <summary>
        /// Cancelling removes the unpacked folder and ends the dialog with a false result.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
            DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// Opens the help topic for the import dialog.
        /// </summary>
        private void Button_Click(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("IE_IMPORT");
        }

        /// <summary>
        /// Lets the user choose a package file with the lock file extension and loads it straight
        /// away.
        /// </summary>
        private void btnImport_Text_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            fOpenFileDialog.Filter = LocalizationManager.GetString("FENDETEC_IMPORT_EXPORT_ALL_FILE_DIALOG") + "|*" + VLDResources.LockFileExtention;
            if (fOpenFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Cleared so that the closing and focus-loss handlers do not treat the previous
                // unpacked folder as current.
                originalImportPackagePath = null;
                // Setting empty text first makes TextChanged fire even when the same file is
                // chosen again.
                PathTextBox.Text = string.Empty;
                PathTextBox.Text = fOpenFileDialog.FileName;
                LoadImportPackage();
            }
        }

        /// <summary>
        /// Adds the project for a checked row to the selection; the row's Tag holds the package
        /// project id.
        /// </summary>
        private void Checkbox_Check(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked == true)
            {
                object projectId = (sender as CheckBox).Tag;
                if (projectId != null)
                {
                    Project project = this.GetProjectFromID(projectId);
                    if (!projectList.Contains(project))
                    {
                        projectList.Add(project);
                        // The import button is enabled only when a path is present.
                        if (!ImportButton.IsEnabled && !string.IsNullOrEmpty(PathTextBox.Text))
                        {
                            ImportButton.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the project for an unchecked row and disables import once nothing is selected.
        /// </summary>
        private void Checkbox_Uncheck(object sender, RoutedEventArgs e)
        {
            object projectID = (sender as CheckBox).Tag;
            if (projectID != null)
            {
                Project project = this.GetProjectFromID(projectID);
                if (projectList.Contains(project))
                {
                    projectList.Remove(project);
                }
            }
            if (projectList.Count == 0)
            {
                ImportButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reloads from the path text by deserializing the file directly, without unpacking it.
        /// </summary>
        private void ImportFilePath_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            projectsConfiguration = null;
            ImportButton.IsEnabled = false;
            ProjectGrid.ItemsSource = null;
            int maxLength;
            int.TryParse(ConfigurationManager.AppSettings["WELDATEC_ALLOWED_CHARACTERS_PROJECT"], out maxLength);
            int alllowedChar2;
            int.TryParse(ConfigurationManager.AppSettings["WELDATEC_ALLOWED_PACKAGENAME_CHARACTERS"], out alllowedChar2);
            if (PathTextBox.Text.ToString().Length > alllowedChar2 || (PathTextBox.Text.ToString().Length + maxLength) > alllowedChar2)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_ILLEGAL_CHAR_TITLE"), LocalizationManager.GetString("FENDETEC_ALLOWED_COUNT"), LocalizationManager.GetString("FENDETEC_ALLOWED_COUNT_210"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                return;
            }
            if (!string.IsNullOrEmpty(PathTextBox.Text))
            {
                string strFilePath = PathTextBox.Text;
                // A missing file shows a message and leaves the grid empty, since it was cleared
                // above.
                if (!System.IO.File.Exists(strFilePath))
                {
                    string message = LocalizationManager.GetString("FENDETEC_IMPORT_FILE_NOT_EXISTS");;
                    DisplayErrorMessageBox(message);
                    return;
                }
                try
                {
                    // If deserialization returns null the next lines throw, and the catch reports
                    // it like an unreadable file.
                    projectsConfiguration = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), strFilePath) as ProjectsConfiguration;
                    projectList.Clear();
                    var lst = projectsConfiguration.ProjectCollection.Values.OrderBy(a => a.ProjectName).ToList();
                    ProjectGrid.ItemsSource = lst;
                    BindData(lst);
                }
                catch (Exception ex)
                {
                    string message = LocalizationManager.GetString("FENDETEC_COULD_NOT_READ_JSON_FILE");
                    DisplayErrorMessageBox(message);
                    MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
                    PlatformDiagnosticLogger.Instance.Logger.Critical(DiagnosticLogFileName.LOCALIZATION, "Error in extraction  : " + ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Rebuilds the id-to-name map for the loaded package projects; Dictionary.Add throws if
        /// two projects share an id.
        /// </summary>
        private void BindData(List<Project> oldProject)
        {
            oldImportPackageProjects = new Dictionary<long, string>();

            foreach (Project oldProj in oldProject)
            {
                oldImportPackageProjects.Add(oldProj.ProjectId, oldProj.ProjectName);
            }
        }

        /// <summary>
        /// Validates a project name edited in the grid, writing the trimmed name back and restoring
        /// the previous name if it is invalid or duplicated.
        /// </summary>
        private void Project_name_Column_Edit_Ending(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox newName = e.EditingElement as TextBox;
            if (newName != null)
            {
                Project project = e.Row.Item as Project;
                if (project != null)
                {
                    // Leading and trailing backspace and space characters are removed from both
                    // the old and the new name.
                    char[] charsToTrim = { '\b', ' ' };
                    string oldText = project.ProjectName.Trim(charsToTrim);
                    // The new name is stored on the project before validation because
                    // IsDuplicateProjectName counts it among the rows.
                    project.ProjectName = newName.Text = newName.Text.Trim(charsToTrim);
                    if (!StringExtensions.IsValidTaskName(newName.Text))
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"), LocalizationManager.GetString("FENDETEC_SPLIT_VALIDATION_REG_INVALD"), Title, MessageBoxButtons.OK,
                                            MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        // Restores the old name and keeps focus in the editor so the user can
                        // correct it.
                        newName.Text = project.ProjectName = oldText;
                        newName.Focus();
                        return;
                    }
                    if (IsDuplicateProjectName(newName.Text))
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("FENDETEC_IMPORT_FAILURE"), LocalizationManager.GetString("FENDETEC_EXPORT_IMPORT_DUPLICATE_PROJECT"), Title, MessageBoxButtons.OK,
                                            MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        newName.Text = project.ProjectName = oldText;
                        newName.Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Any change to the path text requests a reload on the next focus loss.
        /// </summary>
        private void Import_Project_Name_Editing(object sender, TextChangedEventArgs e)
        {
            this.ForceReload = true;
        }

        /// <summary>
        /// When the path box loses focus, the unpacked folder is deleted if it differs from the
        /// typed path, then the package is reloaded if the text changed or the grid is empty.
        /// </summary>
        private void ImportExport_Text_Box_LostFocus(object sender, RoutedEventArgs e)
        {
            string strFilePath = PathTextBox.Text;
            if (originalImportPackagePath != null)
            {
                // string.Compare here is culture-sensitive and case-sensitive.
                if (string.Compare(strFilePath, originalImportPackagePath) != 0)
                {
                    MainWindow2.DeleteStaleDirectory(originalImportPackagePath, originalImportPackagePath, "");
                }
            }
            if ((ForceReload || ProjectGrid.Items.Count <= 0))
            {
                LoadImportPackage();
            }
        }

        /// <summary>
        /// Removes the handlers and deletes the unpacked folder however the window closes,
        /// including the Close calls after import and cancel.
        /// </summary>
        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UnsubscribeEvents();
            MainWindow2.DeleteStaleDirectory(PathTextBox.Text, originalImportPackagePath, "");
        }
        /// <summary>
        /// Pressing Enter on the last row moves focus out of the grid; e.g. with 3 rows and the
        /// current cell in row index 2, 3 equals 2 + 1.
        /// </summary>
        private void cellCheck_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                int cell = ProjectGrid.Items.IndexOf(ProjectGrid.CurrentCell.Item);
                if (ProjectGrid.Items.Count == cell + 1)
                {
                    ProjectGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    // Marking the event handled keeps the grid's own Enter handling from running
                    // as well.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Puts the focused cell straight into edit mode, so a single click or tab edits it.
        /// </summary>
        private void SelectCell_GotFocus(object sender, RoutedEventArgs e)
        {
            ProjectGrid.BeginEdit(e);
        }

        /// <summary>
        /// Unpacks the package and replaces filePath with the path of its configuration file; e.g.
        /// "Line1.pkg" unpacked to folder F gives F\Line1 followed by the configuration file
        /// suffix.
        /// </summary>
        private void ReadZipFile(ref string filePath)
        {
            // The name is taken before the call, because UnpackProjectFile receives filePath by
            // reference and may change it.
            string packageName = Path.GetFileNameWithoutExtension(filePath);
            originalImportPackagePath = MainWindow2.UnpackProjectFile(ref filePath);
            filePath = Path.Combine(originalImportPackagePath, packageName + VLDResources.ProjectConfigFile);
        }
    }
}
