/*
 * The code builds the shell window of a screen designer. It shows, hides, enables and disables
 * ribbon categories, groups and functions according to the licensed product, the trial state and
 * the current user's privileges. It also routes ribbon commands to screen editing, compilation,
 * import and preview actions. Ribbon items are named by strings from StringTable, and each ribbon
 * change goes through the shared RibbonManager. Screen work goes through the shared
 * ScreenDesignerView or the active screen's panel, and screens are saved through ScreenManager
 * under the current project id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Divelements.SandDock;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using LicenseManager = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager;

namespace App.Shell
{
	/// <summary>
	/// Main Window.
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Visual Basic Reviewed.")]
	public sealed partial class MainWindow2 : RibbonWindowBase, IComponentConnector, IStyleConnector
	{
	    #region Fields

		/// <summary>
		/// These are typed enum constants used in the license and privilege comparisons below.
		/// Because they are const, they can also serve as case labels in the switch in
		/// ApplyUserPrivileges.
		/// </summary>
		private const ProductName BaseProductName = (ProductName)0;
		private const ProductVersion BaseProductVersion = (ProductVersion)0;
		private const ProductVersion ExtendedProductVersion = (ProductVersion)2;
		private const Privileges ElevatedPrivilege = (Privileges)1;
		private const Privileges ExtendedGroupsPrivilege = (Privileges)10;
		private const Privileges FunctionListPrivilege = (Privileges)17;
		private const Privileges LicensedLayoutPrivilege = (Privileges)21;
		/// <summary>
		/// Buttons, icon and default button for the message box that RunScreenPreview shows when no
		/// compiled screen exists.
		/// </summary>
		private const MessageBoxButtons NoCompiledScreensButtons = (MessageBoxButtons)1;
		private const EVRELIO.WELDATEC.Common.MessageBoxImage NoCompiledScreensImage = (EVRELIO.WELDATEC.Common.MessageBoxImage)16;
		private const DefaultMessageBoxButton NoCompiledScreensDefaultButton = (DefaultMessageBoxButton)3;

		private long pendingId = 0;
		private bool isBusy;
		public static bool IsDesignMode;
		public static bool IsTrialActive;
		public static bool IsLicenseValid;
		private long lastScreenId;
		private string pendingScreenName;
		private List<Screen> compiledScreens = null;
		private static CultureChangedHandler cultureChangedHandler;
		private uint lockHandle;
		private WELDATECRibbonButton firstButton;
		private WELDATECRibbonButton openButton;
		private WELDATECRibbonButton saveButton;
		private WELDATECRibbonButton compileButton;
		private WELDATECRibbonButton fifthButton;
		private WELDATECRibbonButton sixthButton;
		private WELDATECRibbonButton loginButton;
		private WELDATECRibbonButton eighthButton;
		private bool isInitialized;
		private string lastStatus = string.Empty;

		#endregion Fields 

		/// <summary>
		/// Win32 P/Invoke; the call returns true when Windows brings the given window to the
		/// foreground.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr windowHandle);

		/// <summary>
		/// Creates the traversal helper, loads the XAML, unregisters the Escape command and gives
		/// the edit-mode singleton fresh validation helpers. An exception from the steps inside the
		/// try is logged as critical with its message and stack trace and is not rethrown, so the
		/// window is still constructed.
		/// </summary>
		public MainWindow2()
		{
			// This call sits outside the try, so an exception here is not logged by the handler
			// below and leaves the constructor.
			WPFTraversalHelper.CreateInstance();
			try
			{
				InitializeComponent();
				UnRegisterEscapeCommand();
				GalneraValidationUtilityEditMode.Instance.GalneraValidationUtility = new GalneraValidationUtility();
				GalneraValidationUtilityEditMode.Instance.GalneraHelper = new GalneraHelper();
			}
			catch (Exception ex)
			{
				PlatformDiagnosticLogger.Instance.Logger.Critical(StringTable.Get(904702452), StringTable.Get(904702540) + ex.Message, ex.StackTrace);
			}
		}

		/// <summary>
		/// Shows a category so its groups can be changed, shows four groups with their functions,
		/// or five for ExtendedProductVersion, and then collapses that category again.
		/// </summary>
		private void ApplyProductVersionVisibility(ProductVersion version)
		{
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702573), Visibility.Visible);
			List<string> groups = new List<string>
			{
				StringTable.Get(904702855),
				StringTable.Get(904702870),
				StringTable.Get(904702895),
				StringTable.Get(904702914)
			};
			// Only the extended version gets the fifth group; every other version value, including
			// the base one, keeps four.
			if (version == ExtendedProductVersion)
			{
				groups.Add(StringTable.Get(904702940));
			}
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(groups, Visibility.Visible);
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702573), Visibility.Collapsed);
		}

		/// <summary>
		/// Shows the group, then shows and enables the listed functions; the group's own enabled
		/// state is not touched.
		/// </summary>
		private void ApplyGroupVisibility(string group, List<string> functions)
		{
			RibbonManager.Instance.ChangeGroupControlVisibility(group, Visibility.Visible);
			RibbonManager.Instance.ChangeFunctionListControlVisibility(functions, Visibility.Visible);
			RibbonManager.Instance.EnableDisableFunctions(functions, true);
		}

		private void ApplyGroupListVisibility(List<string> groups, List<string> functions)
		{
			RibbonManager.Instance.ChangeGroupListControlVisibility(groups, Visibility.Visible);
			RibbonManager.Instance.ChangeFunctionListControlVisibility(functions, Visibility.Visible);
		}

		private void DisableFunctions(List<string> functions)
		{
			RibbonManager.Instance.EnableDisableFunctions(functions, false);
		}

		/// <summary>
		/// Focuses a ribbon category only for the base product: users holding ElevatedPrivilege get
		/// one category, all other users get another. For any other product, or a null ProductName
		/// (a null nullable compares unequal), focus is left as it is.
		/// </summary>
		private void FocusLicensedCategory()
		{
			List<Privileges> privileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			ProductName? productName = LicenseManager.Instance.ProductName;
			if (productName == BaseProductName)
			{
				if (privileges.Contains(ElevatedPrivilege))
				{
					RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702971));
					return;
				}
				RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702743));
			}
		}

		/// <summary>
		/// Walks every value that Enum.GetValues returns, but only FunctionListPrivilege and
		/// LicensedLayoutPrivilege have a case. Each of those values produces one call, passing
		/// whether the current user holds it. Four categories are then collapsed whatever the
		/// privileges are.
		/// </summary>
		private void ApplyUserPrivileges()
		{
			Privileges[] allPrivileges = (Privileges[])Enum.GetValues(typeof(Privileges));
			List<Privileges> userPrivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			SecurityManager.Instance.GetActiveUser();
			// When the application is set to start the HMI and the active user has a particular
			// name, ElevatedPrivilege is added to the list used for the checks below.
			if (ApplicationManager.Instance.IsHMIAtoStart && SecurityManager.Instance.ActiveUserName == StringTable.Get(904702764))
			{
				userPrivileges.Add(ElevatedPrivilege);
			}
			foreach (Privileges privilege in allPrivileges)
			{
				bool hasPrivilege = userPrivileges.Contains(privilege);
				switch (privilege)
				{
					case FunctionListPrivilege:
						SetFunctionListVisible(hasPrivilege);
						break;
					case LicensedLayoutPrivilege:
						ApplyLicensedLayout(hasPrivilege);
						break;
				}
			}
			HideFunctionCategories();
		}

		/// <summary>
		/// Disables one function only when the product is the base one and the caller reports no
		/// license. A licensed state or any other product leaves the ribbon unchanged.
		/// </summary>
		private void ApplyTrialRestrictions(bool isLicensed)
		{
			ProductName? productName = LicenseManager.Instance.ProductName;
			if (productName == BaseProductName && !isLicensed)
			{
				RibbonManager.Instance.DisableFunction(StringTable.Get(904702780));
			}
		}

		/// <summary>
		/// Sets up the licensed layout in order. It collapses three functions, shows the main
		/// groups, enables the edit and compile functions, shows a category and the six layout
		/// groups, and then applies the project ribbon state. The enable and disable calls that
		/// follow run in sequence and the last call for a name decides its final state.
		/// </summary>
		private void ApplyLicensedLayout(bool hasPrivilege)
		{
			List<string> groups = new List<string>
			{
				StringTable.Get(904702810),
				StringTable.Get(904702826),
				StringTable.Get(904703104)
			};
			List<string> layoutGroups = new List<string>
			{
				StringTable.Get(904702978),
				StringTable.Get(904703003),
				StringTable.Get(904703041),
				StringTable.Get(904703078),
				StringTable.Get(904703364),
				StringTable.Get(904703386)
			};
			List<string> editFunctions = new List<string> { StringTable.Get(904703421) };
			List<string> compileFunctions = new List<string> { StringTable.Get(904703455) };
			List<string> hiddenFunctions = new List<string>
			{
				StringTable.Get(904702504),
				StringTable.Get(904703481),
				StringTable.Get(904703261)
			};
			RibbonManager.Instance.ChangeFunctionListControlVisibility(hiddenFunctions, Visibility.Collapsed);
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(groups, Visibility.Visible);
			RibbonManager.Instance.EnableDisableFunctions(editFunctions, true);
			RibbonManager.Instance.EnableDisableFunctions(compileFunctions, true);
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904703261), Visibility.Visible);
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(layoutGroups, Visibility.Visible);
			// The project ribbon state is applied after the layout groups are shown. The group and
			// function calls below then run on top of whatever that state set.
			ApplyProjectRibbonState();
			RibbonManager.Instance.EnableGroup(StringTable.Get(904703104));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703142));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703203));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703174));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702826));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702810));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904703104));
			// After these calls, the function disabled above ends enabled and the two functions
			// enabled above end disabled.
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703142));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703203));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703174));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702826));
			// Outside the trial period one group is collapsed. During the trial it keeps whatever
			// visibility it had.
			if (!TrialManager.IsInTrialPeriod())
			{
				RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.Get(904703286), Visibility.Collapsed);
			}
			// Focus goes to one fixed category once all visibility changes are done.
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904703298));
		}

		/// <summary>
		/// Acts on a single group. When visible, the group and all its functions are shown; when
		/// not, the group is collapsed. The enabled flag is applied in both cases.
		/// </summary>
		private void ApplyGroupToggle(bool visible, bool enabled)
		{
			List<string> groups = new List<string> { StringTable.Get(904702810) };
			if (visible)
			{
				RibbonManager.Instance.ChangeGroupListControlVisibility(groups, Visibility.Visible);
				RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.Get(904702810), Visibility.Visible);
			}
			else
			{
				RibbonManager.Instance.ChangeGroupListControlVisibility(groups, Visibility.Collapsed);
			}
			RibbonManager.Instance.EnableDisableGroupList(groups, enabled);
		}

		private void HideFunctionCategories()
		{
			List<string> categories = new List<string>
			{
				StringTable.Get(904703320),
				StringTable.Get(904703351),
				StringTable.Get(904703618),
				StringTable.Get(904703652)
			};
			// The four categories are collapsed in one call. ApplyUserPrivileges relies on this as
			// its last step.
			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(categories, Visibility.Collapsed);
		}

		/// <summary>
		/// Returns true only when flag is true and the list holds ElevatedPrivilege. For example,
		/// flag true without that privilege gives false, and flag false always gives false.
		/// </summary>
		private bool ResolvePrivilegeFlag(bool flag, List<Privileges> privileges)
		{
			if (flag && !privileges.Contains(ElevatedPrivilege))
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Makes exactly one RibbonManager call, Visible or Collapsed; the early return keeps the
		/// visible branch from also collapsing.
		/// </summary>
		private void SetFunctionListVisible(bool visible)
		{
			List<string> functions = new List<string>();
			if (visible)
			{
				RibbonManager.Instance.ChangeFunctionListControlVisibility(functions, Visibility.Visible);
				return;
			}
			RibbonManager.Instance.ChangeFunctionListControlVisibility(functions, Visibility.Collapsed);
		}

		/// <summary>
		/// Works on three groups, plus a fourth when the current user holds
		/// ExtendedGroupsPrivilege. Showing also applies the enabled flag. Hiding only collapses
		/// the groups and leaves their enabled state as it was.
		/// </summary>
		private void ApplyPrivilegedGroups(bool visible, bool enabled)
		{
			List<Privileges> privileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			List<string> groups = new List<string>
			{
				StringTable.Get(904703677),
				StringTable.Get(904703698),
				StringTable.Get(904703491)
			};
			if (privileges.Contains(ExtendedGroupsPrivilege))
			{
				groups.Add(StringTable.Get(904703541));
			}
			if (visible)
			{
				RibbonManager.Instance.ChangeGroupListControlVisibility(groups, Visibility.Visible);
				RibbonManager.Instance.EnableDisableGroupList(groups, enabled);
				return;
			}
			RibbonManager.Instance.ChangeGroupListControlVisibility(groups, Visibility.Collapsed);
		}

		/// <summary>
		/// Startup first collapses twelve categories and applies the initial ribbon state. It then
		/// takes one of two paths: a restricted layout, or the licensed layout with the project
		/// loaded.
		/// </summary>
		private void ApplyStartupState()
		{
			List<string> categories = new List<string>
			{
				StringTable.Get(904703298),
				StringTable.Get(904703583),
				StringTable.Get(904703481),
				StringTable.Get(904702504),
				StringTable.Get(904703261),
				StringTable.Get(904703320),
				StringTable.Get(904703652),
				StringTable.Get(904703351),
				StringTable.Get(904703618),
				StringTable.Get(904702971),
				StringTable.Get(904702573),
				StringTable.Get(904703601)
			};
			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(categories, Visibility.Collapsed);
			ApplyInitialRibbonState2();
			ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
			// The restricted path runs only when the trial is not valid and the version is the
			// base one. With a valid trial, another version or a null version (a null nullable
			// compares unequal), the licensed path runs.
			if (!TrialManager.IsTrialValid() && productVersion == BaseProductVersion)
			{
				RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702743));
				HideExplorerPanel();
				// On the restricted path the explorer is hidden and only the project configuration
				// is loaded, without the project list.
				ProjectManager.Instance.LoadProjectConfiguration();
				return;
			}
			// On the licensed path the layout is applied first, the explorer is shown, the project
			// and its list are loaded, and privilege visibility is applied before the final
			// category is focused.
			ApplyLicensedLayout(true);
			ShowProjectExplorer();
			ReloadProject();
			ApplyPrivilegeVisibility();
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904703261));
		}

		/// <summary>
		/// Loads the project configuration first, then the project list.
		/// </summary>
		public void ReloadProject()
		{
			ProjectManager.Instance.LoadProjectConfiguration();
			LoadProjectList();
		}

		private void HideProjectFunctions()
		{
			List<string> functions = new List<string>
			{
				StringTable.Get(904703891),
				StringTable.Get(904703916),
				StringTable.Get(904703928),
				StringTable.Get(904703956),
				StringTable.Get(904702573)
			};
			RibbonManager.Instance.ChangeFunctionListControlVisibility(functions, Visibility.Collapsed);
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702573), Visibility.Collapsed);
		}

		/// <summary>
		/// Compares the command with one StringTable string after another and runs the first
		/// handler that matches. It returns true only for add, open, properties, compile dialog,
		/// commit and close. Compile, undo and redo, clipboard, resize, import, alignment and
		/// preview commands still run but return false, and an unknown command runs nothing and
		/// returns false.
		/// </summary>
		private bool RunScreenCommand(string command)
		{
			bool handled = false;
			if (command == StringTable.Get(904703970))
			{
				AddNewScreen(false);
				handled = true;
			}
			else if (command == StringTable.Get(904703748))
			{
				OpenScreenEditorDialog();
				handled = true;
			}
			else if (command == StringTable.Get(904703769))
			{
				EditScreenProperties();
				handled = true;
			}
			else if (command == StringTable.Get(904703794))
			{
				// The active screen is compiled before the log is shown, so the log tabs reflect
				// this compilation's errors and warnings.
				CompileActiveScreen();
				ShowCompileLog();
			}
			else if (command == StringTable.Get(904703824))
			{
				CompileAllScreens();
				ShowCompileLog();
			}
			else if (command == StringTable.Get(904703869))
			{
				OpenCompileDialog();
				handled = true;
			}
			else if (command == StringTable.Get(904700048))
			{
				CommitActiveScreen();
				handled = true;
			}
			else if (command == StringTable.Get(904700085))
			{
				CloseActiveScreen();
				handled = true;
			}
			else if (command == StringTable.Get(904700107))
			{
				UndoEdit();
			}
			else if (command == StringTable.Get(904700141))
			{
				RedoEdit();
			}
			else if (command == StringTable.Get(904699910))
			{
				CutSelectedVicons();
			}
			else if (command == StringTable.Get(904699930))
			{
				CopySelectedVicons();
			}
			else if (command == StringTable.Get(904699961))
			{
				PasteCutVicons();
			}
			else if (command == StringTable.Get(904699986))
			{
				DeleteSelectedVicons();
			}
			else if (command == StringTable.Get(904700023))
			{
				BringSelectedToFront();
			}
			else if (command == StringTable.Get(904700304))
			{
				MakeSelectedSameSize();
			}
			else if (command == StringTable.Get(904700348))
			{
				MakeSelectedSameAngle();
			}
			else if (command == StringTable.Get(904700369))
			{
				StoreSelectedSizeReference();
			}
			else if (command == StringTable.Get(904700413))
			{
				ResizeSelectedToLast();
			}
			else if (command == StringTable.Get(904700184))
			{
				ShowScreenImportWindow2();
			}
			else if (command == StringTable.Get(904700223))
			{
				ShowScreenImportWindow();
			}
			else if (command == StringTable.Get(904700242))
			{
				AlignCenter();
			}
			else if (command == StringTable.Get(904700287))
			{
				AlignLeft();
			}
			else if (command == StringTable.Get(904700569))
			{
				AlignRight();
			}
			else if (command == StringTable.Get(904700613))
			{
				CenterHorizontally();
			}
			else if (command == StringTable.Get(904700640))
			{
				AlignTop();
			}
			else if (command == StringTable.Get(904700419))
			{
				AlignMiddle();
			}
			else if (command == StringTable.Get(904700463))
			{
				AlignBottom();
			}
			else if (command == StringTable.Get(904700491))
			{
				CenterVertically();
			}
			else if (command == StringTable.Get(904700534))
			{
				RunScreenPreview();
			}
			return handled;
		}

		/// <summary>
		/// The picker is modal. The selected screen is opened only when the dialog returns true, a
		/// screen is selected, the project's screen collection holds its id and IsScreenOpenBlocked
		/// returns false.
		/// </summary>
		private void OpenScreenEditorDialog()
		{
			ScreenPickerWindow picker = new ScreenPickerWindow();
			picker.Owner = this;
			picker.ShowDialog();
			if (picker.DialogResult == true
				&& picker.GetSelectedScreen() != null
				&& ProjectManager.Instance.ScreenConfiguration.ScreenCollection.ContainsKey(picker.GetSelectedScreen().ScreenId)
				&& !IsScreenOpenBlocked())
			{
				OpenScreen(picker.GetSelectedScreen());
			}
		}

		/// <summary>
		/// The vertical alignments pass an ActionKind to ApplyGalneraOperation; the horizontal
		/// alignments below pass an ActionScope to ApplyGalneraCommand.
		/// </summary>
		private void AlignBottom()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKind.Bottom);
		}

		private void AlignMiddle()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKind.Middle);
		}

		private void AlignTop()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKind.Top);
		}

		private void AlignRight()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScope.Right);
		}

		private void AlignLeft()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScope.Left);
		}

		private void AlignCenter()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScope.Center);
		}

		/// <summary>
		/// Horizontal centering distributes with ActionScope.Middle, while vertical centering below
		/// uses ActionKind.Center.
		/// </summary>
		private void CenterHorizontally()
		{
			ScreenDesignerView.GetSharedInstance().DistributeHorizontally(ActionScope.Middle);
		}

		private void CenterVertically()
		{
			ScreenDesignerView.GetSharedInstance().DistributeVertically(ActionKind.Center);
		}

		/// <summary>
		/// Every dirty open screen is saved before the compile. The status bar then shows a
		/// progress text and afterwards a success or failure text, and the screen list is refreshed
		/// either way.
		/// </summary>
		private void CompileAllScreens()
		{
			CommitAllScreens();
			StatusText.Text = LocalizationManager.GetString(StringTable.Get(904700830));
			List<Screen> screens = GetOpenScreens();
			if (ScreenCompilationManager.Instance.Compile(screens))
			{
				// Text holds the localized message while Tag keeps the unlocalized StringTable key
				// of the same message.
				StatusText.Text = LocalizationManager.GetString(StringTable.Get(904702712));
				StatusText.Tag = StringTable.Get(904702712);
			}
			else
			{
				StatusText.Text = LocalizationManager.GetString(StringTable.Get(904702483));
				StatusText.Tag = StringTable.Get(904702483);
			}
			RefreshScreenList();
		}

		/// <summary>
		/// The active screen is read before it is committed and passed to CompileScreen with true.
		/// CommitActiveScreen saves nothing when there is no active screen.
		/// </summary>
		private void CompileActiveScreen()
		{
			StatusText.Text = LocalizationManager.GetString(StringTable.Get(904700856));
			Screen activeScreen = ScreenManager.Instance.ActiveScreen;
			CommitActiveScreen();
			if (ScreenCompilationManager.Instance.CompileScreen(activeScreen, true))
			{
				StatusText.Text = LocalizationManager.GetString(StringTable.Get(904702712));
				StatusText.Tag = StringTable.Get(904702712);
			}
			else
			{
				StatusText.Text = LocalizationManager.GetString(StringTable.Get(904702483));
				StatusText.Tag = StringTable.Get(904702483);
			}
			RefreshScreenList();
		}

		private void ShowCompileLog()
		{
			UpdateCompileLogTabs();
			LogDocument.Open();
		}

		/// <summary>
		/// The log tab shows the error and warning counts; for example, 2 errors and 5 warnings
		/// fill the format string with "2" and "5". Errors take precedence: with errors the
		/// compilation tab is selected, with only warnings the error tab is selected, and with
		/// neither the selection is unchanged.
		/// </summary>
		private void UpdateCompileLogTabs()
		{
			string errorCount = IfFaceCompilationLog.Instance.CompilationErrors.Count.ToString();
			string warningCount = IfFaceCompilationLog.Instance.CompilationWarnings.Count.ToString();
			string tabText = string.Format(LocalizationManager.GetString(StringTable.Get(904700892)), errorCount, warningCount);
			LogDocument.TabText = tabText;
			if (IfFaceCompilationLog.Instance.CompilationErrors.Count > 0)
			{
				CompilationTab.IsSelected = true;
				ErrorTab.IsSelected = false;
				return;
			}
			if (IfFaceCompilationLog.Instance.CompilationWarnings.Count > 0)
			{
				ErrorTab.IsSelected = true;
				CompilationTab.IsSelected = false;
			}
		}

		private void ShowScreenImportWindow2()
		{
			Window dialog = new ScreenImportWindow2();
			dialog.Owner = this;
			dialog.ShowDialog();
		}

		private void ShowScreenImportWindow()
		{
			Window dialog = new ScreenImportWindow();
			dialog.Owner = this;
			dialog.ShowDialog();
		}

		/// <summary>
		/// With no compiled screens a message box is shown and nothing is launched; otherwise the
		/// preview target is started.
		/// </summary>
		private void RunScreenPreview()
		{
			if (ScreenManager.Instance.GetCompiledScreens().Count == 0)
			{
				EMDPMessageBox.ShowMessage(
					LocalizationManager.GetString(StringTable.Get(904700921)),
					LocalizationManager.GetString(StringTable.Get(904700698)),
					NoCompiledScreensButtons,
					NoCompiledScreensImage,
					this,
					NoCompiledScreensDefaultButton);
				return;
			}
			LaunchTarget(StringTable.Get(904700743));
		}

		private void OpenRecentPage()
		{
			LaunchTarget(StringTable.Get(904700758));
		}

		private void LaunchTarget(string target)
		{
			// Starts a separate process from the path the settings return for the target and does
			// not wait for it.
			Process.Start(WELDATECApplicationSettings.GetPLAssemblyPath(target));
		}

		/// <summary>
		/// A screen cannot be opened while other content than the screen designer refuses to unload.
		/// </summary>
		private bool IsScreenOpenBlocked()
		{
			// The && short-circuits. When the designer is already the current control,
			// UnloadCurrentContent is not called and the result is false.
			return !(GetCurrentControl() is ScreenDesignerView) && UnloadCurrentContent();
		}

		private bool OpenScreen(Screen screen)
		{
			return OpenScreen(screen, false);
		}

		/// <summary>
		/// Makes the shared designer the current content when it is not already, then returns the
		/// designer's own result for opening the screen.
		/// </summary>
		private bool OpenScreen(Screen screen, bool isNewScreen)
		{
			if (!(GetCurrentControl() is ScreenDesignerView))
			{
				AddContentControl(ScreenDesignerView.GetSharedInstance());
			}
			return ScreenDesignerView.GetSharedInstance().OpenScreen(screen, isNewScreen);
		}

		/// <summary>
		/// Returns true only when the designer is the current control and already holds a view for
		/// the screen's id; only then is that screen made active.
		/// </summary>
		private bool ActivateOpenScreen(Screen screen)
		{
			if (GetCurrentControl() is ScreenDesignerView && ScreenDesignerView.GetSharedInstance().FindViewForScreen(screen.ScreenId) != null)
			{
				ScreenDesignerView.GetSharedInstance().SetActiveScreen(screen);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Closes the screen's view and then opens the screen again through TryOpenScreen.
		/// </summary>
		private void RefreshScreen(Screen screen)
		{
			ScreenDesignerView.GetSharedInstance().CloseScreenView(screen);
			TryOpenScreen(screen);
		}

		private void CommitActiveScreen()
		{
			if (ScreenManager.Instance.ActiveScreen != null)
			{
				ScreenManager.Instance.SaveScreen(ScreenManager.Instance.ActiveScreen, ProjectManager.Instance.CurrentProjectId);
			}
		}

		/// <summary>
		/// Only screens whose IsDirty flag is set are saved, each under the current project id.
		/// </summary>
		private void CommitAllScreens()
		{
			foreach (Screen screen in GetOpenScreens())
			{
				if (screen.IsDirty)
				{
					ScreenManager.Instance.SaveScreen(screen, ProjectManager.Instance.CurrentProjectId);
				}
			}
		}

		/// <summary>
		/// New screen: named in the screen dialog, sized like the project, added to the project and opened.
		/// </summary>
		private void AddNewScreen(bool isSaveAs)
		{
			// The new screen takes its height and width from the current project's resolution
			// before the dialog is shown. isSaveAs selects the SaveAs or New dialog mode.
			Project project = ProjectManager.Instance.GetProject(ProjectManager.Instance.CurrentProjectId);
			Screen screen = ScreenManager.Instance.GetNewScreenInfo();
			screen.ScreenHeight = project.ProjectHeightInResolution;
			screen.ScreenWidth = project.ProjectWidthInResolution;
			Window dialog = new ScreenNameDialog(screen, true, isSaveAs ? DialogMode.SaveAs : DialogMode.New);
			dialog.Owner = this;
			dialog.ShowDialog();
			// When the dialog is cancelled or opening is blocked, no screen is created. Otherwise
			// the screen is created in the project first and then opened with isNewScreen true.
			if (dialog.DialogResult == true && !IsScreenOpenBlocked())
			{
				ScreenManager.Instance.CreateNewScreen(screen, ProjectManager.Instance.CurrentProjectId);
				OpenScreen(screen, true);
			}
		}

		/// <summary>
		/// Screen properties: the active screen's name and description, edited on a copy.
		/// </summary>
		private void EditScreenProperties()
		{
			Screen screen = ScreenManager.Instance.ActiveScreen;
			// Cancelling the dialog leaves the active screen as it was. On OK only Name and
			// Description are copied back, so other values set on the clone are not kept.
			Screen copy = screen.Clone() as Screen;
			Window dialog = new ScreenNameDialog(copy, true, DialogMode.Edit);
			dialog.Owner = this;
			dialog.ShowDialog();
			if (dialog.DialogResult == true)
			{
				screen.Name = copy.Name;
				screen.Description = copy.Description;
				ScreenManager.Instance.SaveScreen(screen, ProjectManager.Instance.CurrentProjectId);
				RefreshScreenList();
			}
		}

		/// <summary>
		/// Closes the active screen.
		/// </summary>
		private void CloseActiveScreen()
		{
			ScreenDesignerView.GetSharedInstance().CloseScreenView(ScreenManager.Instance.ActiveScreen);
		}

		private ScreenDesignerView2 GetActiveScreenView()
		{
			// Finds the designer panel by the active screen's id; the clipboard and resize
			// commands below act on this panel.
			return ScreenDesignerView.GetSharedInstance().FindViewForScreen(ScreenManager.Instance.ActiveScreen.ScreenId);
		}

		private void UndoEdit()
		{
			UndoRedoManager.Instance.Undo();
		}

		private void RedoEdit()
		{
			UndoRedoManager.Instance.Redo();
		}

		private void CutSelectedVicons()
		{
			GetActiveScreenView().CutSelectedVicons();
		}

		private void CopySelectedVicons()
		{
			GetActiveScreenView().CopySelectedVicons();
		}

		private void PasteCutVicons()
		{
			// List.Find returns the first panel whose screen holds cut vicons, or null when none
			// does. That panel is passed to the paste as the source of the cut items.
			ScreenDesignerView2 cutSource = GetScreenPanels().Find(panel => panel.CurrentScreen.GetCutViscons().Count > 0);
			GetActiveScreenView().PasteVicons(ClipboardAction.PasteInplace, cutSource, PasteMode.Paste);
		}

		private void DeleteSelectedVicons()
		{
			ScreenDesignerView2 view = GetActiveScreenView();
			// The selection is copied into a new ObservableCollection, so the delete receives a
			// snapshot taken before any vicon is removed.
			view.DeleteSelectedVicons(new ObservableCollection<IEditGalnera>(view.CurrentScreen.GetSelectedViscons()), true);
		}

		private void BringSelectedToFront()
		{
			ScreenDesignerView.GetSharedInstance().BringSelectedToFront();
		}

		/// <summary>
		/// The four resize commands differ only in the ResizeKind that the active screen's panel
		/// receives.
		/// </summary>
		private void MakeSelectedSameSize()
		{
			GetActiveScreenView().ResizeSelectedVicons(ResizeKind.SameSize);
		}

		private void MakeSelectedSameAngle()
		{
			GetActiveScreenView().ResizeSelectedVicons(ResizeKind.SameAngle);
		}

		private void StoreSelectedSizeReference()
		{
			GetActiveScreenView().ResizeSelectedVicons(ResizeKind.StoreReference);
		}

		private void ResizeSelectedToLast()
		{
			GetActiveScreenView().ResizeSelectedVicons(ResizeKind.ResizeToLast);
		}
	}
}
