/*
 * Lists every project held by the project manager, sorted by name, and lets the user delete the
 * selected one after a confirmation. Construction fills the list, selection changes switch the
 * delete button on or off, and a successful delete reloads the list from the manager. The display
 * therefore follows the manager's collection and is never edited locally.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
    public sealed partial class ProjectListWindow : RibbonWindowBase
    {
        public ProjectListWindow()
        {
            InitializeComponent();

            // Runs after InitializeComponent because projectListBox exists only once the XAML has
            // been built.
            this.LoadProjects();
        }

        private void LoadProjects()
        {
            // Clearing the source first drops the old items and selection before a fresh snapshot
            // is bound. ToList makes that snapshot, so later changes to the manager's collection
            // show only after another call.
            this.projectListBox.ItemsSource = null;
            this.projectListBox.ItemsSource = ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values.OrderBy(op=>op.ProjectName).ToList();
        }

        private void DeleteProject(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.projectListBox.SelectedValue != null)
                {
                    // The selection is checked again as a Project, so a selected item of any other
                    // type does nothing.
                    EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project p = this.projectListBox.SelectedItem as EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Project;
                    if (p != null)
                    {
                        long projId = p.ProjectId;
                        string projName = p.ProjectName;
                        string caption = LocalizationManager.GetString("ScreenStudio_deleteTaskCaption");
                        // Only an explicit Yes continues; the second button is preselected.
                        if (EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("RemoveProjectColonMessage"), projName), caption, EVRELIO.WELDATEC.Common.MessageBoxButtons.YesNo, EVRELIO.WELDATEC.Common.MessageBoxImage.Question, this, DefaultMessageBoxButton.Button2) == EVRELIO.WELDATEC.Common.WELDATECMessageBoxResult.Yes)
                        {
                            // DeleteProject reports success as a bool. Only on success is the list
                            // reloaded; otherwise the project name appears in an error message and
                            // the list stays as it was.
                            if (ProjectManager.Instance.DeleteProject(projName, projId))
                            {
                                this.LoadProjects();
                            }
                            else
                            {
                                EMDPMessageBox.ShowMessage(string.Format(LocalizationManager.GetString("ScreenStudio_FailedToDeleteProjectErrorMessage"), projName), caption,
                                    MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, this, DefaultMessageBoxButton.Button1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading the selection, the dialogs or the delete is logged as
                // critical and shown to the user, owned by the application's main window.
                PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceIds.OBJECT_SCREEN_STUDIO,
                                                  "Delete Project :: RibbonBtnOpenTask_Clicked: Event: " + ex.Message, ex.StackTrace);
                EMDPException.ShowMessage(LocalizationManager.GetString("ErrorOccured"), ex.Message, LocalizationManager.GetString("ScreenStudio_deleteTaskCaption"),
                                                           MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            // Gives the caller a cancelled result before closing.
            this.DialogResult = false;
            this.Close();
        }

        private void CloseCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Shows the project deletion help topic.
            WELDATECHelpProvider.ShowIfFaceTopic(ResourceIds.PROJECT_DELETION);
        }

        private void lsbProject_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the delete button is enabled only
            // while a project is selected.
            if (this.projectListBox.SelectedIndex == -1)
            {
                this.deleteButton.IsEnabled = false;
            }
            else
            {
                this.deleteButton.IsEnabled = true;
            }
        }
    }
}
