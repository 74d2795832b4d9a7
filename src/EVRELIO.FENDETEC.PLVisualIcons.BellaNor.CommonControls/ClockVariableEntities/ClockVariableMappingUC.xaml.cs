/*
 * Shows one ClockVariableMappingEntity. The format combo box is filled from the shared
 * ClockGalneraFormatTypes list, and the entity becomes the DataContext for the XAML bindings. The
 * three selection-changed handlers contain no logic.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CkockVariableEntities;
using EVRELIO.FENDETEC.FendeTecSubSystem.TabOrderManager;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ClockVariableEntities
{
    /// <summary>
    /// Interaction logic for ClockVariableMappingUC.xaml
    /// </summary>
    public partial class ClockVariableMappingUC : UserControl
    {
        #region Fields

        ClockVariableMappingEntity cvm;
        #endregion
        #region Constructor

        public ClockVariableMappingUC(ClockVariableMappingEntity clockVariableMappingEntity)
        {
            cvm = clockVariableMappingEntity;
            InitializeComponent();
            // The items come from a static list, so every instance of this control offers the same
            // formats.
            formatComboBox.ItemsSource = ClockVariableMappingEntity.ClockGalneraFormatTypes;
            // Set after InitializeComponent, so the XAML bindings resolve against the clock
            // entity.
            this.DataContext = cvm;
        }
        private void OnCmbDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion

        private void OnDataTypeFormatSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void OnTriggerTypeDropDownListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
