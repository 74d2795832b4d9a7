/*
 * Edits a VariableMappingEntity: it becomes the data context, the expander header is localized
 * from the entity, and one combo box lists class types while another picks a UDN index. User
 * choices are written back to the entity, and changing the class type clears the chosen UDN index.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping
{
    using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for MappingUserControl.xaml
    /// </summary>
    /// 
    public partial class MappingUserControl : UserControl
    {
        VariableMappingEntity mappingEntity;

        public MappingUserControl(VariableMappingEntity variableMappingEntity, Boolean isDataLogEnable)
        {
            this.InitializeComponent();
            // Must run before the next line, which reads mappingEntity.
            this.HandleUpdateDataContext(variableMappingEntity, isDataLogEnable);
            this.ClassTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<ClassType>(mappingEntity.VariableClassTypeList, StringCache.ca(-724317327));
        }

        /// <summary>
        /// Swaps in a new entity and refreshes the header.
        /// </summary>
        public void HandleUpdateDataContext(VariableMappingEntity variableMappingEntity, Boolean isDataLogEnable)
        {
            mappingEntity = variableMappingEntity;
            this.DataContext = mappingEntity;
            this.VariableExpander.Header = LocalizationManager.GetString(variableMappingEntity.VarMappingHeader);
            // Each call adds another subscription, so after n calls the handler runs n times for
            // every selection change.
            this.ClassTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(this.ClassTypeComboBox_SelectionChanged);
        }

        private void ClassTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeyValuePair<string, string> kvpair = new KeyValuePair<string, string>();
            ClassType defaultType = mappingEntity.VariableClassType;

            // The open-dropdown check limits writes to selections the user makes, not changes that
            // come from bindings or item refreshes.
            if (this.ClassTypeComboBox.SelectedValue != null && this.ClassTypeComboBox.IsDropDownOpen)
            {
                kvpair = (KeyValuePair<string, string>)this.ClassTypeComboBox.Items[this.ClassTypeComboBox.SelectedIndex];

                this.mappingEntity.VariableClassType = (ClassType)Enum.Parse(typeof(ClassType), kvpair.Key);
                var varClassType = this.mappingEntity.VariableClassType;
                // Resets the UDN choice to a default pair, key 0 and null value, since a new class
                // type may have different indices.
                this.mappingEntity.UDNIndex = new KeyValuePair<int, string>();
            }
        }

        private void UdnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Before Loaded, selection changes from binding are ignored so they are not written
            // back to the entity.
            if (UdnComboBox.SelectedItem != null && this.IsLoaded)
            {
                KeyValuePair<int, string> kvPair = (KeyValuePair<int, string>)UdnComboBox.SelectedItem;
                mappingEntity.UDNIndex = kvPair;
            }
        }
    }
}
