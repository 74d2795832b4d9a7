using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateTimeDefinitionEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.DateTimeDefinitionEntities
{
    /// <summary>
    /// Edits a galnera's DateTimeDefinitionMapping (bound to it as DataContext).
    /// </summary>
    public partial class DefinitionMappingUserControl : UserControl
    {
        public DefinitionMappingUserControl(DateTimeDefinitionMapping mapping)
        {
            InitializeComponent();
            DataContext = mapping;
        }
    }
}
