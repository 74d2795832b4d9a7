/*
 * Holds name selectors that LoadScreenList and LoadProjectList pass to OrderBy as sort keys. The
 * static fields start null and are filled on first use with delegates to the Instance's GetName
 * methods, then reused.
 */
using System;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

namespace App.Shell
{
	public sealed partial class MainWindow2
	{
		/// <summary>
		/// Sort keys of the screen and project lists.
		/// </summary>
		private sealed class DelegateCache
		{
			public static readonly DelegateCache Instance = new DelegateCache();
			public static Func<Screen, string> ScreenNameSelector;
			public static Func<Project, string> ProjectNameSelector;

			public string GetName(Screen screen)
			{
				return screen.Name;
			}

			public string GetName(Project project)
			{
				return project.ProjectName;
			}
		}
	}
}
