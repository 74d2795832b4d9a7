/*
 * Edits a ValidationEntity: it becomes the data context, a combo box lists the validation types,
 * and two nested mapping controls edit the maximum and minimum variable mappings. Choosing an
 * entry writes the parsed enum value back to the entity.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ValidationEntities
{
    using EVRELIO.WELDATEC.Controls;
    using EVRELIO.WELDATEC.Platform.Common;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.CommonVarMapping;
    using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for ValidationUserControl.xaml
    /// </summary>
    /// 
    public partial class ValidationUserControl : UserControl
    {
        /// <summary>
        /// Kept so the selection handler can write the chosen type back.
        /// </summary>
        ValidationEntity validationEntity;

        public ValidationUserControl(ValidationEntity validationEntity, CommonVarMappingEntity maxVarMappingEntity, CommonVarMappingEntity minVarMappingEntity)
        {
            this.validationEntity = validationEntity;
            this.InitializeComponent();
            this.DataContext = this.validationEntity;
            // Items are key/value string pairs built from the entity's type list; the handler
            // depends on this shape.
            this.ValidationTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<ValidationType>(ValidationEntity.GalneraVariableValidationTypes, StringCache.ca(-724312168));
            this.MaxVarMappingPanel.Children.Add(new CommonVarMappingUC(maxVarMappingEntity));
            this.MinVarMappingPanel.Children.Add(new CommonVarMappingUC(minVarMappingEntity));
            // The handler is attached after ItemsSource is set, so selection changes caused by
            // populating the list are not handled.
            this.ValidationTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(this.ValidationTypeComboBox_SelectionChanged);
        }

        private void ValidationTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ValidationTypeComboBox.SelectedValue != null)
            {
                // The pair's key must be a ValidationType member name; Enum.Parse throws on
                // anything else.
                KeyValuePair<string, string> value = (KeyValuePair<string, string>)this.ValidationTypeComboBox.SelectedValue;
                validationEntity.ValidationType = (ValidationType)Enum.Parse(typeof(ValidationType), value.Key);
            }
        }
    }
}
