namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// The progress message of one screen of a "compile all screens" run.
		/// </summary>
		private sealed class ScreenPathContext
		{
			public string message;
			public ScreenContext screenContext;

			/// <summary>
			/// Shows the message and the share of the screens done in the progress window.
			/// </summary>
			public void ShowProgress()
			{
				screenContext.progress.progressWindow.UpdateProgress(100.0 * screenContext.progress.screensDone / screenContext.progress.screenCount, message);
			}
		}
	}
}
