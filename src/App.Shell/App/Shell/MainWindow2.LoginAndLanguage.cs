/*
 * Ribbon and menu state of the main window: login flows that enable or disable ribbon categories
 * and groups by the user's privileges, culture changes that reload the language file and retext
 * every label, ribbon function switches grouped by editing action, and access to the screens open
 * in the screen designer. Ribbon names and localization keys come from StringTable.jd by number,
 * so each switch is an EnableFunction or DisableFunction call on the same looked-up name.
 * GetCurrentControl takes ContentGrid's first child as the current control; culture changes and
 * the login flow unload it through ISNETUserControl.Unload, which can refuse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Security;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.EVRELIORibbon;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
    public sealed partial class MainWindow2 : RibbonWindowBase
    {
        public bool PropagateMasterBackground(Screen masterScreen)
        {
            // Returns true when no screen changed. Each open screen whose name differs from the
            // master's and that uses the master background is marked uncompiled and saved.
            // Example: master Main with open screens Main, A (uses it) and B (doesn't) saves only
            // A and returns false.
            bool unchanged = true;
            GetScreenPanels();
            foreach (Screen openScreen in GetOpenScreens())
            {
                if (!masterScreen.Name.Equals(openScreen.Name) && openScreen.ShouldUseMasterBackground)
                {
                    openScreen.IsCompiled = false;
                    SaveScreenAndRename(openScreen, masterScreen.Name);
                    unchanged = false;
                }
            }
            return unchanged;
        }

        private void SaveScreenAndRename(Screen screen, string masterName)
        {
            // The screen is saved to the current project before the designer reselects it by the
            // master's name and its own name and the view is refreshed.
            ScreenManager.Instance.SaveScreen(screen, ProjectManager.Instance.CurrentProjectId);
            ScreenDesignerView.GetSharedInstance().SelectScreenByTag(masterName, screen.Name);
            RefreshScreen(screen);
        }

        public List<string> GetWindowTags()
        {
            List<string> tags = new List<string>();
            UserControl currentControl = GetCurrentControl();
            if (currentControl is ScreenDesignerView)
            {
                foreach (Divelements.SandDock.DockableWindow window in ((ScreenDesignerView)currentControl).DocumentWindowGroup.Windows)
                {
                    // Windows with an empty title are skipped; each other window's Tag must be
                    // non-null, as its text is added.
                    if (window.Title != string.Empty)
                    {
                        tags.Add(window.Tag.ToString());
                    }
                }
            }
            return tags;
        }

        public List<ScreenDesignerView2> GetScreenPanels()
        {
            List<ScreenDesignerView2> panels = new List<ScreenDesignerView2>();
            UserControl currentControl = GetCurrentControl();
            if (currentControl is ScreenDesignerView)
            {
                foreach (Divelements.SandDock.DockableWindow window in ((ScreenDesignerView)currentControl).DocumentWindowGroup.Windows)
                {
                    // A window whose child is not a ScreenDesignerView2 adds null to the list.
                    panels.Add(window.Child as ScreenDesignerView2);
                }
            }
            return panels;
        }

        public List<Screen> GetOpenScreens()
        {
            List<Screen> screens = new List<Screen>();
            UserControl currentControl = GetCurrentControl();
            if (currentControl is ScreenDesignerView)
            {
                foreach (Divelements.SandDock.DockableWindow window in ((ScreenDesignerView)currentControl).DocumentWindowGroup.Windows)
                {
                    // Each window's child must be a ScreenDesignerView2, since its current screen
                    // is read without a null check.
                    screens.Add((window.Child as ScreenDesignerView2).CurrentScreen);
                }
            }
            return screens;
        }

        private void OpenCompileDialog()
        {
            // With a current control the dialog lists the designer windows' tags (an empty list
            // unless it is a ScreenDesignerView); without one, null makes ItemSelectionWindow list
            // every screen name of the project.
            if (GetCurrentControl() != null)
            {
                Window selectionWindow = new ItemSelectionWindow(GetWindowTags());
                selectionWindow.Owner = Application.Current.MainWindow;
                selectionWindow.ShowDialog();
            }
            else
            {
                Window selectionWindow = new ItemSelectionWindow((List<string>)null);
                selectionWindow.Owner = Application.Current.MainWindow;
                selectionWindow.ShowDialog();
            }
            // The compile configuration is created after the dialog closes, whatever its result.
            EVRELIO.FENDETEC.FendeTecFramework.PL.Controller.ScreenCompilationManager.Instance.CreateCompileScreenConfiguration();
        }

        public void SetUndoEnabled(bool enabled)
        {
            if (enabled)
            {
                // Each switch looks up a ribbon function name in StringTable by its number; the
                // early return keeps enabling and disabling exclusive.
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700107));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700107));
        }

        public void SetCutEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904699910));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904699910));
        }

        public void SetRedoEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700141));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700141));
        }

        public void SetCopyEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904699930));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904699930));
        }

        public void SetPasteEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904699961));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904699961));
        }

        public void SetDeleteEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904699986));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904699986));
        }

        public void SetBringToFrontEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700023));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700023));
        }

        public void SetResizeToLastEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700413));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700413));
        }

        public void SetSameSizeEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700304));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700304));
        }

        public void SetSameAngleEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700348));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700348));
        }

        public void SetStoreSizeReferenceEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700369));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700369));
        }

        public void SetHorizontalAlignEnabled(bool enabled)
        {
            if (enabled)
            {
                // Name 904700613 is shared with SetCenteringEnabled, so whichever of the two runs
                // last decides that function's state.
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700242));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700287));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700569));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700613));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700242));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700287));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700569));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700613));
        }

        public void SetCenteringEnabled(bool enabled)
        {
            if (enabled)
            {
                // Name 904700491 is shared with SetVerticalAlignEnabled and 904700613 with
                // SetHorizontalAlignEnabled.
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700491));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700613));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700491));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700613));
        }

        public void SetVerticalAlignEnabled(bool enabled)
        {
            if (enabled)
            {
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700640));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700419));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700463));
                RibbonManager.Instance.EnableFunction(StringTable.jd(904700491));
                return;
            }
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700640));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700419));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700463));
            RibbonManager.Instance.DisableFunction(StringTable.jd(904700491));
        }

        public void DisableEditFunctions()
        {
            // Every switch is turned off; SetCenteringEnabled is not called, but both its names
            // are disabled through the horizontal and vertical align calls.
            SetUndoEnabled(false);
            SetCutEnabled(false);
            SetRedoEnabled(false);
            SetCopyEnabled(false);
            SetPasteEnabled(false);
            SetDeleteEnabled(false);
            SetBringToFrontEnabled(false);
            SetResizeToLastEnabled(false);
            SetSameSizeEnabled(false);
            SetSameAngleEnabled(false);
            SetStoreSizeReferenceEnabled(false);
            SetHorizontalAlignEnabled(false);
            SetVerticalAlignEnabled(false);
        }

        public void EnablePasteOnly()
        {
            // Same sequence as DisableEditFunctions except that paste is turned on.
            SetUndoEnabled(false);
            SetCutEnabled(false);
            SetRedoEnabled(false);
            SetCopyEnabled(false);
            SetPasteEnabled(true);
            SetDeleteEnabled(false);
            SetBringToFrontEnabled(false);
            SetResizeToLastEnabled(false);
            SetSameSizeEnabled(false);
            SetSameAngleEnabled(false);
            SetStoreSizeReferenceEnabled(false);
            SetHorizontalAlignEnabled(false);
            SetVerticalAlignEnabled(false);
        }

        private bool RunApplicationCommand(string command)
        {
            bool handled = false;
            // The command is compared with StringTable entries in this order and only the first
            // match runs; a command matching none does nothing.
            if (command == StringTable.jd(904701873))
            {
                ChangeLanguage();
            }
            else if (command == StringTable.jd(904701910))
            {
                ResetToDefaultCulture();
            }
            else if (command == StringTable.jd(904701937))
            {
                ShowLicenseDialog();
            }
            else if (command == StringTable.jd(904701313))
            {
                ShowOptionsWindow();
            }
            else if (command == StringTable.jd(904701719))
            {
                ShowAboutWindow();
            }
            return handled;
        }

        private void ShowAboutWindow()
        {
            Window aboutWindow = new AboutWindow();
            // Owned by the main window, so the modal dialog stays in front of it.
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        private bool TryUnloadCurrentControl()
        {
            // Returns true when the control refuses to go; ContentGrid is cleared only after
            // Unload returns false. An empty grid or a child that is not an ISNETUserControl
            // returns false and leaves the grid as it is.
            bool cancelled = false;
            if (ContentGrid.Children.Count > 0)
            {
                ISNETUserControl control = GetCurrentControl() as ISNETUserControl;
                if (control != null)
                {
                    cancelled = control.Unload();
                    if (!cancelled)
                    {
                        control = null;
                        ContentGrid.Children.Clear();
                    }
                }
            }
            return cancelled;
        }

        private void RefreshContent()
        {
            UnloadCurrentContent();
        }

        private void EmptyHandlerOne()
        {
        }

        private void ShowOptionsWindow()
        {
            Window optionsWindow = new OptionsWindow();
            optionsWindow.Owner = Application.Current.MainWindow;
            optionsWindow.ShowDialog();
        }

        private void EmptyHandlerTwo()
        {
        }

        private void EmptyHandlerThree()
        {
        }

        private void ShowSaveFileDialog()
        {
            new SaveFileDialog { DefaultExt = StringTable.jd(904701738), Filter = StringTable.jd(904701756) }.ShowDialog();
        }

        private void OnLongValueReserved(long value)
        {
        }

        private void InitializeForProduct(string title)
        {
            // ProductName is read before the setup calls; a null value compares unequal to 0, so
            // it goes on to the privilege check.
            ProductName? productName = LicenseManager.Instance.ProductName;
            Title = title;
            LoadProjectList();
            HideExplorerPanel();
            ApplyUserPrivileges();
            ApplyInitialRibbonState2();
            SetSidePanelVisibility(Visibility.Visible, false);
            HideExplorerPanel();
            ApplyLocalizedText();
            ApplyEditModeFunctions(true);
            OnAfterUnload();
            // Privileges are read after ApplyUserPrivileges and the ribbon setup have run.
            List<Privileges> privileges = SecurityManager.Instance.GetCurrentUserPrivileges();
            if (productName == (ProductName)0)
            {
                FocusSecurityCategory();
                return;
            }
            // The licensed category gets focus only when the user holds neither privilege 7 nor
            // privilege 8.
            if (!privileges.Contains((Privileges)7) && !privileges.Contains((Privileges)8))
            {
                FocusLicensedCategory();
            }
        }

        private void LocalizeContextMenu()
        {
            // FindResource throws when the key is missing; the as check only guards a resource of
            // another type, and items 0 and 1 must be MenuItems.
            ContextMenu contextMenu = FindResource(StringTable.jd(904701781)) as ContextMenu;
            if (contextMenu != null)
            {
                (contextMenu.Items[0] as MenuItem).Header = LocalizationManager.GetString(StringTable.jd(904701796));
                (contextMenu.Items[1] as MenuItem).Header = LocalizationManager.GetString(StringTable.jd(904701801));
            }
        }

        private void LoadScreenList()
        {
            // Screens are sorted by Name through the cached selector and the sorted copy is bound;
            // RefreshScreenList is then hooked to later collection changes.
            List<Screen> screens = ScreenManager.Instance.GetScreens().OrderBy(DelegateCache.ScreenNameSelector ?? (DelegateCache.ScreenNameSelector = new Func<Screen, string>(DelegateCache.Instance.GetName))).ToList();
            ProjectList.ItemsSource = screens;
            ScreenManager.Instance.ScreenCollectionChanged += new ScreenManager.ScreenCollectionChangedEventHandler(RefreshScreenList);
        }

        private void LoadProjectList()
        {
            // Projects are sorted by ProjectName the same way into DetailList, with
            // RefreshProjectList hooked to later changes.
            DetailList.ItemsSource = ProjectManager.Instance.GetProjects().OrderBy(DelegateCache.ProjectNameSelector ?? (DelegateCache.ProjectNameSelector = new Func<Project, string>(DelegateCache.Instance.GetName))).ToList();
            ProjectManager.Instance.ProjectCollectionChanged += new ProjectManager.ProjectCollectionChangedEventHandler(RefreshProjectList);
        }

        public void RunLoginFlow()
        {
            // If the current control refuses to unload the flow stops: no project is closed, no
            // one is logged out and no login window opens.
            bool unloadCancelled = UnloadCurrentControl();
            if (!unloadCancelled && EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application.ApplicationManager.Instance.IsHMIMode)
            {
                // In HMI mode the project is closed before the logout.
                CloseProject();
            }
            if (!unloadCancelled)
            {
                // The logout comes before the login window, so a cancelled login leaves the
                // previous user logged out.
                SecurityManager.Instance.Logout();
                Window loginWindow = new LoginWindow();
                loginWindow.Owner = this;
                loginWindow.ShowInTaskbar = false;
                // These category names are used only on the cancelled path, to disable all their
                // functions.
                List<string> categories = new List<string>
                {
                    StringTable.jd(904702971), StringTable.jd(904703601), StringTable.jd(904703583), StringTable.jd(904702573), StringTable.jd(904702743),
                    StringTable.jd(904703652), StringTable.jd(904702504), StringTable.jd(904703481), StringTable.jd(904703298), StringTable.jd(904703261)
                };
                loginWindow.ShowDialog();
                // A login window closed without OK gives DialogResult false: the categories and
                // menu items are disabled, the side panel, screen list and explorer collapsed, and
                // the logged-out groups shown.
                if (loginWindow.DialogResult == false)
                {
                    RibbonManager.Instance.EnableDisableAllFunctionsInCategoryList(categories, false);
                    RibbonManager.Instance.EnableDisableMenuItems(false);
                    SetSidePanelVisibility(Visibility.Collapsed, true);
                    OnBeforeUnload();
                    CollapseScreenList();
                    HideExplorerPanel();
                    HideExplorerPanel();
                    ShowLoggedOutGroups();
                    return;
                }
                // After a login the startup state is applied, the side panel shown, OnAfterUnload
                // run, then the side panel collapsed and the user groups hidden.
                ApplyStartupState();
                SetSidePanelVisibility(Visibility.Visible, false);
                OnAfterUnload();
                SetSidePanelVisibility(Visibility.Collapsed, true);
                HideUserGroups();
            }
        }

        private void ApplyLoginPrivileges()
        {
            Window loginWindow = new LoginWindow();
            loginWindow.Owner = Application.Current.MainWindow;
            loginWindow.ShowInTaskbar = false;
            // Unlike RunLoginFlow, the current control is not unloaded, and the logout happens
            // after the window is created, just before it is shown.
            SecurityManager.Instance.Logout();
            loginWindow.ShowDialog();
            List<string> categories = new List<string> { StringTable.jd(904703652), StringTable.jd(904703618) };
            // Privileges are read after the dialog, so they are those of whoever is logged in when
            // it closes.
            List<Privileges> privileges = SecurityManager.Instance.GetCurrentUserPrivileges();
            // The list holds two categories always, plus one for privilege 10 and one for
            // privilege 18; the same list is enabled on success and disabled on failure.
            if (privileges.Contains((Privileges)10))
            {
                categories.Add(StringTable.jd(904703351));
            }
            if (privileges.Contains((Privileges)18))
            {
                categories.Add(StringTable.jd(904703320));
            }
            if (loginWindow.DialogResult == true)
            {
                HideUserGroups();
                // Privilege 6 gives ApplyPrivilegedGroups(true, true) after a login and (true,
                // false) after a cancel; without it both paths pass (false, false).
                if (privileges.Contains((Privileges)6))
                {
                    ApplyPrivilegedGroups(true, true);
                }
                else
                {
                    ApplyPrivilegedGroups(false, false);
                }
                RibbonManager.Instance.EnableDisableFunctionCategories(categories, true);
                SetSidePanelVisibility(Visibility.Visible, false);
                OnAfterUnload();
                return;
            }
            RibbonManager.Instance.EnableDisableFunctionCategories(categories, false);
            ShowLoggedOutGroups();
            if (privileges.Contains((Privileges)6))
            {
                ApplyPrivilegedGroups(true, false);
            }
            else
            {
                ApplyPrivilegedGroups(false, false);
            }
            SetSidePanelVisibility(Visibility.Collapsed, true);
            OnBeforeUnload();
        }

        private void HideUserGroups()
        {
            // This and ShowLoggedOutGroups both collapse the first group; they differ only in the
            // second, which this collapses and the other shows.
            RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.jd(904706077), Visibility.Collapsed);
            RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.jd(904706102), Visibility.Collapsed);
        }

        private void ShowLoggedOutGroups()
        {
            RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.jd(904706077), Visibility.Collapsed);
            RibbonManager.Instance.ChangeGroupControlVisibility(StringTable.jd(904706102), Visibility.Visible);
        }

        private void CollapseScreenList()
        {
            LeftSplit.Visibility = Visibility.Collapsed;
            // The panel is pinned before it is closed.
            ProjectDocument.Pinned = true;
            ProjectDocument.Close();
        }

        private void CollapseProjectList()
        {
            // Unlike CollapseScreenList, the project panel is pinned but not closed.
            MiddleSplit.Visibility = Visibility.Collapsed;
            ProjectDocument2.Pinned = true;
        }

        private void ChangeLanguage()
        {
            Window languageWindow = new LanguageSelectionWindow();
            languageWindow.Owner = this;
            languageWindow.ShowDialog();
            // Only OK applies the new culture; UpdateCultureFunction runs either way.
            if (languageWindow.DialogResult == true)
            {
                string culture = WELDATECApplicationSettings.CurrentCulture;
                // The culture name is read back from the settings; new CultureInfo throws
                // CultureNotFoundException for a name it does not know.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                // The project configuration's culture is set only when one is loaded, but
                // SaveProjectConfigurationFile runs in both cases.
                if (ProjectManager.Instance.ProjectConfiguration != null)
                {
                    ProjectManager.Instance.ProjectConfiguration.CurrentCulture = culture;
                }
                // After the language file switches, help topics, the saved configuration and
                // ribbon names follow in this order.
                LocalizationManager.ResourceFile = WELDATECApplicationSettings.GetPLLanguageFile(ResourceIds.gf);
                WELDATECHelpProvider.Initialize();
                ProjectManager.Instance.SaveProjectConfigurationFile();
                RibbonManager.Instance.RenameRibbonData();
                // If the control refuses to unload it stays in place and the remaining steps still
                // run.
                UnloadCurrentControl();
                // Subscribers run before ApplyLocalizedText retexts the main window itself.
                if (cultureChangedHandler != null)
                {
                    cultureChangedHandler.Invoke();
                }
                ApplyLocalizedText();
            }
            UpdateCultureFunction();
        }

        private void ApplyLocalizedText()
        {
            // Several labels share one key, e.g. ErrorMessageColumn and ErrorColumnOne both use
            // 904706313, and ProjectDocument and ExplorerExpander both use 904706139.
            Title = LocalizationManager.GetString(StringTable.jd(904702669));
            // Only this menu's first item is retexted, with the same key LocalizeContextMenu gives
            // its own first item.
            ContextMenu contextMenu = FindResource(StringTable.jd(904706120)) as ContextMenu;
            if (contextMenu != null)
            {
                (contextMenu.Items[0] as MenuItem).Header = LocalizationManager.GetString(StringTable.jd(904701796));
            }
            EmptyLayoutHook();
            EmptyTitleHook();
            LocalizeRibbonStrings();
            ProjectDocument.Title = LocalizationManager.GetString(StringTable.jd(904706139));
            ProjectDocument2.Title = LocalizationManager.GetString(StringTable.jd(904706163));
            ExplorerExpander.Header = LocalizationManager.GetString(StringTable.jd(904706139));
            DocumentHost.Title = LocalizationManager.GetString(StringTable.jd(904706452));
            DetailDocument.Title = LocalizationManager.GetString(StringTable.jd(904706475));
            CompilationHeader.Text = LocalizationManager.GetString(StringTable.jd(904706498));
            LogDocument.TabText = LocalizationManager.GetString(StringTable.jd(904706527));
            LogDocument.Title = LocalizationManager.GetString(StringTable.jd(904706527));
            ErrorCodeColumn.Header = LocalizationManager.GetString(StringTable.jd(904706556));
            ErrorMessageColumn.Header = LocalizationManager.GetString(StringTable.jd(904706313));
            ErrorScreenColumn.Header = LocalizationManager.GetString(StringTable.jd(904706330));
            ErrorLineColumn.Header = LocalizationManager.GetString(StringTable.jd(904706358));
            ErrorSeverityColumn.Header = LocalizationManager.GetString(StringTable.jd(904706370));
            ErrorHeader.Text = LocalizationManager.GetString(StringTable.jd(904706398));
            ErrorColumnOne.Header = LocalizationManager.GetString(StringTable.jd(904706313));
            ErrorColumnTwo.Header = LocalizationManager.GetString(StringTable.jd(904706556));
            ErrorColumnThree.Header = LocalizationManager.GetString(StringTable.jd(904706330));
            ErrorColumnFour.Header = LocalizationManager.GetString(StringTable.jd(904706358));
            ErrorColumnFive.Header = LocalizationManager.GetString(StringTable.jd(904706370));
            // StatusText keeps its own localization key in Tag; a Tag that is not a string passes
            // null to GetString.
            StatusText.Text = LocalizationManager.GetString(StatusText.Tag as string);
            ProductStatusItem.StatusValue = LocalizationManager.GetString(StringTable.jd(904706421));
        }

        private void EmptyTitleHook()
        {
        }

        private void LocalizeRibbonStrings()
        {
            // The ribbon's built-in tooltips and menu texts are set first, then the application
            // popup's texts, then DockLayoutHelper retexts the dock site.
            base.Ribbon.LanguageStrings.AddToQuickAccessToolBar = LocalizationManager.GetString(StringTable.jd(904706689));
            base.Ribbon.LanguageStrings.CloseToolTip = LocalizationManager.GetString(StringTable.jd(904706727));
            base.Ribbon.LanguageStrings.CustomizeQuickAccessToolBar = LocalizationManager.GetString(StringTable.jd(904706736));
            base.Ribbon.LanguageStrings.ExpandTheRibbonToolTip = LocalizationManager.GetString(StringTable.jd(904706770));
            base.Ribbon.LanguageStrings.MaximizeToolTip = LocalizationManager.GetString(StringTable.jd(904706801));
            base.Ribbon.LanguageStrings.MinimizeTheRibbon = LocalizationManager.GetString(StringTable.jd(904706575));
            base.Ribbon.LanguageStrings.MinimizeTheRibbonToolTip = LocalizationManager.GetString(StringTable.jd(904706599));
            base.Ribbon.LanguageStrings.MinimizeToolTip = LocalizationManager.GetString(StringTable.jd(904706628));
            base.Ribbon.LanguageStrings.RemoveFromQuickAccessToolBar = LocalizationManager.GetString(StringTable.jd(904706642));
            base.Ribbon.LanguageStrings.RestoreToolTip = LocalizationManager.GetString(StringTable.jd(904706687));
            base.Ribbon.LanguageStrings.ShowAboveTheRibbon = LocalizationManager.GetString(StringTable.jd(904706954));
            base.Ribbon.LanguageStrings.ShowBelowTheRibbon = LocalizationManager.GetString(StringTable.jd(904706989));
            base.Ribbon.LanguageStrings.ShowQuickAccessToolBarAboveTheRibbon = LocalizationManager.GetString(StringTable.jd(904707012));
            base.Ribbon.LanguageStrings.ShowQuickAccessToolBarBelowTheRibbon = LocalizationManager.GetString(StringTable.jd(904707049));
            base.Ribbon.ApplicationPopup.ExitText = LocalizationManager.GetString(StringTable.jd(904706834));
            base.Ribbon.ApplicationPopup.RecentDocumentsText = LocalizationManager.GetString(StringTable.jd(904706855));
            DockLayoutHelper.LocalizeDockSite(DockHost);
        }

        private void EmptyLayoutHook()
        {
        }

        private UserControl GetCurrentControl()
        {
            // Returns the first child of ContentGrid as a UserControl, or null when the grid is
            // empty or the child is of another type.
            UserControl control = null;
            if (ContentGrid.Children.Count > 0)
            {
                control = ContentGrid.Children[0] as UserControl;
            }
            return control;
        }

        private bool UnloadCurrentControl()
        {
            bool cancelled = false;
            // Same as TryUnloadCurrentControl without the child count check, which
            // GetCurrentControl already covers by returning null for an empty grid.
            ISNETUserControl control = GetCurrentControl() as ISNETUserControl;
            if (control != null)
            {
                cancelled = control.Unload();
                if (!cancelled)
                {
                    control = null;
                    ContentGrid.Children.Clear();
                }
            }
            return cancelled;
        }

        private void ResetToDefaultCulture()
        {
            // The default culture is written into the settings and read back, and the steps of
            // ChangeLanguage follow without a dialog.
            WELDATECApplicationSettings.CurrentCulture = StringTable.jd(904706873);
            string culture = WELDATECApplicationSettings.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            LocalizationManager.ResourceFile = WELDATECApplicationSettings.GetPLLanguageFile(ResourceIds.gf);
            WELDATECHelpProvider.Initialize();
            if (ProjectManager.Instance.ProjectConfiguration != null)
            {
                ProjectManager.Instance.ProjectConfiguration.CurrentCulture = culture;
            }
            ProjectManager.Instance.SaveProjectConfigurationFile();
            // Here the control is unloaded before the ribbon is renamed, the reverse of
            // ChangeLanguage's order.
            UnloadCurrentControl();
            RibbonManager.Instance.RenameRibbonData();
            // This disables the same ribbon function RunApplicationCommand maps to
            // ResetToDefaultCulture, so it stays off until something enables it again.
            RibbonManager.Instance.DisableFunction(StringTable.jd(904701910));
            if (cultureChangedHandler != null)
            {
                cultureChangedHandler.Invoke();
            }
            ApplyLocalizedText();
        }

        private void RefreshMainView()
        {
            ApplyUserPrivileges();
            ApplyInitialRibbonState2();
            Title = LocalizationManager.GetString(StringTable.jd(904702669));
            ApplyLocalizedText();
        }

        private void ClearFunctionSelection()
        {
            List<string> functions = new List<string>();
            // An empty list is passed with true, so EnableDisableFunctions gets no function names.
            RibbonManager.Instance.EnableDisableFunctions(functions, true);
        }

        private void ShowLicenseDialog()
        {
            try
            {
                Window licenseWindow = new LicenseActivationWindow();
                licenseWindow.Owner = this;
                licenseWindow.ShowDialog();
                // On OK the first button's text and tooltip take one localized string, version 2
                // collapses the product status and applies its ribbon, and every version gets the
                // startup state.
                if (licenseWindow.DialogResult == true)
                {
                    GetFirstButton().Text = LocalizationManager.GetString(StringTable.jd(904706893));
                    GetFirstButton().ToolTip = LocalizationManager.GetString(StringTable.jd(904706893));
                    ProductVersion? productVersion = LicenseManager.Instance.ProductVersion;
                    // Value throws InvalidOperationException when ProductVersion has no value; the
                    // catch logs it like any other failure.
                    if (productVersion.Value == (ProductVersion)2)
                    {
                        ProductStatusItem.Visibility = Visibility.Collapsed;
                        ApplyProductVersionRibbon();
                    }
                    ApplyStartupState();
                }
            }
            catch (Exception ex)
            {
                // The failure is logged as critical with its message and stack trace, then throw
                // rethrows it with the original stack.
                PlatformDiagnosticLogger.Instance.Logger.Critical(StringTable.jd(904702452), StringTable.jd(904706930) + ex.Message, ex.StackTrace);
                throw;
            }
        }
    }
}
