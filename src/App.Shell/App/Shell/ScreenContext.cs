using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// One screen of a "compile all screens" run.
		/// </summary>
		private sealed class ScreenContext
		{
			public Screen screen;
			public ProgressContext progress;

			/// <summary>
			/// An open (and saved) screen is let go for the compilation; LoadScreens closes its view afterwards.
			/// </summary>
			public void UnloadScreen()
			{
				ScreenManager.Instance.UnLoadScreen(screen);
			}

			/// <summary>
			/// Compiles the screen from its galneras, opening it first when it has no view; the run fails
			/// when one screen fails. LoadScreens closes the view again when the screen's status changed.
			/// </summary>
			public void CompileScreen()
			{
				if (ScreenDesignerView.GetSharedInstance().FindViewForScreen(screen.ScreenId) == null)
				{
					progress.window.OpenScreen(screen);
				}
				progress.succeeded &= ScreenCompilationManager.Instance.CompileScreen(screen, true);
			}
		}
	}
}
