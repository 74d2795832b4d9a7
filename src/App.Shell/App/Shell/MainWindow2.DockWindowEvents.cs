/*
 * Event handlers and helpers of the main window's dock panels: closing services, keeping the error
 * group's splitter in step, resizing the screen designer's documents on pin and unpin, sizing the
 * project panel, and moving from a compilation log entry to its galnera. Most handlers first check
 * that ContentGrid has a child and that GetCurrentControl returns a ScreenDesignerView before
 * acting. OpenCurrentProject clears the undo history before it opens the current project and shows
 * that project's version in the status bar.
 */
using Divelements.SandDock;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.BririRio.ApplicationData;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Shell
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public sealed partial class MainWindow2 : RibbonWindowBase
	{
		/// <summary>
		/// Closing operations of the main window
		/// </summary>
		/// <returns></returns>
		public bool CloseServices()
		{
			bool noCancel = false;
			// The project is closed only while the application data service is connected; the web
			// service host is closed in either case.
			if(!ApplicationDataManager.Instance.IsServiceDisconnected)
			{
				TryCloseProject();
			}
			ProjectDownloadWSHCommunicationHandler.Instance.CloseWebServiceHost();
			return noCancel;
		}

		private static void KillDuplicateProcesses()
		{
			// Only when another copy of this executable is running is the first process named
			// WELDATECShellLauncher killed; finally disposes every process object got, even if
			// Kill throws.
			if(WELDATECApplication.IsApplicationRunning(System.Reflection.Assembly.GetExecutingAssembly().Location))
			{
				Process[] proc = Process.GetProcessesByName("WELDATECShellLauncher");

				try
				{
					if(proc.Length > 0)
					{
						proc[0].Kill();
					}
				}
				finally
				{
					foreach(Process p in proc)
					{
						p.Dispose();
					}
				}
			}
		}

		void SyncSplitterVisibility(object sender, DependencyPropertyChangedEventArgs e)
		{
			DocumentWindow window = sender as DocumentWindow;
			// The error group's parent must be a SplitContainer; it takes the document window's
			// visibility.
			if(window != null)
			{
				(ErrorWindowGroup.Parent as SplitContainer).Visibility = window.Visibility;
			}
		}

		/// <summary>
		/// Treeview Window Closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void CancelClosing(object sender, CancelEventArgs e)
		{
			//Override the close.
			e.Cancel = true;
		}

		private void PinSelectedWindow(object sender, RoutedEventArgs e)
		{
			if(ContentGrid.Children.Count > 0)
			{
				ISNETUserControl sheetContainer = this.GetCurrentControl() as ISNETUserControl;

				if(sheetContainer != null && sheetContainer is ScreenDesignerView)
				{
					ScreenDesignerView screenTab = sheetContainer as ScreenDesignerView;

					if(screenTab != null)
					{
						// The first argument tells ResizeDocumentsForDock the panel was pinned
						// (true here, false in UnpinSelectedWindow); the second passes the toolbox
						// window's own pinned state.
						screenTab.ResizeDocumentsForDock(true, screenTab.ToolboxWindow.Pinned);
					}
				}
			}
		}

		private void UnpinSelectedWindow(object sender, RoutedEventArgs e)
		{
			if(ContentGrid.Children.Count > 0)
			{
				ISNETUserControl sheetContainer = this.GetCurrentControl() as ISNETUserControl;

				if(sheetContainer != null && sheetContainer is ScreenDesignerView)
				{
					ScreenDesignerView screenTab = sheetContainer as ScreenDesignerView;

					if(screenTab != null)
					{
						screenTab.ResizeDocumentsForDock(false, screenTab.ToolboxWindow.Pinned);
					}
				}
			}
		}

		private void OnProjectWindowLoaded(object sender, RoutedEventArgs e)
		{
			DocumentWindow documentWindow = (sender as DocumentWindow);
			if(documentWindow != null)
			{
				documentWindow.Width = 300;
				// The project window is set to 300 wide and docked on the right.
				documentWindow.Dock(WindowOpenMethod.OnScreenActivate, Dock.Right);
			}
			//Load Messages.
			ProjectManager.Instance.LoadMessageConfiguration();

			if(ContentGrid.Children.Count > 0)
			{
				ISNETUserControl sheetContainer = this.GetCurrentControl() as ISNETUserControl;

				if(sheetContainer != null && sheetContainer is ScreenDesignerView && sheetContainer is ScreenDesignerView && ProjectDocument2.Pinned)
				{
					ProjectDocument2.Width = 300;
					double width = ContentGrid.Width;
				}
			}
		}

		private void OnProjectWindowUnloaded(object sender, RoutedEventArgs e)
		{
			if(ContentGrid.Children.Count > 0)
			{
				ISNETUserControl sheetContainer = this.GetCurrentControl() as ISNETUserControl;

				if(sheetContainer != null && sheetContainer is ScreenDesignerView && sheetContainer is ScreenDesignerView && ProjectDocument2.Pinned == false)
				{
					double width = ContentGrid.Width;
				}
			}
		}

		private void OnErrorWindowGotFocus(object sender, RoutedEventArgs e)
		{
		}

		private void OnCompilationLogDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var ifFaceCompilationLogEntry = CompilationLogGrid.SelectedValue as IfFaceCompilationLogEntry;
			if (ifFaceCompilationLogEntry != null)
			{
				NavigateToLogEntry(ifFaceCompilationLogEntry);
			}
		}

		private void NavigateToLogEntry(IfFaceCompilationLogEntry ifFaceCompilationLogEntry)
		{
			var screen = ScreenManager.Instance.GetScreen(ifFaceCompilationLogEntry.ScreenId);

			// When TryOpenScreen returns false the screen is not opened, so nothing is deselected,
			// scrolled or selected.
			if (TryOpenScreen(screen) == false)
			{
				return;
			}

			//Deselect All the selected vsicons.
			screen.DeSelectAllViscons();

			//Get the Galnera to be highlighted.
			var editGalnera = screen.GetGalneraFromLookupTable(ifFaceCompilationLogEntry.ScreenElementId)
													as IEditGalnera;

			// The element is looked up by the entry's ScreenElementId; when it is not an
			// IEditGalnera the screen stays open with every galnera deselected.
			if (editGalnera != null)
			{
				//Scroll to the position of the galnera.
				var point = editGalnera.GetGalneraPosition();

				var screenView = ScreenDesignerView.GetSharedInstance().FindViewForScreen(screen.ScreenId);
				// The view for the screen's id is scrolled so the galnera's position point lies at
				// the viewer's offsets, then the galnera is selected and the output group
				// unpinned.
				screenView.canvasScrollViewer.ScrollToVerticalOffset(point.Y);
				screenView.canvasScrollViewer.ScrollToHorizontalOffset(point.X);

				screenView.CurrentScreen.SelectGalnera(editGalnera);
				OutputGroup.Pinned = false;
			}
		}

		private void OnErrorLogDoubleClick(object sender, MouseButtonEventArgs e)
		{
		}

		private void OnScreenSplitterLoaded(object sender, RoutedEventArgs e)
		{
			// The middle split always gets content size 300; the project panel gets 300 only once
			// the window has a width greater than 0.
			DockSite.SetContentSize(MiddleSplit, 300);
			if(this.ActualWidth > 0)
			{
				ProjectDocument2.ContentSize = 300;
			}
		}

		internal static class SingleInstanceGuard
		{
			#region Static Methods
			/// <summary>
			/// Platform-invoke declaration of the Win32 SetThreadExecutionState, which takes
			/// execution-state flags and returns the previous ones.
			/// </summary>
			[DllImport("kernel32.dll")]
			public static extern uint SetThreadExecutionState(uint esFlags);
			#endregion Static Methods
		}

		/// <summary>
		/// Method To Open Project.
		/// </summary>
		private void OpenCurrentProject()
		{
			// The undo and redo history is emptied first, so no step from the previous project is
			// left to undo in the new one.
			UndoRedoManager.Instance.ClearUndoRedoStack();

			//Open The Current Project.
			ProjectManager.Instance.OpenProject(ProjectManager.Instance.CurrentProjectId);

			var version = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId).Version;
			// The current project must be found by GetProject; its version fills the localized
			// PROJECT_VERSION format shown in the status item.
			LicenseStatusItem.StatusValue = string.Format(LocalizationManager.GetString(EditMode_Resource.PROJECT_VERSION), version);
			LicenseStatusItem.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Type of the cultureChangedHandler callback that ChangeLanguage and ResetToDefaultCulture
		/// invoke after a culture change.
		/// </summary>
		public delegate void CultureChangedHandler();
	}
}
