/*
 * Hosts the editor for a galnera's screen jumper definition: the constructor builds the layout,
 * fills the jumper type combo and binds the mapping.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ScreenJumperDefinitionEntities
{
    /// <summary>
    /// Edits a galnera's ScreenJumperDefinitionMapping (bound to it as DataContext).
    /// </summary>
    public partial class DefinitionMappingUserControl : UserControl
    {
        public DefinitionMappingUserControl(ScreenJumperDefinitionMapping mapping)
        {
            InitializeComponent();
            // Enum.GetValues lists every declared member; Distinct drops repeats where two names
            // share one value, so each value appears once.
            screenJumperTypeComboBox.ItemsSource = Enum.GetValues(typeof(ScreenJumperType)).Cast<ScreenJumperType>().Distinct();
            DataContext = mapping;
        }
    }
}
