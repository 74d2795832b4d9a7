using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// The project that the new-project dialog filled in.
		/// </summary>
		private sealed class ProjectOpenContext
		{
			public MainWindow2 window;
			public Project project;

			public void CreateProject()
			{
				window.CreateProject(project);
			}
		}
	}
}
