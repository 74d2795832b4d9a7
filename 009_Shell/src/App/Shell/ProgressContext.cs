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
			public MainWindow2 ajv;
			public WELDATECProgressWindow ajw;
			public string ajx;
			public string ajy;
			public int ajz;
			public int aka;
			public Screen akb;
			public bool akc;
			public System.Action akd;

			/// <summary>
			/// Shows in the status bar that the compilation runs.
			/// </summary>
			public void ake()
			{
				ajv.StatusText.Text = LocalizationManager.GetString(ResourceStrings.jd(904700830));
			}

			/// <summary>
			/// Opens the progress window.
			/// </summary>
			public void bhf()
			{
				ajx = ajv.StatusText.Text;
				ajw = new WELDATECProgressWindow { Owner = ajv, Title = ajx };
				ajw.Show();
			}

			/// <summary>
			/// Takes the active screen out of the designer; the run closes and reopens it.
			/// </summary>
			public void akf()
			{
				ScreenDesignerView.GetSharedInstance().SetActiveScreen(null);
			}

			/// <summary>
			/// Closes the progress window.
			/// </summary>
			public void akg()
			{
				if (ajw != null)
				{
					ajw.Close();
				}
			}

			/// <summary>
			/// Shows the result of the run in the status bar.
			/// </summary>
			public void akh()
			{
				ajy = ResourceStrings.jd(akc ? 904702712 : 904702483);
				ajv.StatusText.Text = LocalizationManager.GetString(ajy);
				ajv.StatusText.Tag = ajy;
			}
		}
	}
}
