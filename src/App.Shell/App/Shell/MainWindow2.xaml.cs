/*
 * Drives the ribbon shell's theme and project commands. RunThemeCommand and RunProjectCommand
 * compare a command string with localized resource strings and hand it to dialog and workflow
 * methods. Most workflows show a modal dialog owned by the window. When DialogResult is true, they
 * show the busy window, block on its autoResetEvent, run the change through the Dispatcher, and
 * close the busy window in a finally block. Project and screen-configuration edits go ahead only
 * when UnloadCurrentContent returns false. LoadScreens saves, unloads and recompiles every screen
 * behind a progress window, then restores the designer state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Divelements.SandRibbon;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.FENDETEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using LicenseManager = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;
using Screen = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen;

namespace App.Shell;

/// <summary>
/// Interaction logic for MainWindow2.xaml
/// </summary>
public sealed partial class MainWindow2 : RibbonWindowBase
{
	/// <summary>
	/// Close functionlity
	/// </summary>
	/// <returns>bool</returns>
	public bool UnloadCurrentContent()
	{
		// Returns false when the grid is empty or its current control is not an ISNETUserControl;
		// otherwise it returns that control's Unload result. EditScreenConfiguration and
		// EditCurrentProject go on only when the result is false.
		var flag = false;
		if (ContentGrid.Children.Count > 0)
		{
			var iWELDATECUserControl = GetCurrentControl() as ISNETUserControl;
			if (iWELDATECUserControl is not null)
			{
				flag = iWELDATECUserControl.Unload();
				// When Unload returns false, the shared designer view and every other child are
				// taken out of the grid and DockLayoutHelper.CollectGarbage runs; when it returns
				// true the content stays in place.
				if (!flag)
				{
					iWELDATECUserControl = null;
					ContentGrid.Children.Remove(ScreenDesignerView.GetSharedInstance());
					ContentGrid.Children.Clear();
					DockLayoutHelper.CollectGarbage();
				}
			}
		}

		return flag;
	}

	/// <summary>
	/// Close application
	/// </summary>
	/// <returns>bool</returns>
	public bool UnloadActiveContent()
	{
		// Same steps and result as UnloadCurrentContent: false for an empty grid, a child that is
		// not an ISNETUserControl, or after the content was cleared; true only when the control's
		// Unload returned true and the content was kept.
		var flag = false;
		if (ContentGrid.Children.Count > 0)
		{
			var iWELDATECUserControl = GetCurrentControl() as ISNETUserControl;
			if (iWELDATECUserControl is not null)
			{
				flag = iWELDATECUserControl.Unload();
				if (!flag)
				{
					iWELDATECUserControl = null;
					ContentGrid.Children.Remove(ScreenDesignerView.GetSharedInstance());
					ContentGrid.Children.Clear();
					DockLayoutHelper.CollectGarbage();
				}
			}
		}

		return flag;
	}

	public void OnBeforeUnload()
	{
	}

	public void OnAfterUnload()
	{
	}

	/// <summary>
	/// The first branch whose resource string equals the command runs its theme action and yields
	/// true; a command matching none of the six runs nothing and yields false.
	/// </summary>
	private bool RunThemeCommand(string command)
	{
		var flag = false;
		if (command == ResourceStrings.jd(904707210))
		{
			ChangeTheme();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707246))
		{
			EditTheme();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707264))
		{
			ShowThemeDeleteWindow();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707300))
		{
			ShowThemeSelectionWindow();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707321))
		{
			ShowThemeImportWindow();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707101))
		{
			ShowThemeImportWindow2();
			flag = true;
		}

		return flag;
	}

	private void ShowThemeImportWindow()
	{
		// Setting Owner keeps the modal dialog in front of this window, and ShowDialog blocks
		// until it closes.
		Window window = new ThemeImportWindow();
		window.Owner = this;
		window.ShowDialog();
	}

	private void ShowThemeImportWindow2()
	{
		Window window = new ThemeImportWindow2();
		window.Owner = this;
		window.ShowDialog();
	}

	private void ChangeTheme()
	{
		var flag = true;
		try
		{
			// The dialog starts from the descriptor returned by GetNewThemeInfo; only a true
			// DialogResult, not false or null, shows the information message.
			Window window = new ThemeWindow(ThemeManager.Instance.GetNewThemeInfo());
			window.Owner = this;
			window.ShowDialog();
			if (window.DialogResult == flag)
			{
				_ = EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904707121)), Title, MessageBoxButtons.OK, MessageBoxImage.Information, this);
			}
		}
		catch (Exception ex)
		{
			// Exceptions are logged as critical with message and stack trace and are not rethrown.
			PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904707157) + ex.Message, ex.StackTrace);
		}
	}

	private void ShowThemeDeleteWindow()
	{
		Window window = new ThemeDeleteWindow();
		// The owner is the application's main window, which is this instance only when this shell
		// is Application.Current.MainWindow.
		window.Owner = Application.Current.MainWindow;
		window.ShowDialog();
	}

	private void ShowThemeSelectionWindow()
	{
		Window window = new ThemeSelectionWindow();
		window.Owner = Application.Current.MainWindow;
		window.ShowDialog();
	}

	private void EditTheme()
	{
		var flag = true;
		try
		{
			// The default theme cannot be edited, so an error is shown and the method returns; the
			// finally block still calls CloseWindow.
			if (ThemeManager.Instance.IsDefaultTheme())
			{
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904707181)), LocalizationManager.GetString(ResourceStrings.jd(904707456)), Title, MessageBoxButtons.OK, MessageBoxImage.Error, this);
				return;
			}

			// The rename dialog receives Clone() of the current theme cast to IfFaceTheme; a clone
			// of another type would arrive as null.
			Window window = new RenameThemeWindow(ThemeManager.Instance.CurrentTheme.Clone() as IfFaceTheme);
			window.Owner = this;
			window.ShowDialog();
			if (window.DialogResult == flag)
			{
				// WaitOne blocks this thread until the busy window's autoResetEvent is set; the
				// Invoke that follows runs an empty delegate at Normal priority and returns once
				// the dispatcher has run it.
				WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
				WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
				base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
				{
				}));
			}

			return;
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904707500) + ex.Message, ex.StackTrace);
			return;
		}
		finally
		{
			// CloseWindow runs on every exit path, including the default-theme return, a cancelled
			// dialog and a logged exception, where ShowWindow was never called.
			WELDATECBusyMessageProcessor.Instance.CloseWindow();
		}
	}

	/// <summary>
	/// Execute command.
	/// </summary>
	/// <param name="command">The command.</param>
	private bool RunProjectCommand(string command)
	{
		// Only the first six commands set the result to true, and one of them does nothing else.
		// The commands from ValidateLicense onward run their method but still return false, as
		// does an unmatched command.
		var flag = false;
		if (command == ResourceStrings.jd(904703142))
		{
			RefreshSecurityFocus();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904703203))
		{
			RestoreSecurityFocus();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904703174))
		{
			// Reported as handled without running any action.
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707513))
		{
			ShowNewProjectDialog();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707546))
		{
			EditCurrentProject();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707334))
		{
			TryCloseProject();
			flag = true;
		}
		else if (command == ResourceStrings.jd(904707373))
		{
			ValidateLicense();
		}
		else if (command == ResourceStrings.jd(904707401))
		{
			EditProjectSettings();
		}
		else if (command == ResourceStrings.jd(904707447))
		{
			SaveAndCloseProject();
		}
		else if (command == ResourceStrings.jd(904707731))
		{
			ShowLicenseInfo();
		}
		else if (command == ResourceStrings.jd(904707769))
		{
			ShowProjectInfoDialog();
		}
		else if (command == ResourceStrings.jd(904707815))
		{
			ShowReportDialog();
		}
		else if (command == ResourceStrings.jd(904707597))
		{
			ShowDiagnosticsDialog();
		}
		else if (command == ResourceStrings.jd(904707626))
		{
			EditScreenConfiguration();
		}
		else if (command == ResourceStrings.jd(904707667))
		{
			// All screens are recompiled before the compile log is shown.
			LoadScreens();
			ShowCompileLog();
		}
		else if (command == ResourceStrings.jd(904707704))
		{
			ShowHelpWindow();
		}

		return flag;
	}

	private void ShowInfoDialog()
	{
		Window window = new InfoWindow();
		window.Owner = this;
		window.ShowDialog();
	}

	private void LoadScreens()
	{
		// ProgressContext holds the counters, the captured active screen and the progress window,
		// and its UI methods always run through Application.Current.Dispatcher.Invoke. Each screen
		// gets a ScreenContext pointing back to it and a ScreenPathContext carrying its status
		// text.
		var screenProgress = default(ScreenPathContext);
		var progress = new ProgressContext();
		progress.window = this;
		// Pending screen edits are committed before the screen list is read.
		CommitAllScreens();
		Application.Current.Dispatcher.Invoke(progress.ShowCompilingStatus);
		var screenContext = default(ScreenContext);
		// The loop walks its own List, so it is not affected if the manager's screen set changes
		// while screens are unloaded or compiled.
		var list = new List<Screen>(ScreenManager.Instance.GetScreens());
		progress.screenCount = list.Count;
		progress.screensDone = 0;
		progress.succeeded = true;
		// The active screen is captured once here and is later saved, cleared and reopened through
		// this reference.
		progress.activeScreen = ScreenDesignerView.GetSharedInstance().GetActiveScreen();
		ScreenCompilationManager.Instance.PreCompilationOperations();
		progress.progressWindow = null;
		progress.title = null;
		progress.resultKey = null;
		// The progress window opens here and is closed in the finally block, so it closes even
		// when an exception leaves the loop.
		Application.Current.Dispatcher.Invoke(progress.OpenProgressWindow);
		try
		{
			foreach (var item in list)
			{
				screenContext = new ScreenContext();
				screenContext.progress = progress;
				screenContext.screen = item;
				screenProgress = new ScreenPathContext();
				screenProgress.screenContext = screenContext;
				// The counter is raised before each status update; with 5 screens it reads 1 for
				// the first and 5 for the last.
				screenProgress.screenContext.progress.screensDone++;
				var @string = LocalizationManager.GetString(ResourceStrings.jd(904707996));
				screenProgress.message = string.Format(@string, screenProgress.screenContext.screen.Name);
				Application.Current.Dispatcher.Invoke(screenProgress.ShowProgress);
				// The status before any unload is kept so that, after compilation, a change in the
				// screen's loading state can be detected.
				var screenLoadingStatus = screenProgress.screenContext.screen.ScreenLoadingStatus;
				if (screenLoadingStatus is ScreenLoadStatus.Loaded)
				{
					// Only for a loaded screen, and while the designer still has an active screen,
					// the captured active screen is saved if dirty and then cleared. The clear
					// delegate is created on first use and cached in clearActiveScreenAction, so
					// later screens reuse it.
					if (ScreenDesignerView.GetSharedInstance().GetActiveScreen() is not null)
					{
						if (screenProgress.screenContext.progress.activeScreen.IsDirty)
						{
							ScreenManager.Instance.SaveScreen(screenProgress.screenContext.progress.activeScreen, ProjectManager.Instance.CurrentProjectId);
						}

						try
						{
							Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, screenProgress.screenContext.progress.clearActiveScreenAction ?? (screenProgress.screenContext.progress.clearActiveScreenAction = screenProgress.screenContext.progress.ClearActiveScreen));
						}
						catch (Exception ex)
						{
							PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904708021) + ex.Message, ex.StackTrace);
						}
					}

					// A dirty screen is saved before it is unloaded and compiled.
					if (screenProgress.screenContext.screen.IsDirty)
					{
						ScreenManager.Instance.SaveScreen(screenProgress.screenContext.screen, ProjectManager.Instance.CurrentProjectId);
					}

					try
					{
						Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(screenProgress.screenContext.UnloadScreen));
					}
					catch (Exception ex2)
					{
						PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904708021) + ex2.Message, ex2.StackTrace);
					}
				}

				try
				{
					// Compilation runs for every screen, loaded or not; a failure here, as in
					// clearing or unloading, is logged and the loop moves on.
					Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(screenProgress.screenContext.CompileScreen));
				}
				catch (Exception ex3)
				{
					PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904708021) + ex3.Message, ex3.StackTrace);
				}

				// If the step changed the screen's status, for example from Loaded to another
				// state, its designer view is closed; a screen whose status is unchanged keeps its
				// view.
				if (screenProgress.screenContext.screen.ScreenLoadingStatus != screenLoadingStatus)
				{
					ScreenDesignerView.GetSharedInstance().CloseScreenView(screenProgress.screenContext.screen);
				}
			}
		}
		finally
		{
			Application.Current.Dispatcher.Invoke(progress.CloseProgressWindow);
		}

		RefreshScreenList();
		ScreenCompilationManager.Instance.PostCompilationOperations();
		// The captured active screen is reopened only when its status is ScreenCloseInCOrF; when
		// there was none, or it is in any other state, the ribbon's screen functions are disabled.
		if (progress.activeScreen is not null && progress.activeScreen.ScreenLoadingStatus == ScreenLoadStatus.ScreenCloseInCOrF)
		{
			TryOpenScreen(progress.activeScreen);
		}
		else
		{
			ScreenDesignerView.GetSharedInstance().DisableRibbonFunctions();
		}

		ScreenDesignerView.GetSharedInstance().OnActiveWindowChanged();
		Application.Current.Dispatcher.Invoke(progress.ShowResultStatus);
	}

	private void ShowProjectInfoDialog()
	{
		Window window = new ProjectImportWindow();
		window.Owner = this;
		window.ShowDialog();
	}

	private void ShowReportDialog()
	{
		Window window = new ImportProjectsWindow();
		window.Owner = this;
		window.ShowDialog();
	}

	private void ShowDiagnosticsDialog()
	{
		Window window = new ProjectImportWindow2();
		window.Owner = this;
		window.ShowDialog();
	}

	/// <summary>
	/// Turns HMI mode off. When a project is open (CurrentProjectId not 0) and TryCloseProject
	/// returns true, it stops there. Otherwise, including when no project is open, it resets the
	/// ribbon to the license state, hides the explorer panel, closes the log window and unloads the
	/// project.
	/// </summary>
	private void CloseProject()
	{
		ApplicationManager.Instance.IsHMIMode = false;
		if (ProjectManager.Instance.CurrentProjectId != 0L && TryCloseProject())
		{
			return;
		}
		ApplyLicenseRibbonState();
		HideExplorerPanel();
		HideExplorerPanel();
		CloseLogWindow();
		ProjectManager.Instance.UnloadProject();
	}

	private void ShowNewProjectDialog()
	{
		var flag = true;
		var newProject = new ProjectOpenContext();
		newProject.window = this;
		try
		{
			// A new project is allowed for any non-trial license, or for a trial only while
			// TrialManager.IsTrialValid() holds; otherwise a message is shown and the application
			// shuts down.
			if (LicenseManager.Instance.ProductVersion != ProductVersion.TRIAL || TrialManager.IsTrialValid())
			{
				newProject.project = ProjectManager.Instance.GetNewProjectInfo();
				Window window = new NewProjectWindow(newProject.project, DialogMode.New);
				window.Owner = this;
				window.ShowDialog();
				if (window.DialogResult == flag)
				{
					// After the busy window signals, newProject.CreateProject runs on the
					// dispatcher, then the status item shows the new project's Version through a
					// localized format string.
					WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
					WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
					base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(newProject.CreateProject));
					LicenseStatusItem.StatusValue = string.Format(LocalizationManager.GetString(ResourceStrings.jd(904708045)), newProject.project.Version);
					LicenseStatusItem.Visibility = Visibility.Visible;
				}
			}
			else
			{
				_ = EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904708051)), LocalizationManager.GetString(ResourceStrings.jd(904708087)));
				Application.Current.Shutdown();
			}

			return;
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904707849) + ex.Message, ex.StackTrace);
			return;
		}
		finally
		{
			// CloseWindow runs on every path, including a cancelled dialog and the trial shutdown
			// branch.
			WELDATECBusyMessageProcessor.Instance.CloseWindow();
		}
	}

	/// <summary>
	/// Creates the project, then builds the workspace in this order: ribbon state; screen list
	/// loaded, shown and pinned; message editor shown; explorer panel hidden; a new
	/// VariableEditorControl set as the document; window title updated.
	/// </summary>
	private void CreateProject(Project project)
	{
		ProjectManager.Instance.CreateNewProject(project);
		ApplyInitialRibbonState();
		LoadScreenList();
		ShowScreenListWindow();
		PinScreenListWindow();
		ShowMessageEditor();
		HideExplorerPanel();
		DocumentHost.Child = new VariableEditorControl();
		UpdateWindowTitle();
	}

	private void EditScreenConfiguration()
	{
		var flag = true;
		GetOpenScreens();
		// The undo/redo stack is cleared and the dialog opened only after the current content has
		// been unloaded.
		if (!UnloadCurrentContent())
		{
			try
			{
				var screensConfig = new ScreensConfigHolder();
				UndoRedoManager.Instance.ClearUndoRedoStack();
				Project project = ProjectManager.Instance.ProjectConfiguration.ProjectCollection[ProjectManager.Instance.CurrentProjectId];
				// The dialog edits the Clone() held in ScreensConfigHolder. ApplyScreenChoice on
				// that holder runs only when DialogResult is true, so a null or false result
				// applies nothing here.
				screensConfig.screensConfiguration = ProjectManager.Instance.ScreenConfiguration.Clone() as ScreensConfiguration;
				Window window = new ScreensWindow(screensConfig.screensConfiguration);
				window.Owner = this;
				window.ShowDialog();
				if (window.DialogResult.HasValue && window.DialogResult == flag)
				{
					WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
					WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
					base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(screensConfig.ApplyScreenChoice));
					UpdateWindowTitle();
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904707875) + ex.Message, ex.StackTrace);
			}
			finally
			{
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
		}
	}

	private void EditCurrentProject()
	{
		var flag = true;
		var projectEdit = new ProjectContext();
		projectEdit.window = this;
		// Dirty screens are resolved first. Cancel aborts; the Custom button goes through
		// SaveAndCloseProject; any other answer clears each open screen's IsDirty flag. All
		// screens are then unloaded, and the properties dialog opens on a clone of the current
		// project only when UnloadCurrentContent returns false.
		if (HasDirtyScreens())
		{
			var weldaTecMessageBoxResult = EMDPMessageBox.ShowMessage(LocalizationManager.GetString(ResourceStrings.jd(904707912)), LocalizationManager.GetString(ResourceStrings.jd(904707957)), MessageBoxButtons.YesNoCancelCustom, MessageBoxImage.Question, this, DefaultMessageBoxButton.Custom);
			if (weldaTecMessageBoxResult == WELDATECMessageBoxResult.Cancel)
			{
				return;
			}

			if (weldaTecMessageBoxResult == WELDATECMessageBoxResult.Custom)
			{
				SaveAndCloseProject();
			}
			else
			{
				DiscardScreenChanges();
			}
		}

		UnloadAllScreens();
		var flag2 = UnloadCurrentContent();
		projectEdit.project = null;
		if (!flag2)
		{
			try
			{
				UndoRedoManager.Instance.ClearUndoRedoStack();
				var project = ProjectManager.Instance.ProjectConfiguration.ProjectCollection[ProjectManager.Instance.CurrentProjectId];
				projectEdit.project = project.Clone() as Project;
				Window window = new ProjectPropertiesWindow(projectEdit.project);
				window.Owner = this;
				window.ShowDialog();
				if (window.DialogResult == flag)
				{
					WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
					WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
					// ApplyEdits runs on the dispatcher once the busy window's event is set, and
					// the title is refreshed after it.
					base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(projectEdit.ApplyEdits));
					UpdateWindowTitle();
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904704140) + ex.Message, ex.StackTrace);
			}
			finally
			{
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
		}
	}

	private void DiscardScreenChanges()
	{
		// Only the IsDirty flag is cleared on each open screen; nothing is saved or reloaded here.
		foreach (var item in GetOpenScreens())
		{
			item.IsDirty = false;
		}
	}

	/// <summary>
	/// Unloads each open screen through ScreenManager, then clears the designer's active screen if
	/// one is set.
	/// </summary>
	private void UnloadAllScreens()
	{
		foreach (var item in GetOpenScreens())
		{
			ScreenManager.Instance.UnLoadScreen(item);
		}

		if (ScreenDesignerView.GetSharedInstance() is not null && ScreenDesignerView.GetSharedInstance().GetActiveScreen() is not null)
		{
			ScreenDesignerView.GetSharedInstance().SetActiveScreen(null);
		}
	}

	/// <summary>
	/// Applies the edited project, rescales every screen whose size does not match it, then saves
	/// the project. For project 7 and screen 3, the rescaled screen is written to the project
	/// screens folder for "7" combined with "3". An exception is logged and skips the remaining
	/// screens and the final SaveProject.
	/// </summary>
	private void ApplyProjectEdits(Project project)
	{
		try
		{
			ProjectManager.Instance.EditProject(project);
			string path;
			foreach (var item in ScreenManager.Instance.GetScreens())
			{
				if (!ScreenLoader.GetInstance().IsScreenSizeMatching(item, project))
				{
					path = Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(project.ProjectId.ToString()), item.ScreenId.ToString());
					ScreenLoader.GetInstance().ScaleAndSaveScreen(item, project, path);
				}
			}

			ProjectManager.Instance.SaveProject(project.ProjectId);
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904704140) + ex.Message, ex.StackTrace);
		}
	}

	private void ShowLicenseInfo()
	{
		Window window = new ProjectListWindow();
		window.Owner = Application.Current.MainWindow;
		window.ShowDialog();
	}

	private void ShowHelpWindow()
	{
		try
		{
			// The help window gets no Owner; errors while creating or showing it are logged as
			// critical.
			var window = new HelpViewWindow();
			window.ShowDialog();
		}
		catch (Exception ex)
		{
			PlatformDiagnosticLogger.Instance.Logger.Critical(ResourceStrings.jd(904702452), ResourceStrings.jd(904704140) + ex.Message, ex.StackTrace);
		}
	}

	/// <summary>
	/// Five groups are disabled and three categories collapsed between ApplyGroupToggle(false,
	/// false) and ApplyGroupToggle(true, true); which categories reappear depends on the product.
	/// </summary>
	private void ApplyLicenseRibbonState()
	{
		var productName = LicenseManager.Instance.ProductName;
		var productVersion = LicenseManager.Instance.ProductVersion;
		var list = new List<string>
		{
			ResourceStrings.jd(904702978),
			ResourceStrings.jd(904703041),
			ResourceStrings.jd(904704155),
			ResourceStrings.jd(904703003),
			ResourceStrings.jd(904703386)
		};
		ApplyGroupToggle(false, false);
		RibbonManager.Instance.EnableDisableGroupList(list, false);
		var list2 = new List<string>
		{
			ResourceStrings.jd(904703261),
			ResourceStrings.jd(904702504),
			ResourceStrings.jd(904703481)
		};
		RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(list2, Visibility.Collapsed);
		var productName2 = productName;
		// PACXCEED shows a single category. Any other product shows five categories for the SIOPRO
		// version and none otherwise, because an empty list is passed. A null ProductName or
		// ProductVersion fails its HasValue check and takes the non-matching path.
		if (productName2.HasValue && productName2.GetValueOrDefault() == ProductName.PACXCEED)
		{
			var list3 = new List<string> { ResourceStrings.jd(904702743) };
			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(list3, Visibility.Visible);
		}
		else
		{
			var list4 = new List<string>();
			if (productVersion.HasValue && productVersion.GetValueOrDefault() == ProductVersion.SIOPRO)
			{
				list4 = new List<string>
				{
					ResourceStrings.jd(904702971),
					ResourceStrings.jd(904703601),
					ResourceStrings.jd(904703583),
					ResourceStrings.jd(904702573),
					ResourceStrings.jd(904702743)
				};
			}

			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(list4, Visibility.Visible);
		}

		ApplyGroupToggle(true, true);
		// Privileges are applied after the product categories are set; one category is then made
		// visible and focused, so the ribbon ends on it.
		ApplyUserPrivileges();
		RibbonManager.Instance.ChangeFunctionCategoryVisibilty(ResourceStrings.jd(904703298), Visibility.Visible);
		RibbonManager.Instance.FocusFunctionCategory(ResourceStrings.jd(904703298));
	}

	/// <summary>
	/// Saves the current project, then commits all screens; nothing is closed or unloaded here.
	/// </summary>
	private void SaveAndCloseProject()
	{
		ProjectManager.Instance.SaveProject(ProjectManager.Instance.CurrentProjectId);
		CommitAllScreens();
	}
}
