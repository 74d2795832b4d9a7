using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// Interaction logic for ProjectWindow.xaml
    /// </summary>
    public sealed partial class ProjectSelectionWindow : RibbonWindowBase
    {
        #region Private Datamember
        /// <summary>
        /// Project for the currently selected project in Listbox
        /// </summary>
        private Project selectedProject;

        #endregion

        #region Constructor
        /// <summary>
        /// This constructor will instantiate an instance of ProjectSelectionWindow class 
        /// </summary>
        public ProjectSelectionWindow()
        {
            this.InitializeComponent();
            this.LoadProjectCollections();
            this.Loaded += new RoutedEventHandler(this.ListBox_Loaded);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the selected project in list box
        /// </summary>
        /// <returns>the selected project</returns>
        public Project GetSelectedProject()
        {
            return this.selectedProject;
        }

        /// <summary>
        /// Sets the selected project in list box
        /// </summary>
        /// <param name="project">the selected project</param>
        public void SetSelectedProject(Project project)
        {
            this.selectedProject = project;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the list box with the projects ordered by name and selects the first one
        /// </summary>
        private void LoadProjectCollections()
        {
            this.ProjectListBox.ItemsSource = ProjectManager.Instance.ProjectConfiguration.ProjectCollection.Values
                .OrderBy(project => project.ProjectName)
                .ToList();

            if (this.ProjectListBox.Items.Count != 0)
            {
                this.ProjectListBox.Focus();
                this.ProjectListBox.SelectedIndex = 0;
                this.SelectButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// This method will be called when Open button is clicked or a project is double clicked
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Click event to handle</param>
        private void Button_Ok_Click(object sender, RoutedEventArgs e)
        {
            MouseButtonEventArgs mouseArgs = e as MouseButtonEventArgs;
            if (mouseArgs != null && mouseArgs.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (this.ProjectListBox.SelectedValue == null)
            {
                return;
            }

            this.SetSelectedProject(this.ProjectListBox.SelectedValue as Project);

            if (ProjectManager.Instance.CurrentProjectId == 0)
            {
                ProjectManager.Instance.CurrentProjectId = this.GetSelectedProject().ProjectId;
                this.DialogResult = true;
                this.Close();
                return;
            }

            string messageTitle = LocalizationManager.GetString(StringTable.jd(904719316));
            string messageFormat = ProjectManager.Instance.CurrentProjectId == this.GetSelectedProject().ProjectId
                ? LocalizationManager.GetString(StringTable.jd(904719343))
                : LocalizationManager.GetString(StringTable.jd(904719116));

            EMDPMessageBox.ShowMessage(string.Format(messageFormat, this.GetSelectedProject().ProjectName), messageTitle, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
        }

        /// <summary>
        /// This method will be called when Cancel button is clicked
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Click event to handle</param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Tash the command to show the window help topic
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Execute event to handle</param>
        private void CommandBinding_Executed_Help(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("Project_Window.html");
        }

        /// <summary>
        /// This method will be called when the window is loaded and focuses the selected project
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">provides Loaded event to handle</param>
        private void ListBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ProjectListBox.SelectedIndex >= 0)
                {
                    ListBoxItem lbi = (ListBoxItem)this.ProjectListBox.ItemContainerGenerator.ContainerFromIndex(this.ProjectListBox.SelectedIndex);
                    lbi.Focus();
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical(LogCategory.EXCEPTION, "Error occurred while loading list box:" + ex.Message, ex.StackTrace);
            }
        }
        #endregion
    }
}
