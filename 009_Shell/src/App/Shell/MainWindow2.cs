using System;
using System.Collections.Generic;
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
using EVRELIO.WELDATEC.Common.Entities;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Controller.Entities;
using EVRELIO.WELDATEC.Framework.PL.Controller.Entities.Attributes;
using EVRELIO.WELDATEC.Framework.PL.Controller.Entities.Attributes.Split;
using EVRELIO.WELDATEC.Framework.PL.Controller.Entities.Menu.Split;
using EVRELIO.WELDATEC.Framework.PL.Controller.EventArguments;
using EVRELIO.WELDATEC.Framework.PL.Controller.Interfaces;
using EVRELIO.WELDATEC.Framework.PL.Controller.Interfaces.Classes;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.PIVariableDatabase;
using EVRELIO.WELDATEC.Framework.PL.Controller.Services;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownload;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger.Splitted;
using EVRELIO.WELDATEC.Logger.Splitted.Menu;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.Common.Interfaces;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.ApplicationSetup.Splitted;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Pipe;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.PL.CommEngine;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Entities.NotificationManager;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.PL.Controller.Managers.ValidationManager.Splitted;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager.Common;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager.ValidationMessage;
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

		private const ProductName BaseProductName = (ProductName)0;
		private const ProductVersion BaseProductVersion = (ProductVersion)0;
		private const ProductVersion ExtendedProductVersion = (ProductVersion)2;
		private const Privileges ElevatedPrivilege = (Privileges)1;
		private const Privileges ExtendedGroupsPrivilege = (Privileges)10;
		private const Privileges FunctionListPrivilege = (Privileges)17;
		private const Privileges LicensedLayoutPrivilege = (Privileges)21;
		private const MessageBoxButtons NoCompiledScreensButtons = (MessageBoxButtons)1;
		private const EVRELIO.WELDATEC.Common.MessageBoxImage NoCompiledScreensImage = (EVRELIO.WELDATEC.Common.MessageBoxImage)16;
		private const DefaultMessageBoxButton NoCompiledScreensDefaultButton = (DefaultMessageBoxButton)3;
		private const ActionKind ActionKindZero = (ActionKind)0;
		private const ActionKind ActionKindOne = (ActionKind)1;
		private const ActionKind ActionKindTwo = (ActionKind)2;
		private const ActionKind ActionKindFour = (ActionKind)4;
		private const ActionScope ActionScopeZero = (ActionScope)0;
		private const ActionScope ActionScopeOne = (ActionScope)1;
		private const ActionScope ActionScopeTwo = (ActionScope)2;
		private const ActionScope ActionScopeFour = (ActionScope)4;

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
		internal DockSite DockHost;
		internal Grid ContentGrid;
		internal SplitContainer LeftSplit;
		internal DocumentWindow ProjectDocument;
		internal Expander ExplorerExpander;
		internal ListBox ProjectList;
		internal SplitContainer MiddleSplit;
		internal DocumentWindow ProjectDocument2;
		internal SplitContainer ErrorSplitter;
		internal DocumentWindow DetailDocument;
		internal ListBox DetailList;
		internal SplitContainer BottomSplit;
		internal WindowGroup OutputGroup;
		internal DocumentWindow LogDocument;
		internal TabControl DataTabs;
		internal TabItem CompilationTab;
		internal TextBlock CompilationHeader;
		internal DataGrid CompilationLogGrid;
		internal DataGridTextColumn ErrorCodeColumn;
		internal DataGridTextColumn ErrorMessageColumn;
		internal DataGridTextColumn ErrorScreenColumn;
		internal DataGridTextColumn ErrorLineColumn;
		internal DataGridTextColumn ErrorSeverityColumn;
		internal TabItem ErrorTab;
		internal TextBlock ErrorHeader;
		internal DataGrid ErrorLogGrid;
		internal DataGridTextColumn ErrorColumnOne;
		internal DataGridTextColumn ErrorColumnTwo;
		internal DataGridTextColumn ErrorColumnThree;
		internal DataGridTextColumn ErrorColumnFour;
		internal DataGridTextColumn ErrorColumnFive;
		internal WindowGroup ErrorWindowGroup;
		internal DocumentWindow DocumentHost;
		internal TextBlock StatusText;
		internal EMDPStatusBarItem ProjectStatusItem;
		internal EMDPStatusBarItem ProductStatusItem;
		internal EMDPStatusBarItem LicenseStatusItem;
		internal Control PlaceholderControl;
		private bool isInitialized;
		private string lastStatus = string.Empty;

		#endregion Fields 

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr windowHandle);

		public MainWindow2()
		{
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
			if (version == ExtendedProductVersion)
			{
				groups.Add(StringTable.Get(904702940));
			}
			RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(groups, Visibility.Visible);
			RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.Get(904702573), Visibility.Collapsed);
		}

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

		private void ApplyUserPrivileges()
		{
			Privileges[] allPrivileges = (Privileges[])Enum.GetValues(typeof(Privileges));
			List<Privileges> userPrivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
			SecurityManager.Instance.GetActiveUser();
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

		private void ApplyTrialRestrictions(bool isLicensed)
		{
			ProductName? productName = LicenseManager.Instance.ProductName;
			if (productName == BaseProductName && !isLicensed)
			{
				RibbonManager.Instance.DisableFunction(StringTable.Get(904702780));
			}
		}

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
			ApplyProjectRibbonState();
			RibbonManager.Instance.EnableGroup(StringTable.Get(904703104));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703142));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703203));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703174));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702826));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702810));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904703104));
			RibbonManager.Instance.EnableFunction(StringTable.Get(904703142));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703203));
			RibbonManager.Instance.DisableFunction(StringTable.Get(904703174));
			RibbonManager.Instance.EnableGroup(StringTable.Get(904702826));
			if (!TrialManager.IsInTrialPeriod())
			{
				RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.Get(904703286), Visibility.Collapsed);
			}
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904703298));
		}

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
			RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(categories, Visibility.Collapsed);
		}

		private bool ResolvePrivilegeFlag(bool flag, List<Privileges> privileges)
		{
			if (flag && !privileges.Contains(ElevatedPrivilege))
			{
				flag = false;
			}
			return flag;
		}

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
			if (!TrialManager.IsTrialValid() && productVersion == BaseProductVersion)
			{
				RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904702743));
				HideExplorerPanel();
				ProjectManager.Instance.LoadProjectConfiguration();
				return;
			}
			ApplyLicensedLayout(true);
			ShowProjectExplorer();
			ReloadProject();
			ApplyPrivilegeVisibility();
			RibbonManager.Instance.FocusFunctionCategory(StringTable.Get(904703261));
		}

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

		private bool RunMenuCommand(string command)
		{
			bool handled = false;
			if (command == StringTable.Get(904703970))
			{
				RunStartCommand(false);
				handled = true;
			}
			else if (command == StringTable.Get(904703748))
			{
				OpenScreenEditorDialog();
				handled = true;
			}
			else if (command == StringTable.Get(904703769))
			{
				RunProjectCommand();
				handled = true;
			}
			else if (command == StringTable.Get(904703794))
			{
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
				RunScreenCommand();
				handled = true;
			}
			else if (command == StringTable.Get(904700107))
			{
				RunEditCommand1();
			}
			else if (command == StringTable.Get(904700141))
			{
				RunEditCommand2();
			}
			else if (command == StringTable.Get(904699910))
			{
				RunEditCommand3();
			}
			else if (command == StringTable.Get(904699930))
			{
				RunEditCommand4();
			}
			else if (command == StringTable.Get(904699961))
			{
				RunEditCommand5();
			}
			else if (command == StringTable.Get(904699986))
			{
				RunEditCommand6();
			}
			else if (command == StringTable.Get(904700023))
			{
				RunEditCommand7();
			}
			else if (command == StringTable.Get(904700304))
			{
				RunEditCommand8();
			}
			else if (command == StringTable.Get(904700348))
			{
				RunEditCommand9();
			}
			else if (command == StringTable.Get(904700369))
			{
				RunEditCommand10();
			}
			else if (command == StringTable.Get(904700413))
			{
				RunEditCommand11();
			}
			else if (command == StringTable.Get(904700184))
			{
				OpenHelpDialog();
			}
			else if (command == StringTable.Get(904700223))
			{
				OpenOptionsDialog();
			}
			else if (command == StringTable.Get(904700242))
			{
				RunRoleTwo();
			}
			else if (command == StringTable.Get(904700287))
			{
				RunRoleZero();
			}
			else if (command == StringTable.Get(904700569))
			{
				RunRoleOne();
			}
			else if (command == StringTable.Get(904700613))
			{
				RunRoleFour();
			}
			else if (command == StringTable.Get(904700640))
			{
				RunDispatchZero();
			}
			else if (command == StringTable.Get(904700419))
			{
				RunDispatchTwo();
			}
			else if (command == StringTable.Get(904700463))
			{
				RunDispatchOne();
			}
			else if (command == StringTable.Get(904700491))
			{
				RunDispatchFour();
			}
			else if (command == StringTable.Get(904700534))
			{
				RunScreenPreview();
			}
			return handled;
		}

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

		private void RunDispatchOne()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKindOne);
		}

		private void RunDispatchTwo()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKindTwo);
		}

		private void RunDispatchZero()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraOperation(ActionKindZero);
		}

		private void RunRoleOne()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScopeOne);
		}

		private void RunRoleZero()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScopeZero);
		}

		private void RunRoleTwo()
		{
			ScreenDesignerView.GetSharedInstance().ApplyGalneraCommand(ActionScopeTwo);
		}

		private void RunRoleFour()
		{
			ScreenDesignerView.GetSharedInstance().DistributeHorizontally(ActionScopeFour);
		}

		private void RunDispatchFour()
		{
			ScreenDesignerView.GetSharedInstance().DistributeVertically(ActionKindFour);
		}

		private void CompileAllScreens()
		{
			CommitAllScreens();
			StatusText.Text = LocalizationManager.GetString(StringTable.Get(904700830));
			List<Screen> screens = GetOpenScreens();
			if (ScreenCompilationManager.Instance.Compile(screens))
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

		private void OpenHelpDialog()
		{
			Window dialog = new ScreenImportWindow2();
			dialog.Owner = this;
			dialog.ShowDialog();
		}

		private void OpenOptionsDialog()
		{
			Window dialog = new ScreenImportWindow();
			dialog.Owner = this;
			dialog.ShowDialog();
		}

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
	}
}
