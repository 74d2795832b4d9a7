using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// State of one "compile all screens" run (LoadScreens): the progress window, the counters and the result.
		/// </summary>
		private sealed class ProgressContext
		{
			public MainWindow2 window;
			public WELDATECProgressWindow progressWindow;
			public string title;
			public string resultKey;
			public int screensDone;
			public int screenCount;
			public Screen activeScreen;
			public bool succeeded;
			public System.Action clearActiveScreenAction;

			/// <summary>
			/// Shows in the status bar that the compilation runs.
			/// </summary>
			public void ShowCompilingStatus()
			{
				window.StatusText.Text = LocalizationManager.GetString(ResourceStrings.jd(904700830));
			}

			/// <summary>
			/// Opens the progress window.
			/// </summary>
			public void OpenProgressWindow()
			{
				title = window.StatusText.Text;
				progressWindow = new WELDATECProgressWindow { Owner = window, Title = title };
				progressWindow.Show();
			}

			/// <summary>
			/// Takes the active screen out of the designer; the run closes and reopens it.
			/// </summary>
			public void ClearActiveScreen()
			{
				ScreenDesignerView.GetSharedInstance().SetActiveScreen(null);
			}

			/// <summary>
			/// Closes the progress window.
			/// </summary>
			public void CloseProgressWindow()
			{
				if (progressWindow != null)
				{
					progressWindow.Close();
				}
			}

			/// <summary>
			/// Shows the result of the run in the status bar.
			/// </summary>
			public void ShowResultStatus()
			{
				resultKey = ResourceStrings.jd(succeeded ? 904702712 : 904702483);
				window.StatusText.Text = LocalizationManager.GetString(resultKey);
				window.StatusText.Tag = resultKey;
			}
		}
	}
}
