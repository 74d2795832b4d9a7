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
    public class MappingUserControl : UserControl, IComponentConnector
    {
        VariableMappingEntity mappingEntity;
        internal System.Windows.Controls.StackPanel MainPanel;
        internal System.Windows.Controls.Expander VariableExpander;
        internal System.Windows.Controls.ComboBox ClassTypeComboBox;
        internal System.Windows.Controls.StackPanel DetailPanel;
        internal System.Windows.Controls.ComboBox UdnComboBox;
        internal System.Windows.Controls.TextBlock DescriptionTextBlock;
        private bool contentLoaded;

        public MappingUserControl(VariableMappingEntity variableMappingEntity, Boolean isDataLogEnable)
        {
            this.InitializeComponent();
            this.HandleUpdateDataContext(variableMappingEntity, isDataLogEnable);
            this.ClassTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<ClassType>(mappingEntity.VariableClassTypeList, StringCache.ca(-724317327));
        }

        public void HandleUpdateDataContext(VariableMappingEntity variableMappingEntity, Boolean isDataLogEnable)
        {
            mappingEntity = variableMappingEntity;
            this.DataContext = mappingEntity;
            this.VariableExpander.Header = LocalizationManager.GetString(variableMappingEntity.VarMappingHeader);
            this.ClassTypeComboBox.SelectionChanged += new SelectionChangedEventHandler(this.ClassTypeComboBox_SelectionChanged);
        }

        private void ClassTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeyValuePair<string, string> kvpair = new KeyValuePair<string, string>();
            ClassType defaultType = mappingEntity.VariableClassType;

            if (this.ClassTypeComboBox.SelectedValue != null && this.ClassTypeComboBox.IsDropDownOpen)
            {
                kvpair = (KeyValuePair<string, string>)this.ClassTypeComboBox.Items[this.ClassTypeComboBox.SelectedIndex];

                this.mappingEntity.VariableClassType = (ClassType)Enum.Parse(typeof(ClassType), kvpair.Key);
                var varClassType = this.mappingEntity.VariableClassType;
                this.mappingEntity.UDNIndex = new KeyValuePair<int, string>();
            }
        }

        private void UdnComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (UdnComboBox.SelectedItem != null && this.IsLoaded)
            {
                KeyValuePair<int, string> kvPair = (KeyValuePair<int, string>)UdnComboBox.SelectedItem;
                mappingEntity.UDNIndex = kvPair;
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
            Uri resourceLocater = new Uri(StringCache.ca(-724312562), UriKind.Relative);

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
                    this.MainPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 2:
                    this.VariableExpander = ((System.Windows.Controls.Expander)(target));
                    return;
                case 3:
                    this.ClassTypeComboBox = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 4:
                    this.DetailPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 5:
                    this.UdnComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.UdnComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.UdnComboBox_SelectionChanged);
                    return;
                case 6:
                    this.DescriptionTextBlock = ((System.Windows.Controls.TextBlock)(target));
                    return;
            }
            this.contentLoaded = true;
        }
    }
}
