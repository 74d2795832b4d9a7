using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// The copy of the screens configuration in which the screens window chose the screens for the executor.
		/// </summary>
		private sealed class ScreensConfigHolder
		{
			public ScreensConfiguration screensConfiguration;

			/// <summary>
			/// Takes the choice and order over into the project's screens and saves them.
			/// </summary>
			public void ApplyScreenChoice()
			{
				foreach (Screen edited in screensConfiguration.Screens)
				{
					Screen screen = ScreenManager.Instance.GetScreen(edited.ScreenId);
					screen.ShouldExportToExecutor = edited.ShouldExportToExecutor;
					screen.DisplayIndexInExecutor = edited.DisplayIndexInExecutor;
				}
				ProjectManager.Instance.SaveProject(ProjectManager.Instance.CurrentProjectId);
			}
		}
	}
}
