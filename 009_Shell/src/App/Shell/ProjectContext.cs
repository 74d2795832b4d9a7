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
			public MainWindow2 aih;
			public Project aii;

			public void aij()
			{
				aih.ApplyProjectEdits(aii);
			}
		}
	}
}
