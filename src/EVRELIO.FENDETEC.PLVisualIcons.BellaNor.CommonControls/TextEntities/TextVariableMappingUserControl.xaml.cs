using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TextEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.TextEntities
{
    /// <summary>
    /// Edits a galnera's TextVariableMappingEntity (bound to it as DataContext).
    /// </summary>
    public partial class TextVariableMappingUserControl : UserControl
    {
        public TextVariableMappingUserControl(TextVariableMappingEntity mapping)
        {
            InitializeComponent();
            DataContext = mapping;
        }
    }
}
