/*
 * Fills three text blocks with the current project's name, its screen count and its folder when a
 * project is open.
 */
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
    /// <summary>
    /// Shows the open project, its number of screens and its folder.
    /// </summary>
    public sealed partial class InfoWindow : RibbonWindowBase
    {
        public InfoWindow()
        {
            InitializeComponent();
            long projectId = ProjectManager.Instance.CurrentProjectId;
            // Id 0 means no project is open; then, or when GetProject finds none, the text blocks
            // keep what the XAML gives them.
            Project project = projectId == 0 ? null : ProjectManager.Instance.GetProject(projectId);
            if (project != null)
            {
                ProjectTextBlock.Text = project.ProjectName;
                ScreensTextBlock.Text = ScreenManager.Instance.GetScreens().Count().ToString();
                // The folder is the project base path joined with the id, e.g. id 12 gives the
                // base path followed by a folder named 12.
                FolderTextBlock.Text = System.IO.Path.Combine(WELDATECApplicationSettings.GetProjectBaseFolderPath(), projectId.ToString());
            }
        }
    }
}
