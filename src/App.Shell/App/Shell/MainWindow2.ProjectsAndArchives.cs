/*
 * Manages the main window's project lifecycle: opening a project after a license check, editing
 * its settings, closing it, and switching to the HMI workspace. It also sets which ribbon
 * categories, groups and functions are shown and enabled. A nonzero
 * ProjectManager.Instance.CurrentProjectId is treated as "a project is open", and most ribbon
 * methods read it to decide whether to enable project functions. Opening ends in LoadWorkspace,
 * which applies the ribbon state in a fixed order; closing goes through TryCloseProject and
 * CloseCurrentProject, which tear the views down before the project is unloaded. The static
 * helpers copy folders and build or unpack zip archives with Ionic.Zip: UnpackProjectFile prepares
 * a folder, calls ExtractArchive, and that method checks each entry with IsEntryInsideFolder.
 */
using Divelements.SandDock;
using Ionic.Zip;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.ApplicationData;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Alarm;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;
using MessageBoxButtons = EVRELIO.WELDATEC.Common.MessageBoxButtons;
using Privileges = EVRELIO.WELDATEC.Common.Privileges;

namespace App.Shell
{
	public sealed partial class MainWindow2 : RibbonWindowBase, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Opens the project settings dialog in Edit mode, pre-filled from the current project. If
		/// the user confirms, it runs the context's CreateProjectCopy on the UI dispatcher behind
		/// the busy window.
		/// </summary>
		private void EditProjectSettings()
		{
			// The context carries the owner window, the source project and the edited info into
			// CreateProjectCopy, which runs later as a parameterless Action.
			MainWindow2.ProjectCopyContext context = new MainWindow2.ProjectCopyContext();
			context.Owner = this;
			try
			{
				context.SourceProject = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
				// A new info object is filled field by field, so the dialog edits a separate
				// object and not the stored project.
				context.ProjectInfo = ProjectManager.Instance.GetNewProjectInfo();
				context.ProjectInfo.ProjectName = context.SourceProject.ProjectName;
				context.ProjectInfo.ProjectDescription = context.SourceProject.ProjectDescription;
				context.ProjectInfo.ProjectHeightInPixels = context.SourceProject.ProjectHeightInPixels;
				context.ProjectInfo.ProjectHeightInResolution = context.SourceProject.ProjectHeightInResolution;
				context.ProjectInfo.ProjectPhysicalSizeRatio = context.SourceProject.ProjectPhysicalSizeRatio;
				context.ProjectInfo.ProjectResolutionSizeRatio = context.SourceProject.ProjectResolutionSizeRatio;
				context.ProjectInfo.ProjectWidthInPixels = context.SourceProject.ProjectWidthInPixels;
				context.ProjectInfo.ProjectWidthInResolution = context.SourceProject.ProjectWidthInResolution;
				context.ProjectInfo.MasterScreen = context.SourceProject.MasterScreen;
				context.ProjectInfo.ProjectPhysicalSize = context.SourceProject.ProjectPhysicalSize;
				context.ProjectInfo.ProjectHeightInInches = context.SourceProject.ProjectHeightInInches;
				context.ProjectInfo.ProjectWidthInInches = context.SourceProject.ProjectWidthInInches;
				Window window = new NewProjectWindow(context.ProjectInfo, DialogMode.Edit);
				window.Title = LocalizationManager.GetString(StringTable.Get(904704195));
				window.Owner = this;
				window.ShowDialog();
				// DialogResult is nullable: both null (the window was closed) and false skip the
				// copy.
				if (window.DialogResult != null && window.DialogResult.Value)
				{
					try
					{
						WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
						// Blocks this thread until the busy processor's reset event is signalled,
						// and only then starts the copy.
						WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
						// Dispatcher.Invoke is synchronous, so the finally block below closes the
						// busy window only after CreateProjectCopy has returned or thrown.
						base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(context.CreateProjectCopy));
					}
					catch (Exception exc)
					{
						PlatformDiagnosticLogger.Instance.Logger.Critical(StringTable.Get(904702452), StringTable.Get(904704228) + exc.Message, exc.StackTrace);
					}
					finally
					{
						WELDATECBusyMessageProcessor.Instance.CloseWindow();
						// Runs even when the copy fails, so the busy window never stays open after
						// an error.
						DockLayoutHelper.CollectGarbage();
					}
				}
			}
			catch (Exception exc2)
			{
				// The outer handler covers reading the current project, copying its fields and
				// showing the dialog. A failure there is logged and the method returns without a
				// copy.
				PlatformDiagnosticLogger.Instance.Logger.Critical(StringTable.Get(904702452), StringTable.Get(904704228) + exc2.Message, exc2.StackTrace);
			}
		}

		/// <summary>
		/// Runs the startup license check and then the project selection dialog. If a project is
		/// chosen, it opens it on the dispatcher behind the busy window and builds the workspace.
		/// </summary>
		private void ValidateLicense()
		{
			try
			{
				ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
				ProductVersion productVersion2 = ProductVersion.Minicomponent;
				// GetValueOrDefault alone would return the enum's default when no version is set,
				// and that default could match Minicomponent. The null test stops an unset version
				// from being treated as a Minicomponent license.
				if ((productVersion.GetValueOrDefault() == productVersion2 & productVersion != null) && !TrialManager.IsTrialValid())
				{
					EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringTable.Get(904708051)), LocalizationManager.GetString(StringTable.Get(904708087)), MessageBoxButtons.OK, MessageBoxImage.Hand, null, DefaultMessageBoxButton.Button1);
					// Shutdown is followed by return, but the finally block still runs and closes
					// the busy window.
					Application.Current.Shutdown();
					return;
				}
				Window window = new ProjectSelectionWindow();
				window.Owner = this;
				window.ShowDialog();
				if (window.DialogResult != null && window.DialogResult.Value)
				{
					WELDATECBusyMessageProcessor.Instance.ShowWindow(true);
					WELDATECBusyMessageProcessor.Instance.autoResetEvent.WaitOne();
					// Opening the project is synchronous, so LoadWorkspace sees the newly opened
					// project when it reads the current project id.
					base.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(this.OpenCurrentProject));
					this.LoadWorkspace();
				}
				// Shown whether or not the selection dialog was confirmed.
				this.LicenseStatusItem.Visibility = Visibility.Visible;
			}
			catch (Exception exc)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical(StringTable.Get(904702452), StringTable.Get(904704253) + exc.Message, exc.StackTrace);
			}
			finally
			{
				// Closes the busy window on every path, including the early trial exit and a
				// cancelled selection.
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
		}

		/// <summary>
		/// Ribbon setup after a project loads. The steps run in this order: first the base
		/// privileges, then the focused category, then the project privileges, and last the
		/// disabled group and project function.
		/// </summary>
		private void ApplyInitialRibbonState()
		{
			this.ConfigureRibbonPrivileges();
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702504));
			this.ApplyProjectRibbonPrivileges();
			RibbonManager.Instance.DisableGroup(StringTable.Get(904706261));
			this.DisableProjectFunction();
		}

		/// <summary>
		/// Enables the base function set and group set. On Miniscreen it shows the one gated group
		/// only when the user has both required privileges. It then disables two more functions.
		/// </summary>
		private void ConfigureRibbonPrivileges()
		{
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904707546),
				StringTable.Get(904707447),
				StringTable.Get(904707401),
				StringTable.Get(904707334),
				StringTable.Get(904707667),
				StringTable.Get(904707626),
				StringTable.Get(904707704),
				StringTable.Get(904707597),
				StringTable.Get(904707815),
				StringTable.Get(904707769)
			};
			RibbonManager.Instance.EnableDisableFunctions(fieldNameList, true);
			List<string> fieldNameList2 = new List<string>
			{
				StringTable.Get(904702978),
				StringTable.Get(904703041),
				StringTable.Get(904703003),
				StringTable.Get(904703386),
				StringTable.Get(904703364)
			};
			// ApplyGroupListVisibility receives both the group names and the function names
			// enabled just above.
			this.ApplyGroupListVisibility(fieldNameList2, fieldNameList);
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList2, true);
			ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
			List<Privileges> currentUserPrivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			// Only Miniscreen licenses apply the privilege gate. Other editions leave this group
			// as the group list above set it.
			if (productVersion.Value == ProductVersion.Miniscreen)
			{
				// Both privileges are required. With only one of them, the group and its functions
				// are collapsed.
				if (currentUserPrivileges.Contains(Privileges.PingIP) && currentUserPrivileges.Contains(Privileges.AddSymbliDirByAppFont))
				{
					RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.Get(904704155), Visibility.Visible);
					RibbonManager.Instance.EnableGroupOnly(StringTable.Get(904704155));
				}
				else
				{
					RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.Get(904704155), Visibility.Collapsed);
				}
			}
			// The variable is reused for a second, separate list that is disabled after the
			// enables above.
			fieldNameList = new List<string>
			{
				StringTable.Get(904707513),
				StringTable.Get(904707373)
			};
			RibbonManager.Instance.EnableDisableFunctions(fieldNameList, false);
		}

		/// <summary>
		/// Handles a click in the project list. It repeats the Minicomponent trial check, then
		/// opens the selected project and loads the workspace.
		/// </summary>
		private void OnProjectListClicked(object sender, MouseButtonEventArgs e)
		{
			ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
			ProductVersion productVersion2 = ProductVersion.Minicomponent;
			// The same unset-version guard as in ValidateLicense: an unset version never takes the
			// trial branch.
			if (productVersion.GetValueOrDefault() == productVersion2 & productVersion != null && !TrialManager.IsTrialValid())
			{
				EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringTable.Get(904708051)), LocalizationManager.GetString(StringTable.Get(904708087)), MessageBoxButtons.OK, MessageBoxImage.Hand, null, DefaultMessageBoxButton.Button1);
				Application.Current.Shutdown();
				return;
			}
			ListBox listBox = sender as ListBox;
			Project project;
			// Does nothing unless the sender is a ListBox whose selected item is a Project, for
			// example when the click landed on empty space.
			if (listBox != null && (project = (listBox.SelectedItem as Project)) != null)
			{
				ProjectManager.Instance.OpenProject(project.ProjectId);
				// The localized text is a format string, and the project's Version fills its first
				// placeholder.
				this.LicenseStatusItem.StatusValue = string.Format(LocalizationManager.GetString(StringTable.Get(904708045)), project.Version);
				this.LicenseStatusItem.Visibility = Visibility.Visible;
				this.LoadWorkspace();
			}
		}

		/// <summary>
		/// Builds the editing workspace for the project that is open now. Used variables are
		/// refreshed before the ribbon and panels are set up.
		/// </summary>
		private void LoadWorkspace()
		{
			ScreenCompilationManager.Instance.UpdateUsedVariables();
			this.ApplyInitialRibbonState();
			this.UpdateWindowTitle();
			this.HideExplorerPanel();
			this.LoadScreenList();
			this.ShowScreenListWindow();
			this.ShowMessageEditor();
			this.PinScreenListWindow();
			this.SetSidePanelVisibility(Visibility.Visible, false);
			// Each call puts a new VariableEditorControl into the document host and replaces
			// whatever was shown before.
			this.DocumentHost.Child = new VariableEditorControl();
			// ApplyInitialRibbonState already disables this function. This call repeats that after
			// the panel steps above.
			this.DisableProjectFunction();
		}

		/// <summary>
		/// Enables the single ribbon function that TryCloseProject turns on and LoadWorkspace turns
		/// off.
		/// </summary>
		private void EnableProjectFunction()
		{
			RibbonManager.Instance.EnableFunction(StringTable.Get(904701937));
		}

		private void DisableProjectFunction()
		{
			RibbonManager.Instance.DisableFunction(StringTable.Get(904701937));
		}

		private void HideExplorerPanel()
		{
			// The chained assignment sets both the splitter and the detail document to Collapsed.
			this.ErrorSplitter.Visibility = (this.DetailDocument.Visibility = Visibility.Collapsed);
			this.DetailDocument.Pinned = true;
			this.DetailDocument.Close();
		}

		/// <summary>
		/// Makes the splitter and the detail document visible and opens the detail document. The
		/// project document is closed.
		/// </summary>
		private void ShowProjectExplorer()
		{
			this.ErrorSplitter.Visibility = (this.DetailDocument.Visibility = Visibility.Visible);
			this.DetailDocument.Pinned = true;
			this.DetailDocument.Open();
			this.ProjectDocument.Close();
		}

		private void RefreshSecurityFocus()
		{
			this.FocusSecurityCategory();
		}

		/// <summary>
		/// Both RefreshSecurityFocus and RestoreSecurityFocus delegate here to bring the same
		/// ribbon category to the front.
		/// </summary>
		private void FocusSecurityCategory()
		{
			SecurityManager.Instance.GetCurrentUserPrivileges();
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702743));
		}

		private void RestoreSecurityFocus()
		{
			this.FocusSecurityCategory();
		}

		/// <summary>
		/// Sets four functions to opposite states for a loaded and an unloaded project. With a
		/// project, the first, third and fourth are enabled and the second is disabled; without
		/// one, each is flipped.
		/// </summary>
		private void ApplyEditModeFunctions(bool isProjectLoaded)
		{
			if (isProjectLoaded)
			{
				RibbonManager.Instance.EnableFunction(StringTable.Get(904704008));
				RibbonManager.Instance.DisableFunction(StringTable.Get(904703142));
				RibbonManager.Instance.EnableFunction(StringTable.Get(904703203));
				RibbonManager.Instance.EnableFunction(StringTable.Get(904703174));
				return;
			}
			RibbonManager.Instance.DisableFunction(StringTable.Get(904704008));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703142));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703203));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703174));
		}

		/// <summary>
		/// Refreshes the screen list and then builds the project view under the given name as the
		/// window title.
		/// </summary>
		private void OpenProjectWindow(long projectId, string projectName)
		{
			this.RefreshCurrentProject(projectId);
			this.LoadProjectView(projectName);
		}

		private void RefreshCurrentProject(long projectId)
		{
			this.LoadScreenList();
		}

		/// <summary>
		/// The window title is the raw project name, without the localized prefix that
		/// UpdateWindowTitle adds.
		/// </summary>
		private void LoadProjectView(string projectName)
		{
			base.Title = projectName;
			this.LoadScreenList();
			this.ApplyUserPrivileges();
			this.ApplyInitialRibbonState2();
			this.SetSidePanelVisibility(Visibility.Visible, false);
			this.OnAfterUnload();
			this.HideExplorerPanel();
			this.ApplyLocalizedText();
			List<Privileges> currentUserPrivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			// The licensed category gets focus only when the user has neither the Testing nor the
			// EditingSymbolicMode privilege.
			if (!currentUserPrivileges.Contains(Privileges.Testing) && !currentUserPrivileges.Contains(Privileges.EditingSymbolicMode))
			{
				this.FocusLicensedCategory();
			}
		}

		/// <summary>
		/// Switches to HMI mode. The configuration is loaded and the HMI flag is set before the
		/// project list and the HMI workspace are built.
		/// </summary>
		private void StartHmiMode()
		{
			ProjectManager.Instance.LoadProjectConfiguration();
			ApplicationManager.Instance.IsHMIMode = true;
			this.LoadProjectList();
			this.ShowHmiWorkspace();
			this.HideLogWindow();
		}

		/// <summary>
		/// Hides the editing ribbon categories and shows the project explorer for HMI use.
		/// </summary>
		public void ShowHmiWorkspace()
		{
			// If UnloadCurrentContent returns true, the method stops and the ribbon is left as it
			// was.
			if (this.UnloadCurrentContent())
			{
				return;
			}
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904702971),
				StringTable.Get(904703601),
				StringTable.Get(904703583),
				StringTable.Get(904702504),
				StringTable.Get(904702573),
				StringTable.Get(904702743),
				StringTable.Get(904703298)
			};
			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(fieldNameList, Visibility.Collapsed);
			this.SetDocumentGroupVisibility(false);
			this.ApplyProjectRibbonState();
			List<string> fieldNameList2 = new List<string>
			{
				StringTable.Get(904703891),
				StringTable.Get(904703916),
				StringTable.Get(904703928),
				StringTable.Get(904703956)
			};
			// Collapses four functions, after ApplyProjectRibbonState has made their groups
			// visible again.
			RibbonManager.Instance.ChangeFunctionListControlVisibility(fieldNameList2, Visibility.Collapsed);
			RibbonManager.Instance.EnableFunction(StringTable.Get(904701313));
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904703261));
			this.ShowProjectExplorer();
			this.CollapseScreenList();
			this.CollapseProjectList();
		}

		/// <summary>
		/// Returns true as soon as one open screen is dirty. An empty list gives false.
		/// </summary>
		private bool HasDirtyScreens()
		{
			List<Screen> list = this.GetOpenScreens();
			if (list.Count > 0)
			{
				foreach (Screen screen in list)
				{
					if (screen.IsDirty)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Closes the open project, if there is one, and resets the status item and ribbon. Returns
		/// true when CloseCurrentProject left the project loaded.
		/// </summary>
		private bool TryCloseProject()
		{
			bool flag = false;
			// With no project open (id 0), flag stays false, so the log window is hidden and the
			// ribbon reset below still runs.
			if (ProjectManager.Instance.CurrentProjectId != 0L)
			{
				flag = this.CloseCurrentProject();
				DockLayoutHelper.CollectGarbage();
			}
			if (!flag)
			{
				this.HideLogWindow();
			}
			// These resets run whether or not the close went through.
			this.LicenseStatusItem.Visibility = Visibility.Collapsed;
			RibbonManager.Instance.EnableGroup(StringTable.Get(904706261));
			this.UpdateCultureFunction();
			this.EnableProjectFunction();
			return flag;
		}

		/// <summary>
		/// Tears down the project views unless UnloadActiveContent returns true, and returns that
		/// same value.
		/// </summary>
		private bool CloseCurrentProject()
		{
			bool flag = this.UnloadActiveContent();
			if (!flag)
			{
				this.ShowProjectExplorer();
				ScreenManager.Instance.DeleteScreenUnusedResources();
				ScreenManager.Instance.UnloadScreensFromProject();
				this.ResetProjectList();
				if (ScreenManager.Instance != null)
				{
					// The screen-collection handler is unhooked before Cleanup, so
					// RefreshScreenList is not called while screens are being removed.
					ScreenManager.Instance.ScreenCollectionChanged -= this.RefreshScreenList;
					ScreenManager.Instance.Cleanup();
				}
				if (ScreenDesignerView.GetSharedInstance() != null && ScreenDesignerView.GetSharedInstance().GetActiveScreen() != null)
				{
					// The shared designer is cleared only when it exists and has an active screen.
					ScreenDesignerView.GetSharedInstance().SetActiveScreen(null);
				}
				this.HideFunctionCategory();
				this.CollapseScreenList();
				this.CollapseProjectList();
				// ResetWindowTitle checks the current project id, so it has to run before
				// UnloadProject. Otherwise the title would not be reset.
				this.ResetWindowTitle();
				this.SetSidePanelVisibility(Visibility.Collapsed, true);
				ProjectManager.Instance.UnloadProject();
				// Undo history and the clipboard are cleared after the unload.
				UndoRedoManager.Instance.ClearUndoRedoStack();
				Clipboard.Clear();
				this.ApplyProjectRibbonState();
				base.Dispose();
				DockLayoutHelper.CollectGarbage();
			}
			return flag;
		}

		/// <summary>
		/// Sets the title to a localized prefix, a separator and the project's name. With no
		/// project open (id 0), the title is left unchanged.
		/// </summary>
		private void UpdateWindowTitle()
		{
			long projectId = ProjectManager.Instance.CurrentProjectId;
			if (projectId != 0L)
			{
				string title = LocalizationManager.GetString(StringTable.Get(904704047)) + StringTable.Get(904704061) + ProjectManager.Instance.GetProject(projectId).ProjectName;
				base.Title = title;
			}
		}

		private void ResetWindowTitle()
		{
			if (ProjectManager.Instance.CurrentProjectId != 0L)
			{
				base.Title = LocalizationManager.GetString(StringTable.Get(904702669));
			}
		}

		private void HideFunctionCategory()
		{
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702504), Visibility.Collapsed);
			this.CollapseScreenList();
		}

		private void SetProjectGroupEnabled(bool isProjectEnabled)
		{
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904702810)
			};
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList, isProjectEnabled);
		}

		/// <summary>
		/// Hidden, unlike Collapsed, keeps the layout space of the category and group. The enabled
		/// state of the group follows the same flag.
		/// </summary>
		private void SetDocumentGroupVisibility(bool isControlLibraryVisible)
		{
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904702978)
			};
			if (isControlLibraryVisible)
			{
				RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904703261), Visibility.Visible);
				RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(fieldNameList, Visibility.Visible);
			}
			else
			{
				RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904703261), Visibility.Hidden);
				RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(fieldNameList, Visibility.Hidden);
			}
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList, isControlLibraryVisible);
		}

		/// <summary>
		/// Always shows and enables the six project groups. The eight project functions are enabled
		/// only while a project is open. It then calls ApplyScreenRibbonState(true).
		/// </summary>
		private void ApplyProjectRibbonState()
		{
			bool isEnable = false;
			if (ProjectManager.Instance.CurrentProjectId != 0L)
			{
				isEnable = true;
			}
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904703261), Visibility.Visible);
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904702978),
				StringTable.Get(904703078),
				StringTable.Get(904703364),
				StringTable.Get(904703041),
				StringTable.Get(904703003),
				StringTable.Get(904703386)
			};
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(fieldNameList, Visibility.Visible);
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList, true);
			List<string> fieldNameList2 = new List<string>
			{
				StringTable.Get(904707546),
				StringTable.Get(904707447),
				StringTable.Get(904707401),
				StringTable.Get(904707334),
				StringTable.Get(904707667),
				StringTable.Get(904707626),
				StringTable.Get(904702780),
				StringTable.Get(904707704)
			};
			RibbonManager.Instance.EnableDisableFunctions(fieldNameList2, isEnable);
			this.ApplyScreenRibbonState(true);
		}

		/// <summary>
		/// Shows the screen category and its three groups. Six control functions are enabled or
		/// disabled according to the flag.
		/// </summary>
		private void ApplyScreenRibbonState(bool isControlLibraryEnable)
		{
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904703481), Visibility.Visible);
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904704068),
				StringTable.Get(904704095),
				StringTable.Get(904704124)
			};
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(fieldNameList, Visibility.Visible);
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList, true);
			List<string> fieldNameList2 = new List<string>
			{
				StringTable.Get(904707210),
				StringTable.Get(904707246),
				StringTable.Get(904707264),
				StringTable.Get(904707300),
				StringTable.Get(904707321),
				StringTable.Get(904707101)
			};
			RibbonManager.Instance.EnableDisableFunctions(fieldNameList2, isControlLibraryEnable);
		}

		/// <summary>
		/// Shows the project category and screen list. Nine groups are made visible but enabled
		/// only while a project is open. On Miniscreen the first group is gated by privilege.
		/// Thirteen functions are then disabled along with the edit functions.
		/// </summary>
		private void ApplyProjectRibbonPrivileges()
		{
			bool isEnable = false;
			if (ProjectManager.Instance.CurrentProjectId != 0L)
			{
				isEnable = true;
			}
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702504), Visibility.Visible);
			this.ShowScreenListWindow();
			List<string> fieldNameList = new List<string>
			{
				StringTable.Get(904704413),
				StringTable.Get(904701287),
				StringTable.Get(904701310),
				StringTable.Get(904701596),
				StringTable.Get(904704442),
				StringTable.Get(904704486),
				StringTable.Get(904704267),
				StringTable.Get(904701617),
				StringTable.Get(904701643)
			};
			ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(fieldNameList, Visibility.Visible);
			RibbonManager.Instance.EnableDisableGroupList(fieldNameList, isEnable);
			if (productVersion.Value == ProductVersion.Miniscreen)
			{
				List<Privileges> currentUserPrivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
				if (currentUserPrivileges.Contains(Privileges.PingIP) && currentUserPrivileges.Contains(Privileges.AddSymbliDirByAppFont))
				{
					RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.Get(904704413), Visibility.Visible);
					// EnableGroupOnly is used here, after the group list above was disabled when
					// no project is open.
					RibbonManager.Instance.EnableGroupOnly(StringTable.Get(904704413));
				}
				else
				{
					RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.Get(904704413), Visibility.Collapsed);
				}
			}
			List<string> fieldNameList2 = new List<string>
			{
				StringTable.Get(904700048),
				StringTable.Get(904700085),
				StringTable.Get(904703794),
				StringTable.Get(904703769),
				StringTable.Get(904703824),
				StringTable.Get(904700242),
				StringTable.Get(904700287),
				StringTable.Get(904700569),
				StringTable.Get(904700613),
				StringTable.Get(904700640),
				StringTable.Get(904700419),
				StringTable.Get(904700463),
				StringTable.Get(904700491)
			};
			RibbonManager.Instance.EnableDisableFunctions(fieldNameList2, false);
			this.DisableEditFunctions();
		}

		public void CloseLogWindow()
		{
			this.LogDocument.Close();
		}

		/// <summary>
		/// Opens the log document and unpins it. HideLogWindow and CloseLogWindow both close it
		/// again.
		/// </summary>
		public void OpenLogWindow()
		{
			this.LogDocument.Open();
			this.LogDocument.Pinned = false;
		}

		public void HideLogWindow()
		{
			this.LogDocument.Close();
		}

		/// <summary>
		/// Copies every file in folderPath into destFolder and overwrites files that already exist.
		/// Subfolders are copied recursively only when isFolderContentOnly is true; when it is
		/// false, only the top-level files are copied.
		/// </summary>
		public static void CopyDirectoryTree(string folderPath, string destFolder, bool isFolderContentOnly)
		{
			DirectoryInfo sourceDirectory = new DirectoryInfo(folderPath);
			string message = LocalizationManager.GetString(StringTable.Get(904704318));
			if (!sourceDirectory.Exists)
			{
				// The exception message is the localized text followed by the missing path.
				throw new DirectoryNotFoundException(message + folderPath);
			}
			// The subfolder list is read before the destination is created. A destination placed
			// inside the source is therefore not in the list walked at this level.
			DirectoryInfo[] array = sourceDirectory.GetDirectories();
			if (!Directory.Exists(destFolder))
			{
				Directory.CreateDirectory(destFolder);
			}
			foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
			{
				string targetFile = Path.Combine(destFolder, fileInfo.Name);
				fileInfo.CopyTo(targetFile, true);
			}
			if (isFolderContentOnly)
			{
				foreach (DirectoryInfo directoryInfo in array)
				{
					string targetFolder = Path.Combine(destFolder, directoryInfo.Name);
					MainWindow2.CopyDirectoryTree(directoryInfo.FullName, targetFolder, isFolderContentOnly);
				}
			}
		}

		/// <summary>
		/// Puts the file into an archive next to it. The archive is named after the file's base
		/// name plus a fixed suffix; for example, "C:\data\plant.db" gives "C:\data\plant" plus
		/// that suffix. The entry goes under a fixed folder inside the archive.
		/// </summary>
		public static void ZipSourceFile(string projectDatabaseFilePath, bool deleteOriginalFile)
		{
			string fileName = Path.GetFileName(projectDatabaseFilePath);
			string text = Path.GetFileNameWithoutExtension(projectDatabaseFilePath);
			ZipFile zipFile = new ZipFile(Path.Combine(Path.GetDirectoryName(projectDatabaseFilePath), text + StringTable.Get(904704352)));
			try
			{
				zipFile.CompressionMethod = CompressionMethod.BZip2;
				// ContainsEntry looks up the bare file name. It decides whether the file is
				// updated in place or added as a new item.
				if (zipFile.ContainsEntry(fileName))
				{
					zipFile.UpdateFile(projectDatabaseFilePath, StringTable.Get(904704373));
				}
				else
				{
					zipFile.AddItem(projectDatabaseFilePath, StringTable.Get(904704373));
				}
				zipFile.Save();
			}
			finally
			{
				if (zipFile != null)
				{
					zipFile.Dispose();
				}
			}
			// The original is deleted only after Save and Dispose have completed. If Save throws,
			// the exception skips this step and the original file stays.
			if (deleteOriginalFile)
			{
				File.Delete(projectDatabaseFilePath);
			}
		}

		/// <summary>
		/// Builds a new archive in destFolderPath named after archiveFileName's base name plus
		/// archiveFileExtension. It adds archiveFilePart (a file or a folder) under a fixed folder
		/// in the archive and drops entries that match entryName.
		/// </summary>
		public static void ArchiveProjectFiles(string archiveFilePart, string archiveFileName, string destFolderPath, string entryName, bool isArchiveFile, string archiveFileExtension)
		{
			try
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(archiveFileName);
				Path.GetFileName(archiveFileName);
				string text = Path.Combine(destFolderPath, fileNameWithoutExtension + archiveFileExtension);
				// An existing archive is deleted first, so the new ZipFile starts empty and no
				// entries from an earlier run remain.
				if (File.Exists(text))
				{
					File.Delete(text);
				}
				string dbName = StringTable.Get(904704380);
				ZipFile zipFile = new ZipFile(text, Encoding.UTF8);
				try
				{
					zipFile.AddItem(archiveFilePart, dbName);
					if (!string.IsNullOrEmpty(entryName))
					{
						// Walks backwards, so removing entry i does not shift the indexes of the
						// entries still to be checked. Any entry whose path contains entryName as
						// a substring is removed.
						for (int i = zipFile.Count - 1; i >= 0; i--)
						{
							ZipEntry zipEntry = zipFile[i];
							if (zipEntry.FileName.Contains(entryName))
							{
								zipFile.RemoveEntry(zipEntry.FileName);
							}
						}
					}
					zipFile.Save();
				}
				finally
				{
					if (zipFile != null)
					{
						zipFile.Dispose();
					}
				}
				// The source is deleted only after a successful save, and either a folder
				// (recursively) or a single file is removed.
				if (isArchiveFile)
				{
					if (Directory.Exists(archiveFilePart))
					{
						Directory.Delete(archiveFilePart, true);
					}
					else if (File.Exists(archiveFilePart))
					{
						File.Delete(archiveFilePart);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so callers get no exception and no status when
				// archiving fails.
				PlatformDiagnosticLogger.Instance.Logger.Error(StringTable.Get(904702370), ex.Message, ex.StackTrace);
			}
		}

		/// <summary>
		/// Extracts every entry into extractDestinationPath. The first entry that would land
		/// outside that folder stops the whole extraction.
		/// </summary>
		public static void ExtractArchive(string projectDatabaseFile, string extractDestinationPath)
		{
			try
			{
				using (ZipFile zipFile = ZipFile.Read(projectDatabaseFile))
				{
					foreach (ZipEntry zipEntry in zipFile)
					{
						if (!MainWindow2.IsEntryInsideFolder(extractDestinationPath, zipEntry.FileName))
						{
							// An InvalidDataException carries the entry name. It is logged, shown
							// to the user, the destination folder is removed, and the exception is
							// rethrown.
							throw new InvalidDataException(zipEntry.FileName);
						}
						zipEntry.Extract(extractDestinationPath);
					}
				}
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
				EMDPMessageBox.ShowMessage(ex.Message, LocalizationManager.GetString(StringTable.Get(904704646)), MessageBoxButtons.OK, MessageBoxImage.Hand, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
				MainWindow2.DeleteStaleDirectory(extractDestinationPath, extractDestinationPath, StringTable.Get(904704664));
				// The rethrow lets UnpackProjectFile's handler run, so its caller gets null
				// instead of a path.
				throw;
			}
			finally
			{
				// The busy window is closed whether the extraction succeeds or fails.
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
		}

		/// <summary>
		/// Resolves the entry against the base folder and checks that the result stays inside it.
		/// For example, the root "C:\p" becomes "C:\p\": "a\b.db" resolves to "C:\p\a\b.db" and
		/// passes, and "..\x" resolves to "C:\x" and fails.
		/// </summary>
		private static bool IsEntryInsideFolder(string baseFolder, string entryName)
		{
			// An empty or null base folder means the current directory.
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			// Without the trailing separator, "C:\p2\f" would pass the StartsWith test against the
			// root "C:\p".
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			string target = Path.GetFullPath(Path.Combine(root, entryName));
			// The comparison ignores case, to match file systems where case does not matter.
			return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns a folder beside the file, named after its base name; for example,
		/// "D:\in\plant.zip" gives "D:\in\plant". Any existing folder with that name is deleted
		/// with its contents and then created again, empty.
		/// </summary>
		public static string PrepareExtractionFolder(string projectDatabaseFile)
		{
			string text = Path.GetDirectoryName(projectDatabaseFile);
			string text2 = Path.GetFileNameWithoutExtension(projectDatabaseFile);
			try
			{
				text = Path.Combine(text, text2);
				if (Directory.Exists(text))
				{
					Directory.Delete(text, true);
				}
				Directory.CreateDirectory(text);
			}
			catch (Exception ex)
			{
				// On failure the error is only logged, and the path is still returned even if the
				// folder could not be prepared.
				PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
			}
			return text;
		}

		/// <summary>
		/// Extracts the archive into a fresh folder beside it. The ref argument is rewritten to the
		/// extracted database path, which is the archive's base name plus a fixed suffix inside
		/// that folder. Returns the folder on success and null on failure.
		/// </summary>
		public static string UnpackProjectFile(ref string projectDatabaseFile)
		{
			string text = null;
			string result;
			try
			{
				text = MainWindow2.PrepareExtractionFolder(projectDatabaseFile);
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(projectDatabaseFile);
				MainWindow2.ExtractArchive(projectDatabaseFile, text);
				// The ref argument changes only after extraction succeeds. On failure the caller's
				// path keeps its old value.
				projectDatabaseFile = Path.Combine(text, fileNameWithoutExtension + StringTable.Get(904704707));
				result = text;
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
				EMDPMessageBox.ShowMessage(ex.Message, LocalizationManager.GetString(StringTable.Get(904704646)), MessageBoxButtons.OK, MessageBoxImage.Hand, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
				// If preparing the folder threw before text was set, text is still null when the
				// cleanup call is made.
				MainWindow2.DeleteStaleDirectory(text, text, StringTable.Get(904704664));
				result = null;
			}
			finally
			{
				// The busy window is closed here as well, after ExtractArchive has already closed
				// it in its own finally block.
				WELDATECBusyMessageProcessor.Instance.CloseWindow();
			}
			return result;
		}
	}
}
