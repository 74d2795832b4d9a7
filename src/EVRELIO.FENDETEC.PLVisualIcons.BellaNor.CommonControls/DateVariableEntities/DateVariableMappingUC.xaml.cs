using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.DateVariableEntities
{
    /// <summary>
    /// Edits a galnera's DateVariableMappingEntity (bound to it as DataContext).
    /// </summary>
    public partial class DateVariableMappingUC : UserControl
    {
        public DateVariableMappingUC(DateVariableMappingEntity mapping)
        {
            InitializeComponent();
            DataContext = mapping;
        }
    }
}
