namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Divelements.SandRibbon;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.WELDATEC.Serializer;

    /// <summary>
    /// Builds an application's ribbon from its function data file (Config\Ribbon\&lt;component&gt; under
    /// the settings root): one tab per function category, its groups, their buttons, and the
    /// application menu. Functions, groups and categories are then enabled, shown, hidden and focused by
    /// name; texts are localization keys, shown as the key itself when the language file lacks them.
    /// </summary>
    public class RibbonManager
    {
        private static RibbonManager _instance;

        private WELDATECFunctionData _functionData = new WELDATECFunctionData { Functions = new SerializableDictionary<string, WELDATECFunction>() };

        private readonly Dictionary<string, TabItem> _categories = new Dictionary<string, TabItem>();

        private readonly Dictionary<string, List<string>> _categoryGroups = new Dictionary<string, List<string>>();

        private readonly Dictionary<string, List<string>> _groupFunctions = new Dictionary<string, List<string>>();

        private readonly Dictionary<FrameworkElement, string> _texts = new Dictionary<FrameworkElement, string>();

        private RibbonManager()
        {
        }

        public static RibbonManager Instance
        {
            get { return _instance ?? (_instance = new RibbonManager()); }
        }

        public string ApplicationComponentName { get; set; }

        public Ribbon RibbonControl { get; private set; }

        public SerializableDictionary<string, WELDATECFunction> Functions
        {
            get { return _functionData.Functions; }
        }

        /// <summary>
        /// Loads the function data of ApplicationComponentName and builds the ribbon from it. The
        /// argument names the package configuration service that would leave out functions of packages
        /// not installed; no such service is part of this program, so every function is loaded.
        /// </summary>
        public void LoadApplicationFunctionData(string packageConfigurationManagerName)
        {
            string file = WELDATECApplicationSettings.GetPLConfigFilePath("Ribbon", ApplicationComponentName);
            _functionData = (WELDATECFunctionData)WELDATECSerializer.DeSerialize(typeof(WELDATECFunctionData), file);
            _functionData.Functions = _functionData.Functions ?? new SerializableDictionary<string, WELDATECFunction>();
            RibbonControl = new Ribbon();
            foreach (RibbonTabData tabData in _functionData.RibbonTabs ?? new List<RibbonTabData>())
            {
                var panel = new StackPanel { Orientation = Orientation.Horizontal };
                var tab = new TabItem { Content = panel };
                _texts[tab] = tabData.Text;
                _categories[tabData.FunctionCategoryName] = tab;
                _categoryGroups[tabData.FunctionCategoryName] = new List<string>();
                foreach (RibbonGroupData groupData in tabData.Groups ?? new List<RibbonGroupData>())
                {
                    var group = new RibbonGroup();
                    _texts[group] = groupData.Header;
                    _functionData.RibbonGroups[groupData.GroupName] = group;
                    _categoryGroups[tabData.FunctionCategoryName].Add(groupData.GroupName);
                    _groupFunctions[groupData.GroupName] = new List<string>();
                    foreach (RibbonControlData controlData in groupData.RibbonControls ?? new List<RibbonControlData>())
                    {
                        group.Items.Add(CreateControl(controlData, _groupFunctions[groupData.GroupName]));
                    }
                    panel.Children.Add(group);
                }
                RibbonControl.Items.Add(tab);
            }
            if (_functionData.ApplicationPopup != null)
            {
                AddMenuItems(RibbonControl.ApplicationPopup.Items, _functionData.ApplicationPopup.MenuItems);
            }
            RenameRibbonData();
        }

        /// <summary>
        /// Sets every text of the ribbon again from the current language file.
        /// </summary>
        public void RenameRibbonData()
        {
            foreach (KeyValuePair<FrameworkElement, string> text in _texts)
            {
                string localized = LocalizationManager.GetString(text.Value);
                localized = string.IsNullOrEmpty(localized) ? text.Value : localized;
                if (text.Key is WELDATECRibbonButton)
                {
                    ((WELDATECRibbonButton)text.Key).Text = localized;
                }
                else if (text.Key is HeaderedContentControl)
                {
                    ((HeaderedContentControl)text.Key).Header = localized;
                }
                else
                {
                    ((HeaderedItemsControl)text.Key).Header = localized;
                }
            }
        }

        public void EnableFunction(string functionName)
        {
            SetFunctionEnabled(functionName, true);
        }

        public void DisableFunction(string functionName)
        {
            SetFunctionEnabled(functionName, false);
        }

        public void EnableDisableFunctions(List<string> functionNames, bool enable)
        {
            functionNames.ForEach(name => SetFunctionEnabled(name, enable));
        }

        /// <summary>
        /// Enables a group and every function in it.
        /// </summary>
        public void EnableGroup(string groupName)
        {
            EnableGroupOnly(groupName);
            FunctionsOfGroup(groupName).ForEach(EnableFunction);
        }

        /// <summary>
        /// Disables a group, and so every control in it.
        /// </summary>
        public void DisableGroup(string groupName)
        {
            RibbonGroup group;
            if (_functionData.RibbonGroups.TryGetValue(groupName, out group))
            {
                group.IsEnabled = false;
            }
        }

        /// <summary>
        /// Enables a group's own control, leaving its functions as they are.
        /// </summary>
        public void EnableGroupOnly(string groupName)
        {
            RibbonGroup group;
            if (_functionData.RibbonGroups.TryGetValue(groupName, out group))
            {
                group.IsEnabled = true;
            }
        }

        public void EnableDisableGroupList(List<string> groupNames, bool enable)
        {
            groupNames.ForEach(name => { if (enable) EnableGroup(name); else DisableGroup(name); });
        }

        public void EnableDisableAllFunctionsInCategory(string categoryName, bool enable)
        {
            List<string> groups;
            if (_categoryGroups.TryGetValue(categoryName, out groups))
            {
                groups.ForEach(group => EnableDisableFunctions(FunctionsOfGroup(group), enable));
            }
        }

        public void EnableDisableAllFunctionsInCategoryList(List<string> categoryNames, bool enable)
        {
            categoryNames.ForEach(name => EnableDisableAllFunctionsInCategory(name, enable));
        }

        public void EnableDisableFunctionCategories(List<string> categoryNames, bool enable)
        {
            categoryNames.ForEach(name => { TabItem tab; if (_categories.TryGetValue(name, out tab)) tab.IsEnabled = enable; });
        }

        /// <summary>
        /// Enables or disables every item of the application menu.
        /// </summary>
        public void EnableDisableMenuItems(bool enable)
        {
            foreach (object item in RibbonControl.ApplicationPopup.Items)
            {
                ((UIElement)item).IsEnabled = enable;
            }
        }

        public void FocusFunctionCategory(string categoryName)
        {
            TabItem tab;
            if (_categories.TryGetValue(categoryName, out tab))
            {
                tab.IsSelected = true;
            }
        }

        public void ChangeFunctionCategoryVisibilty(string categoryName, Visibility visibility)
        {
            TabItem tab;
            if (_categories.TryGetValue(categoryName, out tab))
            {
                tab.Visibility = visibility;
            }
        }

        public void ChangeFunctionCategoriesVisibilty(List<string> categoryNames, Visibility visibility)
        {
            categoryNames.ForEach(name => ChangeFunctionCategoryVisibilty(name, visibility));
        }

        public void ChangeFunctionControlVisibilty(string functionName, Visibility visibility)
        {
            WELDATECFunction function;
            if (Functions.TryGetValue(functionName, out function))
            {
                if (function.RibbonButton != null) function.RibbonButton.Visibility = visibility;
                if (function.RibbonMenuItem != null) function.RibbonMenuItem.Visibility = visibility;
            }
        }

        public void ChangeFunctionListControlVisibility(List<string> functionNames, Visibility visibility)
        {
            functionNames.ForEach(name => ChangeFunctionControlVisibilty(name, visibility));
        }

        /// <summary>
        /// Shows a function's controls.
        /// </summary>
        public void ChangeFunctionVisiblity(string functionName)
        {
            ChangeFunctionControlVisibilty(functionName, Visibility.Visible);
        }

        public void ChangeGroupControlVisibility(string groupName, Visibility visibility)
        {
            RibbonGroup group;
            if (_functionData.RibbonGroups.TryGetValue(groupName, out group))
            {
                group.Visibility = visibility;
            }
        }

        public void ChangeGroupListControlVisibility(List<string> groupNames, Visibility visibility)
        {
            groupNames.ForEach(name => ChangeGroupControlVisibility(name, visibility));
        }

        public void ChangeGroupAndFunctionsControlVisibility(string groupName, Visibility visibility)
        {
            ChangeGroupControlVisibility(groupName, visibility);
            ChangeFunctionListControlVisibility(FunctionsOfGroup(groupName), visibility);
        }

        public void ChangeGroupListAndFunctionsControlVisibility(List<string> groupNames, Visibility visibility)
        {
            groupNames.ForEach(name => ChangeGroupAndFunctionsControlVisibility(name, visibility));
        }

        private List<string> FunctionsOfGroup(string groupName)
        {
            List<string> functions;
            return _groupFunctions.TryGetValue(groupName, out functions) ? functions : new List<string>();
        }

        private WELDATECFunction GetFunction(string functionName)
        {
            WELDATECFunction function;
            if (!Functions.TryGetValue(functionName, out function))
            {
                Functions[functionName] = function = new WELDATECFunction { FunctionName = functionName };
            }
            return function;
        }

        private void SetFunctionEnabled(string functionName, bool enable)
        {
            WELDATECFunction function;
            if (Functions.TryGetValue(functionName, out function))
            {
                if (function.RibbonButton != null) function.RibbonButton.IsEnabled = enable;
                if (function.RibbonMenuItem != null) function.RibbonMenuItem.IsEnabled = enable;
            }
        }

        private UIElement CreateControl(RibbonControlData controlData, List<string> groupFunctions)
        {
            var stackPanelData = controlData as StackPanelData;
            if (stackPanelData != null)
            {
                var panel = new StackPanel { Orientation = stackPanelData.Orientation };
                foreach (RibbonButtonData buttonData in stackPanelData.RibbonButtons ?? new List<RibbonButtonData>())
                {
                    panel.Children.Add(CreateControl(buttonData, groupFunctions));
                }
                return panel;
            }
            var data = (RibbonButtonData)controlData;
            var button = new WELDATECRibbonButton { FunctionName = data.FunctionName, Size = data.Size };
            _texts[button] = data.Text;
            GetFunction(data.FunctionName).RibbonButton = button;
            groupFunctions.Add(data.FunctionName);
            return button;
        }

        private void AddMenuItems(ItemCollection items, List<RibbonMenuItemData> menuItems)
        {
            foreach (RibbonMenuItemData data in menuItems ?? new List<RibbonMenuItemData>())
            {
                var item = new WELDATECRibbonMenuItem { FunctionName = data.FunctionName };
                if (data.Separator)
                {
                    item.RibbonMenuSeparator = new Separator();
                    items.Add(item.RibbonMenuSeparator);
                }
                _texts[item] = data.Text;
                if (!string.IsNullOrEmpty(data.FunctionName))
                {
                    GetFunction(data.FunctionName).RibbonMenuItem = item;
                }
                AddMenuItems(item.Items, data.SubMenuItems);
                items.Add(item);
            }
        }
    }
}
