/*
 * Lets the user edit the name and description of a Project the caller passes in. The constructor
 * fills both boxes from that object, and on OK the handler checks the trimmed name, writes both
 * values back onto the same object and closes with a true result.
 */
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    /// <summary>
    /// Names a new project, or the copy of the current one: on OK the name and description are set on the project the caller then creates.
    /// </summary>
    public sealed partial class NewProjectWindow : RibbonWindowBase
    {
        /// <summary>
        /// The caller's Project instance. OK writes into it directly, so the caller reads the edits
        /// from the object it passed in.
        /// </summary>
        private readonly Project project;

        public NewProjectWindow(Project project, DialogMode dialogMode)
        {
            InitializeComponent();
            this.project = project;
            NameTextBox.Text = project.ProjectName;
            DescriptionTextBox.Text = project.ProjectDescription;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            // Any one of three checks rejects the trimmed name: it fails the task-name check, it
            // equals a reserved folder name, or the project manager reports it as existing (the
            // check is also given this project's id).
            if (!StringExtensions.IsValidTaskName(name) || StringExtensions.IsResevedFolderName(name) || ProjectManager.Instance.ProjectNameExist(name, project.ProjectId))
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("System_Name_Not_Valid"), LocalizationManager.GetString("General_NotValid"), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this, DefaultMessageBoxButton.Button2);
                // Focus goes back to the name box and DialogResult stays unset, so the dialog
                // stays open for another try.
                NameTextBox.Focus();
                return;
            }
            // Both values are stored trimmed, so leading or trailing spaces never reach the
            // project.
            project.ProjectName = name;
            project.ProjectDescription = DescriptionTextBox.Text.Trim();
            DialogResult = true;
        }
    }
}
