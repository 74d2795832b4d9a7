using System.IO;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// "Save as": the current project and the properties of its copy.
		/// </summary>
		private sealed class ProjectCopyContext
		{
			public MainWindow2 Owner;
			public Project SourceProject;
			public Project ProjectInfo;

			/// <summary>
			/// Saves the open screens, copies the project's folder under the new id and registers the copy.
			/// </summary>
			public void CreateProjectCopy()
			{
				Owner.CommitAllScreens();
				ProjectManager.Instance.SaveProject(SourceProject.ProjectId);
				string projectsFolder = WELDATECApplicationSettings.GetProjectBaseFolderPath();
				MainWindow2.CopyDirectoryTree(Path.Combine(projectsFolder, SourceProject.ProjectId.ToString()), Path.Combine(projectsFolder, ProjectInfo.ProjectId.ToString()), true);
				ProjectManager.Instance.CreateNewExportedProject(ProjectInfo);
			}
		}
	}
}
