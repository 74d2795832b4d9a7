/*
 * Restores archived project files, shows and hides ribbon categories, groups and functions
 * according to the license and the user's privileges, routes ribbon activations to command
 * handlers, and runs the main window's startup and shutdown steps. InitializeWindow builds the
 * ribbon through InitializeRibbon, which loads the function data and then subscribes
 * OnRibbonButtonActivated and OnMenuItemActivated, so every later activation flows into
 * DispatchFunction. The visibility methods nest (ApplyLicensedRibbon, ApplyRibbonVisibility,
 * SetPrimaryCategoryVisibility, SetSecondaryCategoryVisibility, ApplyCategoryVisibility), and each
 * outer layer sets its own category only after the inner layer has collapsed it. lockHandle is set
 * by AcquireInstanceLock and handed back in OnClosing, and the static cultureChangedHandler
 * delegate is updated with a lock-free retry loop.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System.IO;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Divelements.SandDock;
using System.Windows.Controls;
using System.Reflection;
using EVRELIO.WELDATEC.BririRio.ApplicationData;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application;
using Divelements.SandDock.Rendering;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Framework.PL.Security;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
namespace App.Shell
{
    public sealed partial class MainWindow2 : EVRELIO.WELDATEC.Controls.RibbonWindowBase
    {
        /// <summary>
        /// Strips the extension from projectName and looks for "&lt;name&gt;.zip" in directoryName.
        /// For example, directoryName "C:\p" and projectName "Line1.prj" give "C:\p\Line1.zip",
        /// which is unpacked into "C:\p\Line1". "C:\p\Line1\Line1.prj" is then copied to
        /// "C:\p\Line1.prj" and the unpack folder is removed. When no zip exists, nothing happens,
        /// and no exception is caught here.
        /// </summary>
        public static void RestoreFromArchiveFolder(string directoryName, string projectName)
        {
            string projectFileName = Path.GetFileNameWithoutExtension(projectName);
            string zipFileBasedProjectName1 = projectFileName + ".zip";
            string zipFileProjectName = Path.Combine(directoryName, zipFileBasedProjectName1);
            if (File.Exists(zipFileProjectName))
            {
                string loadPath = Path.Combine(directoryName, projectFileName);
                // The copy below expects the project file at the root of loadPath, under the same
                // name as projectName, so the archive must contain it there.
                ExtractArchive(zipFileProjectName, loadPath);

                // File.Copy is called without the overwrite flag, so it throws IOException if a
                // file with the project's name already exists in directoryName.
                File.Copy(Path.Combine(loadPath, projectName), Path.Combine(directoryName, projectName));
                // The recursive delete runs only after the copy, so of the unpacked contents only
                // the copied project file remains.
                Directory.Delete(loadPath, true);
            }
        }

        /// <summary>
        /// Deletes changedDirectory, with all its contents, only when the last segment of
        /// directoryName differs from projectName. For example, "C:\p\Old" with projectName "New"
        /// compares unequal, so changedDirectory is removed if it exists. The comparison is
        /// case-sensitive.
        /// </summary>
        public static void DeleteStaleDirectory(string directoryName, string changedDirectory, string projectName)
        {
            // Any failure, such as a locked file inside the directory, is logged under the
            // declaring type's namespace and swallowed, so callers never see an exception.
            try
            {
                if (String.Compare(Path.GetFileName(directoryName), projectName) != 0)
                {
                    if (Directory.Exists(changedDirectory))
                    {
                        Directory.Delete(changedDirectory, true);
                    }

                }

            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// First collapses a fixed set of six categories, then shows or collapses one category
        /// according to CanEnable, enables or disables every function in another category, and
        /// finally focuses the category it just handled.
        /// </summary>
        private void ApplyCategoryVisibility(Boolean CanEnable)
        {
            Visibility ioxVisibility = Visibility.Collapsed;
            ProductVersion? ceptProductVersion = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager.Instance.ProductVersion;
            if (CanEnable)
            {
                ioxVisibility = Visibility.Visible;
            }

            // The first two names in this list are the categories that
            // SetPrimaryCategoryVisibility and SetSecondaryCategoryVisibility set themselves.
            // Those callers must therefore call this method before setting them, or their setting
            // would be collapsed again here.
            List<string> functionCategoryNames = new List<string> { StringTable.jd(904703601), StringTable.jd(904702573), StringTable.jd(904703652), StringTable.jd(904703618), StringTable.jd(904703351), StringTable.jd(904703320) };

            // Collapsing happens before the single category below is made visible, so that
            // category ends up in the state CanEnable asks for.
            RibbonManager.Instance.ChangeFunctionCategoriesVisibilty(functionCategoryNames, Visibility.Collapsed);
            RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.jd(904703583), ioxVisibility);
            RibbonManager.Instance.EnableDisableAllFunctionsInCategory(StringTable.jd(904702971), CanEnable);

            List<string> additionalFunctions = new List<string>() {};
            RibbonManager.Instance.EnableDisableFunctions(additionalFunctions, CanEnable);
            // Focus is moved to the category whose visibility was just set from CanEnable.
            RibbonManager.Instance.FocusFunctionCategory(StringTable.jd(904703583));
        }

        /// <summary>
        /// Applies the inner category step, then shows or hides one more category from canEnable.
        /// </summary>
        private void SetSecondaryCategoryVisibility(bool canEnable)
        {
            Visibility ctVisibility = Visibility.Collapsed;
            if (canEnable)
            {
                ctVisibility = Visibility.Visible;
            }

            // Must come first because ApplyCategoryVisibility collapses the category that the next
            // line shows; swapping the two lines would always leave it collapsed.
            this.ApplyCategoryVisibility(canEnable);
            RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.jd(904702573), ctVisibility);
        }

        /// <summary>
        /// Sets the category chain first and the product-version groups after it.
        /// ApplyProductVersionRibbon only touches groups and functions, so it does not undo the
        /// category visibility.
        /// </summary>
        private void ApplyRibbonVisibility(bool canEnable)
        {
            SetPrimaryCategoryVisibility(canEnable);
            ApplyProductVersionRibbon();
        }

        /// <summary>
        /// Outermost category step. The inner chain collapses this category, and the next line then
        /// restores it according to canEnable.
        /// </summary>
        private void SetPrimaryCategoryVisibility(bool canEnable)
        {
            Visibility ctVisibility = Visibility.Collapsed;
            if (canEnable)
            {
                ctVisibility = Visibility.Visible;
            }

            this.SetSecondaryCategoryVisibility(canEnable);
            RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.jd(904703601), ctVisibility);
        }

        /// <summary>
        /// For the SiOStudio product version, nine ribbon groups are shown and enabled only when
        /// the current user holds Dependency_Management, and collapsed otherwise. For every other
        /// version they are collapsed.
        /// </summary>
        private void ApplyProductVersionRibbon()
        {
            List<string> functionCategoryNames = new List<string> { StringTable.jd(904706227), StringTable.jd(904704726), StringTable.jd(904704758), StringTable.jd(904704541), StringTable.jd(904704575), StringTable.jd(904702940), StringTable.jd(904704413), StringTable.jd(904704155), StringTable.jd(904702826) };
            List<string> lfunctionNames = new List<string>();

            ProductVersion? productVersionType = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager.Instance.ProductVersion;

            ProductName? productName = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager.Instance.ProductName;

            // Reading .Value throws InvalidOperationException when the license manager reports no
            // product version. ApplyLicensedRibbon checks HasValue before reaching here, but any
            // other caller must ensure a value is set.
            if (productVersionType.Value == ProductVersion.SiOStudio)
            {
                List<Privileges> currentprivileges = SecurityManager.Instance.GetCurrentUserPrivileges();
                Array valuesOfPrivileges = Enum.GetValues(typeof(Privileges));
                if (currentprivileges.Contains(Privileges.Dependency_Management))
                {
                    RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(functionCategoryNames, Visibility.Visible);
                    RibbonManager.Instance.EnableDisableGroupList(functionCategoryNames, true);
                    RibbonManager.Instance.EnableDisableFunctions(lfunctionNames, true);
                    RibbonManager.Instance.ChangeFunctionListControlVisibility(lfunctionNames, Visibility.Visible);
                }
                else
                {
                    RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(functionCategoryNames, Visibility.Collapsed);
                    RibbonManager.Instance.EnableDisableFunctions(lfunctionNames, false);
                    RibbonManager.Instance.ChangeFunctionListControlVisibility(lfunctionNames, Visibility.Collapsed);
                }
            }
            else
            {
                // Non-SiOStudio versions use ChangeGroupListControlVisibility rather than the
                // group-and-functions variant used in the SiOStudio branches.
                RibbonManager.Instance.ChangeGroupListControlVisibility(functionCategoryNames, Visibility.Collapsed);
                RibbonManager.Instance.EnableDisableFunctions(lfunctionNames, false);
                RibbonManager.Instance.ChangeFunctionListControlVisibility(lfunctionNames, Visibility.Collapsed);
            }
        }

        /// <summary>
        /// Acts only for SiOStudio. A null or any other version leaves the ribbon exactly as it
        /// was.
        /// </summary>
        private void ApplyLicensedRibbon(ProductVersion? productVersionType, bool canEnable)
        {
            if (productVersionType.HasValue && productVersionType.Value == ProductVersion.SiOStudio)
            {
                ApplyRibbonVisibility(canEnable);
            }
        }

        private bool IsFunctionBlocked(string aSelectedobject)
        {
            bool ft = false;
            return ft;
        }

        /// <summary>
        /// Shows the sessions list as a modal dialog owned by this window, so the call returns only
        /// when the list is closed.
        /// </summary>
        private void ShowUsersSessions()
        {
            Window sessionsWindow = new UsersSessionsList();
            sessionsWindow.Owner = this;
            sessionsWindow.ShowDialog();
        }

        /// <summary>
        /// The true argument selects export mode. The title passed to the constructor is then
        /// replaced by the Title set from a second localized key.
        /// </summary>
        private void ShowExportDialog()
        {
            string downloadWindowTitleText = LocalizationManager.GetString("EXPORT_USER_WINDOW_TITLE");
            Window s = new ImportExportWindow(true, downloadWindowTitleText);
            s.Owner = this;
            s.Title = LocalizationManager.GetString("EXPORT_USER_WINDOW_TITLE_TEXT");
            s.ShowDialog();
        }

        /// <summary>
        /// Opens the import dialog modally and runs the login flow again only when the dialog
        /// closes with a true result.
        /// </summary>
        private void ShowImportDialog()
        {
            bool g = true;
            string downloadWindowTitleText = LocalizationManager.GetString("IMPORT_USER_WINDOW_TITLE");
            Window p = new ImportExportWindow(false, downloadWindowTitleText);
            p.Owner = this;
            p.Title = LocalizationManager.GetString("IMPORT_USER_WINDOW_TITLE_TEXT");
            p.ShowDialog();

            Nullable<bool> importResult = p.DialogResult;

            // DialogResult is nullable; a cancelled dialog (false) or one closed without a result
            // (null) both compare unequal to true, so only an explicit success triggers the login
            // flow.
            if (importResult == g)
            {
                this.RunLoginFlow();
            }
        }

        private void ShowChangePasswordDialog()
        {
            Window passwordWindow = new ChangePasswordWindow();
            passwordWindow.Owner = this;
            passwordWindow.ShowDialog();
        }

        /// <summary>
        /// Adds cf to the static handler without a lock. Each pass takes a snapshot, builds the
        /// combined delegate, and installs it with CompareExchange only if the field still holds
        /// that snapshot; if another thread changed the field in between, the loop retries with the
        /// newer value. Combining with a null field simply yields cf.
        /// </summary>
        public static void AddSharedHandler(CultureChangedHandler cf)
        {
            CultureChangedHandler current = cultureChangedHandler;
            CultureChangedHandler tempEvnt;
            do
            {
                tempEvnt = current;
                CultureChangedHandler newhandler = (CultureChangedHandler)Delegate.Combine(tempEvnt, cf);
                current = System.Threading.Interlocked.CompareExchange(ref cultureChangedHandler, newhandler, tempEvnt);
            }
            while (!object.ReferenceEquals(current, tempEvnt));
        }

        /// <summary>
        /// Same compare-and-swap retry as AddSharedHandler, using Delegate.Remove. If cf is not
        /// subscribed the delegate stays unchanged, and removing the last handler leaves the field
        /// null.
        /// </summary>
        public static void RemoveSharedHandler(CultureChangedHandler cf)
        {
            CultureChangedHandler current = cultureChangedHandler;
            CultureChangedHandler tempEvnt;
            do
            {
                tempEvnt = current;
                CultureChangedHandler newhandler = (CultureChangedHandler)Delegate.Remove(tempEvnt, cf);
                current = System.Threading.Interlocked.CompareExchange(ref cultureChangedHandler, newhandler, tempEvnt);
            }
            while (!object.ReferenceEquals(current, tempEvnt));
        }

        private void AcquireInstanceLock()
        {
            // The returned value is kept in lockHandle and passed back to the same call in
            // OnClosing.
            lockHandle = SingleInstanceGuard.SetThreadExecutionState(2147483649u);
            // A zero result is treated as another instance already running, so this window closes
            // itself.
            if (lockHandle == 0)
            {
                Console.WriteLine("An instance of Screen Studio is already running.");

                this.Close();
            }
        }

        /// <summary>
        /// These accessor pairs read and write the stored ribbon button fields. In this file only
        /// the first, save and login setters are called, all from WireRibbonFunctions; the others
        /// stay as set elsewhere.
        /// </summary>
        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetFirstButton()
        {
            return firstButton;
        }

        public void SetFirstButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            firstButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetOpenButton()
        {
            return openButton;
        }

        public void SetOpenButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            openButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetSaveButton()
        {
            return saveButton;
        }

        public void SetSaveButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            saveButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetCompileButton()
        {
            return compileButton;
        }

        public void SetCompileButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            compileButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetFifthButton()
        {
            return fifthButton;
        }

        public void SetFifthButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            fifthButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetSixthButton()
        {
            return sixthButton;
        }

        public void SetSixthButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            sixthButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetLoginButton()
        {
            return loginButton;
        }

        public void SetLoginButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            loginButton = value;
        }

        public EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton GetEighthButton()
        {
            return eighthButton;
        }

        public void SetEighthButton(EVRELIO.WELDATEC.EVRELIORibbon.WELDATECRibbonButton value)
        {
            eighthButton = value;
        }

        /// <summary>
        /// Shows the unexpected-close message and closes the window only when the main window is
        /// not minimized. A minimized window gets no message and stays open.
        /// </summary>
        private void ShowExitConfirmation()
        {
            if (System.Windows.Application.Current.MainWindow.WindowState != WindowState.Minimized)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("APPLICATION_CLOSED_UNEXCEPTED_MSG"), LocalizationManager.GetString("APPLICATION_CLOSED_UNEXCEPTED_TITLE"), LocalizationManager.GetString("APPLICATION_CLOSED_UNEXCEPTED_SUB_MSG"), (EVRELIO.WELDATEC.Common.MessageBoxButtons)1, (EVRELIO.WELDATEC.Common.MessageBoxImage)16, System.Windows.Application.Current.MainWindow, (DefaultMessageBoxButton)3);
                this.Close();

            }
        }

        /// <summary>
        /// Errors go to CompilationLogGrid and warnings to ErrorLogGrid. The grids are bound to the
        /// log's own collections, so they follow any change those collections report.
        /// </summary>
        private void BindCompilationLogs()
        {
            this.CompilationLogGrid.ItemsSource = IfFaceCompilationLog.Instance.CompilationErrors;
            this.ErrorLogGrid.ItemsSource = IfFaceCompilationLog.Instance.CompilationWarnings;
        }

        /// <summary>
        /// The order matters here: the component name is set before the function data is loaded,
        /// and WireRibbonFunctions iterates RibbonManager.Functions, so it must run after
        /// LoadApplicationFunctionData has filled that collection. Strings are localized last, once
        /// all buttons exist.
        /// </summary>
        private void InitializeRibbon()
        {
            RibbonManager.Instance.ApplicationComponentName = ResourceIds.gf;
            RibbonManager.Instance.LoadApplicationFunctionData("EVRELIO.WELDATEC.BusinessComponent.PackageConfiguration.IPackageConfigurationManager");
            this.Ribbon = RibbonManager.Instance.RibbonControl;
            // Hides the exit button in the ribbon's application popup.
            Ribbon.ApplicationPopup.ShowExitButton = false;
            WireRibbonFunctions();
            RegisterHelpCommand();
            this.LocalizeRibbonStrings();
        }

        private void RegisterHelpCommand()
        {
            // The handler is attached to this window, so commands routed through the window reach
            // OnHelpExecuted.
            CommandManager.AddExecutedHandler(this, new ExecutedRoutedEventHandler(this.OnHelpExecuted));
        }

        /// <summary>
        /// Subscribes the activation handlers on each function's button and menu item, and stores
        /// three specific buttons by FunctionName. Calling this twice would subscribe twice, and
        /// each click would then be dispatched twice. If several buttons share a matched name, the
        /// last one enumerated is the one stored.
        /// </summary>
        private void WireRibbonFunctions()
        {
            foreach (WELDATECFunction function in RibbonManager.Instance.Functions.Values)
            {
                if (function.RibbonButton != null)
                {
                    function.RibbonButton.Activate += this.OnRibbonButtonActivated;
                }
                if (function.RibbonMenuItem != null)
                {
                    function.RibbonMenuItem.Activate += this.OnMenuItemActivated;
                }
                if (function.RibbonButton != null && string.Compare(function.RibbonButton.FunctionName, StringTable.jd(904701937)) == 0)
                {
                    this.SetFirstButton(function.RibbonButton);
                }

                if (function.RibbonButton != null && string.Compare(function.RibbonButton.FunctionName, StringTable.jd(904704878)) == 0)
                {
                    this.SetSaveButton(function.RibbonButton);
                }

                if (function.RibbonButton != null && string.Compare(function.RibbonButton.FunctionName, StringTable.jd(904705166)) == 0)
                {
                    this.SetLoginButton(function.RibbonButton);
                }
            }
        }

        /// <summary>
        /// Tries each command group in turn: theme, project, application, screen. The &amp;&amp;
        /// chain stops at the first handler that returns true, so a name claimed by the project
        /// handler never reaches the application or screen handlers.
        /// </summary>
        private void DispatchFunction(string functionName)
        {
            if (!this.RunThemeCommand(functionName) && !this.RunProjectCommand(functionName) && !this.RunApplicationCommand(functionName) && !this.RunScreenCommand(functionName))
            {
                this.IsFunctionBlocked(functionName);
            }
        }

        /// <summary>
        /// A null control is ignored, so callers may pass the result of a lookup that found
        /// nothing.
        /// </summary>
        private void AddContentControl(UserControl control)
        {
            if (control != null)
            {
                ContentGrid.Children.Add(control);
            }
        }

        /// <summary>
        /// Detaches OutputGroup from the bottom split, then applies the given visibility to both
        /// the bottom split and the document host, and sets the host's pinned state. Any exception
        /// is swallowed, so a layout that has already been changed leaves the panels as they are.
        /// InitializeWindow calls it with Collapsed and pinned.
        /// </summary>
        private void SetSidePanelVisibility(Visibility visibility, bool pinned)
        {
            try
            {
                DependencyObject parent = ErrorWindowGroup.Parent;

                BottomSplit.Children.Remove(OutputGroup);
                BottomSplit.Visibility = visibility;

                DocumentHost.Pinned = pinned;
                DocumentHost.Visibility = visibility;


            }
            catch (Exception)
            {
            }

        }

        private void HandleNoOp(bool enabled)
        {

        }

        /// <summary>
        /// Shows one category, shows and enables two group lists, then updates the culture
        /// function.
        /// </summary>
        private void ApplyInitialRibbonState2()
        {
            bool canEnable = false;
            canEnable = true;

            RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.jd(904702743), Visibility.Visible);

            List<string> navigatedFunctionCategoryNames = new List<string> { StringTable.jd(904706261), StringTable.jd(904703286) };

            ProductVersion? productVersionType = EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager.Instance.ProductVersion;
            if (!canEnable)
            {
                navigatedFunctionCategoryNames.Remove(StringTable.jd(904706077));
            }
            RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(navigatedFunctionCategoryNames, Visibility.Visible);
            RibbonManager.Instance.EnableDisableGroupList(navigatedFunctionCategoryNames, canEnable);

            UpdateCultureFunction();

            // Reading .Value throws InvalidOperationException when no product version is set, so
            // this method requires a licensed product version.
            ProductVersion currentProductVersion = productVersionType.Value;
        }

        /// <summary>
        /// Enables the culture function when WELDATECApplicationSettings.CurrentCulture differs
        /// from one fixed culture string and disables it when they match. The comparison is
        /// case-sensitive.
        /// </summary>
        private void UpdateCultureFunction()
        {
            if (String.Compare(WELDATECApplicationSettings.CurrentCulture, StringTable.jd(904706873)) != 0)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904701910));
            }
            else
            {
                RibbonManager.Instance.DisableFunction(StringTable.jd(904701910));
            }
        }

        /// <summary>
        /// Collapses one category, then applies privilege rules. One group is shown and enabled
        /// only with Dependency_Management, the two application-setting groups are always shown and
        /// enabled, and the function list follows Plug_In_Configuration.
        /// </summary>
        private void ApplyPrivilegeVisibility()
        {
            RibbonManager.Instance.ChangeFunctionCategoryVisibilty(StringTable.jd(904705204), Visibility.Collapsed);

            List<string> AppSettingGroupNames = new List<string> { StringTable.jd(904706286), StringTable.jd(904706049) };

            // Privileges are fetched again for each check rather than cached, so both checks
            // reflect the current user at the time of the call.
            if (SecurityManager.Instance.GetCurrentUserPrivileges().Contains(Privileges.Dependency_Management))
            {
                RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.jd(904704575), Visibility.Visible);
                RibbonManager.Instance.EnableGroupOnly(StringTable.jd(904704575));
            }
            else
            {
                RibbonManager.Instance.ChangeGroupAndFunctionsControlVisibility(StringTable.jd(904704575), Visibility.Collapsed);
            }

            RibbonManager.Instance.ChangeGroupListAndFunctionsControlVisibility(AppSettingGroupNames, Visibility.Visible);
            RibbonManager.Instance.ChangeFunctionVisiblity(StringTable.jd(904705228));
            RibbonManager.Instance.EnableDisableGroupList(AppSettingGroupNames, true);

            if (SecurityManager.Instance.GetCurrentUserPrivileges().Contains(Privileges.Plug_In_Configuration))
            {
                SetFunctionListVisible(true);
            }
            else
            {
                SetFunctionListVisible(false);
            }
        } 

        private void FocusMainWindow()
        {           
            System.Windows.Application.Current.MainWindow.Focus();
        }

        /// <summary>
        /// Returns true only for a remote desktop session on a Win32NT system whose version is
        /// exactly 5.1. Any other major or minor version, or a local session, returns false.
        /// </summary>
        private Boolean IsRemoteXpSession()
        {
            OperatingSystem osVersion = Environment.OSVersion;

            if (SystemParameters.IsRemoteSession &&
                (osVersion.Platform == PlatformID.Win32NT
                && osVersion.Version.Major == 5 && osVersion.Version.Minor == 1)) 
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the icon (skipped in the case reported by IsRemoteXpSession), the title and the
        /// ribbon, applies the theme and startup state, updates the status bar items and panels,
        /// and binds the logs. The Closing handler is subscribed last, and calling this method
        /// twice would subscribe it twice.
        /// </summary>
        public void InitializeWindow(bool initialize)
        {
            string iconPath = WELDATECApplicationSettings.GetPLImageFilePath("screen_studio", "mainAppIcon.ico");

            if (!IsRemoteXpSession())
            {
                this.Icon = System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(iconPath, UriKind.Absolute));
            }

            this.Title = LocalizationManager.GetString("TITLE_SIO_SCREEN_STUDIO");
            // The ribbon is built before the calls below that change function visibility, because
            // those calls work on the functions that InitializeRibbon loads.
            this.InitializeRibbon();
            Divelements.SandDock.Rendering.Office2007.Office2007ColorScheme colorScheme = Divelements.SandDock.Rendering.Office2007.Office2007ColorScheme.Blue;
            Themes.SetOffice2007Theme(colorScheme);
            this.ApplyStartupState();

            // The demo status item is made visible only during the trial period; otherwise it
            // keeps whatever visibility it already has.
            if (TrialManager.IsInTrialPeriod())
            {
                this.ProductStatusItem.StatusValue = LocalizationManager.GetString("DEMO");
                this.ProductStatusItem.Visibility = Visibility.Visible;
            }

            this.LicenseStatusItem.Visibility = Visibility.Visible;

            RibbonManager.Instance.ChangeFunctionControlVisibilty(StringTable.jd(904701313), Visibility.Visible);
            RibbonManager.Instance.EnableFunction(StringTable.jd(904701313));

            this.ApplyGroupToggle(true, true);
            this.SetSidePanelVisibility(Visibility.Collapsed, true);
            BindCompilationLogs();

            this.Closing += new CancelEventHandler(OnMainWindowClosing);
        }

        /// <summary>
        /// Deserializes the diagnostic logging config and sets the project status text from it. The
        /// status is DEBUG_MODE only when the global status is "Enable" and at least one of the
        /// service interface, Opcon or business component statuses is "Enable"; all comparisons are
        /// exact and case-sensitive. For example, a global "Disable" gives APPLICATION_READY even
        /// if all three sub-statuses are enabled.
        /// </summary>
        private void RefreshDiagnosticStatus()
        {
            string string_path = WELDATECApplicationSettings.GetWELDATECDiagnosticLogConfigFilePath();

            // The file is read on each call. A missing sub-section in the result would throw on
            // the property reads below, and nothing here catches it.
            DiagnosticLoggerConfig diag_log_config = (DiagnosticLoggerConfig)WELDATECSerializer.DeSerialize(typeof(DiagnosticLoggerConfig), string_path);

            if (diag_log_config.LoggingStatus == "Enable")
            {
                if (diag_log_config.ServiceInterface.LoggingStatus == "Enable" || diag_log_config.Opcon.LoggingStatus == "Enable" || diag_log_config.BusinessComponent.LoggingStatus == "Enable")
                {
                    ProjectStatusItem.StatusValue = "DEBUG_MODE";
                }
                else
                {
                    ProjectStatusItem.StatusValue = "APPLICATION_READY";
                }
            }
            else
            {
                ProjectStatusItem.StatusValue = "APPLICATION_READY";
            }

        }

        /// <summary>
        /// Loads the project configuration and, if it names an auto-start project, opens that
        /// project in HMI mode and loads its workspace. An id of 0, or a null configuration, means
        /// no auto-start.
        /// </summary>
        public void AutoStartProject()
        {
            ProjectManager.Instance.LoadProjectConfiguration();
            long autoStartProjectId = 0;

            if (ProjectManager.Instance.ProjectConfiguration != null)
            {
                autoStartProjectId = ProjectManager.Instance.ProjectConfiguration.AutoStartProjectId;
            }

            // The nullable comparison means a null product version also counts as not TRIAL and so
            // proceeds. A TRIAL version proceeds only while TrialManager.IsTrialValid() returns
            // true.
            if (autoStartProjectId != 0 && (EVRELIO.WELDATEC.Framework.PL.Controller.LicenseManager.Instance.ProductVersion != ProductVersion.TRIAL || TrialManager.IsTrialValid()))
            {
                ApplicationManager.Instance.IsHMIMode = true;
                ApplicationManager.Instance.IsHMIAtoStart = true;
                // CurrentProjectId must be set before OpenCurrentProject, which opens the current
                // project, and the workspace is loaded only after the project is open.
                ProjectManager.Instance.CurrentProjectId = autoStartProjectId;
                this.OpenCurrentProject();
                this.LoadWorkspace();
            }
        }

        /// <summary>
        /// Removes every window from the group unless the group is null or isBusy is set.
        /// </summary>
        public void ClearGroupWindows(WindowGroup windowGroup)
        {
            if (windowGroup != null && !isBusy)
            {
                // ToList takes a snapshot, so removing windows does not change the collection that
                // is being enumerated.
                foreach (DockableWindow window in windowGroup.Windows.ToList())
                {
                    windowGroup.Windows.Remove(window);
                }
            }
        }

        public void ShowScreenListWindow()
        {
            this.LeftSplit.Visibility = Visibility.Visible;
            this.ProjectDocument.Pinned = false;
            this.ProjectDocument.Open(WindowOpenMethod.OnScreen);
        }

        /// <summary>
        /// Each call creates a new editor that replaces the previous child of ProjectDocument2, so
        /// earlier editor state is not kept.
        /// </summary>
        public void ShowMessageEditor()
        {
            MessageEditorView messageEditor = new MessageEditorView();
            this.ProjectDocument2.Child = messageEditor;
            this.MiddleSplit.Visibility = Visibility.Visible;
            this.ProjectDocument2.Pinned = false;
            this.ProjectDocument2.Open(WindowOpenMethod.OnScreen);
        }

        public void PinScreenListWindow()
        {
            this.ProjectDocument.Pinned = true;
        }

        /// <summary>
        /// Warns only when the stored close status is Abnormal; any other status shows nothing.
        /// </summary>
        public void ShowUnexpectedCloseMessage()
        {
            if (RegistryUtility.GetApplicationCloseStatus() == ApplicationExitStatus.Abnormal)
            {
                EMDPMessageBox.ShowMessage(LocalizationManager.GetString("APP_ABNORMAL_STATUS_MSG"), LocalizationManager.GetString("APP_ABNORMAL_STATUS_TITLE"), LocalizationManager.GetString("APP_ABNORMAL_STATUS_SUB_MSG"), (EVRELIO.WELDATEC.Common.MessageBoxButtons)1, (EVRELIO.WELDATEC.Common.MessageBoxImage)48, System.Windows.Application.Current.MainWindow, (DefaultMessageBoxButton)3);
            }
        }

        /// <summary>
        /// Dispatches the menu item's FunctionName. Any exception is shown in a message box and
        /// logged as critical, so it does not propagate into the ribbon's event handling.
        /// </summary>
        private void OnMenuItemActivated(object sender, RoutedEventArgs eventArgs)
        {
            try
            {

                WELDATECRibbonMenuItem function = sender as WELDATECRibbonMenuItem;
                if (function != null)
                {
                    this.DispatchFunction(function.FunctionName);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                PlatformDiagnosticLogger.Instance.Logger.Critical("screen_studio", "Exception Message : " + ex.Message, ex.StackTrace);
            }
        }

        private void OnRibbonButtonActivated(object sender, RoutedEventArgs eventArgs)
        {
            try
            {
                WELDATECRibbonButton function = sender as WELDATECRibbonButton;
                // Unlike the menu item path, a button must also be enabled and visible before its
                // function is dispatched.
                if ((function != null) && function.IsEnabled && (function.Visibility == Visibility.Visible))
                {
                    this.DispatchFunction(function.FunctionName);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                PlatformDiagnosticLogger.Instance.Logger.Critical("screen_studio", "Exception Message : " + ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Marks the Help command as handled so it stops routing; no other command is affected.
        /// </summary>
        private void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Help)
            {
                e.Handled = true;
            }
        }

        private void OnHelpTopicRequested(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("Solution Explorer");
        }

        /// <summary>
        /// base.OnClosing raises the Closing event, so OnMainWindowClosing may already have set
        /// Cancel by the time it is checked here. lockHandle is passed back only when the close
        /// really goes ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (!e.Cancel)
                SingleInstanceGuard.SetThreadExecutionState(lockHandle);
        }

        /// <summary>
        /// Fills the screen list only when a screen configuration with a collection is loaded.
        /// Screens are sorted by UID and materialized with ToList, so later changes to the source
        /// do not show until the list is repopulated.
        /// </summary>
        private void PopulateScreenList(object sender, RoutedEventArgs e)
        {
            if (ProjectManager.Instance.ScreenConfiguration != null && ProjectManager.Instance.ScreenConfiguration.ScreenCollection != null)
            {
                ProjectList.ItemsSource = ScreenManager.Instance.GetScreens().OrderBy(screen => screen.UID).ToList();
            }
        }

        /// <summary>
        /// Refreshes only a list that was already populated. Setting ItemsSource to null first
        /// forces the control to rebind, and the new source is a deferred OrderBy query that is
        /// evaluated when the list enumerates it.
        /// </summary>
        private void RefreshScreenList()
        {
            if (ProjectList != null && ProjectList.ItemsSource != null)
            {
                ProjectList.ItemsSource = null;
                ProjectList.ItemsSource = ScreenManager.Instance.GetScreens().OrderBy(screen => screen.UID);
            }
        }

        private void RefreshProjectList()
        {
            if (DetailList != null && DetailList.ItemsSource != null)
            {
                DetailList.ItemsSource = null;
                DetailList.ItemsSource = ProjectManager.Instance.GetProjects().OrderBy(project => project.UID);
            }
        }

        /// <summary>
        /// Unlike RefreshProjectList, this rebinds unconditionally, so it also fills an empty list;
        /// a null DetailList would throw here.
        /// </summary>
        public void ResetProjectList()
        {
            DetailList.ItemsSource = null;
            DetailList.ItemsSource = ProjectManager.Instance.GetProjects().OrderBy(project => project.UID);
        }

        private void OnScreenListMouseUp(object sender, MouseButtonEventArgs e)
        {
            OpenSelectedScreen();
        }

        /// <summary>
        /// Opens the selected screen only when exactly one item is selected, it is a Screen, its
        /// ScreenId is still in the screen collection, and IsScreenOpenBlocked does not veto. Any
        /// exception, including a null screen configuration, is logged as critical and swallowed.
        /// </summary>
        private void OpenSelectedScreen()
        {
            try
            {
                if (ProjectList.SelectedItems.Count == 1)
                {
                    ListBox listBox = null;
                    listBox = ProjectList;
                    if (listBox != null)
                    {
                        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen selectedScreen = listBox.SelectedItem as EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen;

                        if (selectedScreen != null)
                        {
                            // Checking the collection by ScreenId stops a list item that was
                            // removed from the configuration after the list was bound from being
                            // opened.
                            if (ProjectManager.Instance.ScreenConfiguration.ScreenCollection.ContainsKey(selectedScreen.ScreenId))
                            {
                                if (!this.IsScreenOpenBlocked())
                                {
                                    OpenScreen(selectedScreen);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception c)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical("screen_studio", "Alteration in the Route of Program - " + c.Message, c.StackTrace);
            }
        }

        /// <summary>
        /// Tries ActivateOpenScreen first and calls OpenScreen only when that returns false. The
        /// result is whichever of the two calls succeeded last.
        /// </summary>
        public bool TryOpenScreen(EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen screen)
        {
            bool ft = false;
            if (!ft)
            {
                bool opened = this.ActivateOpenScreen(screen);
                if (!opened)
                {
                    ft = this.OpenScreen(screen);
                    return ft;
                }
                return opened;
            }
            return ft;
        }

        private void OnPlaceholderLoaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Clears the designer's configuration window, then, unless another instance is running,
        /// decides whether the close may continue. When another instance is running, Cancel is left
        /// untouched and the window closes without prompting.
        /// </summary>
        private void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            ScreenDesignerView.GetSharedInstance().ClearConfigurationWindow();

            if (!ApplicationManager.Instance.IsAnotherInstanceRunning)
            {
                // The result is preset to the same value that is later treated as confirmation, so
                // a disconnected service skips the prompt and goes straight to shutting down the
                // services.
                WELDATECMessageBoxResult result = (WELDATECMessageBoxResult)3;

                if (!ApplicationDataManager.Instance.IsServiceDisconnected)
                {
                    result = EMDPMessageBox.ShowMessage(LocalizationManager.GetString("ARE_YOU_CERTAIN_MSG"), this.Title, (EVRELIO.WELDATEC.Common.MessageBoxButtons)2, (EVRELIO.WELDATEC.Common.MessageBoxImage)32, this, (DefaultMessageBoxButton)4);
                }

                if (result == (WELDATECMessageBoxResult)3)
                {
                    // The value returned by CloseServices becomes Cancel, so a true result keeps
                    // the window open even though the user confirmed.
                    e.Cancel = CloseServices();
                }
                else
                {
                    // Any answer other than confirmation cancels the close.
                    e.Cancel = true;
                }
            }
        }
    }
}
