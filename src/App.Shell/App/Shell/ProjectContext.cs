using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// The copy of the current project that the project properties dialog edited.
		/// </summary>
		private sealed class ProjectContext
		{
			public MainWindow2 window;
			public Project project;

			public void ApplyEdits()
			{
				window.ApplyProjectEdits(project);
			}
		}
	}
}
