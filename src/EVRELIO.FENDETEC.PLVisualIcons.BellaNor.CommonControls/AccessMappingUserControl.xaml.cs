/*
 * Edits an access mapping entity. The constructor binds the entity as DataContext, fills the
 * access-flag combo box from AccessMappingEntity.AllowAccessFlagTypes, gives the entity's variable
 * mapping a localized heading and places a MappingUserControl for that variable mapping in
 * mappingContainer. Two handlers keep the outer mapping expander and the nested control's
 * VariableExpander matching the allow-access check box. Both handlers rely on mappingUserControl,
 * which the constructor creates before the control can load.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls
{
    using System.Windows.Controls;

    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;

    /// <summary>
    /// Interaction logic for AccessMappingUserControl.xaml
    /// </summary>
    public partial class AccessMappingUserControl : UserControl
    {
        private AccessMappingEntity accessMapping;

        private MappingUserControl mappingUserControl;

        public AccessMappingUserControl(AccessMappingEntity accessMapping)
        {
            this.accessMapping = accessMapping;
            this.InitializeComponent();

            this.DataContext = this.accessMapping;
            this.accessFlagComboBox.ItemsSource = AccessMappingEntity.AllowAccessFlagTypes;

            // The heading is stored on the entity before the nested control is built, so the
            // MappingUserControl already receives it.
            this.accessMapping.VariableMappingEntity.VarMappingHeader =
                LocalizationManager.GetString("FBDE_Variable_Assignment_Heading");

            this.mappingUserControl = new MappingUserControl(this.accessMapping.VariableMappingEntity, false);
            this.mappingContainer.Content = this.mappingUserControl;
        }

        private void M_allow_access_FB_SelectionChanged(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state is treated like
            // unchecked: both expanders close and are disabled.
            if (this.allowAccessCheckBox.IsChecked == true)
            {
                this.mappingExpander.IsExpanded = true;
                this.mappingExpander.IsEnabled = true;
                this.mappingUserControl.VariableExpander.IsExpanded = true;
                this.mappingUserControl.VariableExpander.IsEnabled = true;
            }
            else
            {
                this.mappingExpander.IsExpanded = false;
                this.mappingExpander.IsEnabled = false;
                this.mappingUserControl.VariableExpander.IsExpanded = false;
                this.mappingUserControl.VariableExpander.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same rule as the selection handler, applied when the control loads, so the expanders
        /// match the check box's initial bound value before the user changes anything.
        /// </summary>
        private void M_allow_access_FB_Loaded(
            object sender,
            System.Windows.RoutedEventArgs e)
        {
            if (this.allowAccessCheckBox.IsChecked == true)
            {
                this.mappingExpander.IsExpanded = true;
                this.mappingExpander.IsEnabled = true;
                this.mappingUserControl.VariableExpander.IsExpanded = true;
                this.mappingUserControl.VariableExpander.IsEnabled = true;
            }
            else
            {
                this.mappingExpander.IsExpanded = false;
                this.mappingExpander.IsEnabled = false;
                this.mappingUserControl.VariableExpander.IsExpanded = false;
                this.mappingUserControl.VariableExpander.IsEnabled = false;
            }
        }
    }
}
