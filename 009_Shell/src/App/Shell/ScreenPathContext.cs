namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// The progress message of one screen of a "compile all screens" run.
		/// </summary>
		private sealed class ScreenPathContext
		{
			public string ajp;
			public ScreenContext ajq;

			/// <summary>
			/// Shows the message and the share of the screens done in the progress window.
			/// </summary>
			public void ajr()
			{
				ajq.aim.ajw.UpdateProgress(100.0 * ajq.aim.ajz / ajq.aim.aka, ajp);
			}
		}
	}
}
