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
    public class ValidationUserControl : UserControl, IComponentConnector
    {
        ValidationEntity validationEntity;
        internal System.Windows.Controls.ComboBox ValidationTypeComboBox;
        internal System.Windows.Controls.StackPanel MinVarMappingPanel;
        internal System.Windows.Controls.StackPanel MaxVarMappingPanel;
        internal EMDPCustomTextBoxControl ValueTextBox;
        private bool contentLoaded;

        public ValidationUserControl(ValidationEntity validationEntity, CommonVarMappingEntity maxVarMappingEntity, CommonVarMappingEntity minVarMappingEntity)
        {
            this.validationEntity = validationEntity;
            this.InitializeComponent();
            this.DataContext = this.validationEntity;
            this.ValidationTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<ValidationType>(ValidationEntity.GalneraVariableValidationTypes, StringCache.ca(-724312168));
            this.MaxVarMappingPanel.Children.Add(new CommonVarMappingUC(maxVarMappingEntity));
            this.MinVarMappingPanel.Children.Add(new CommonVarMappingUC(minVarMappingEntity));
            this.ValidationTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(this.ValidationTypeComboBox_SelectionChanged);
        }

        private void ValidationTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ValidationTypeComboBox.SelectedValue != null)
            {
                KeyValuePair<string, string> value = (KeyValuePair<string, string>)this.ValidationTypeComboBox.SelectedValue;
                validationEntity.ValidationType = (ValidationType)Enum.Parse(typeof(ValidationType), value.Key);
            }
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (contentLoaded)
            {
                return;
            }
            contentLoaded = true;
            Uri resourceLocater = new Uri(StringCache.ca(-724312458), UriKind.Relative);

            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {

            switch (connectionId)
            {

                case 1:
                    this.ValidationTypeComboBox = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 2:
                    this.MinVarMappingPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 3:
                    this.MaxVarMappingPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 4:
                    this.ValueTextBox = ((EMDPCustomTextBoxControl)(target));
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
