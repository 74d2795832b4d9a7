using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.SwitchBackgroundStateEntities
{
    /// <summary>
    /// Edits the off and on state backgrounds of a switch (SwitchBackgroundMapping as DataContext).
    /// </summary>
    public partial class SwitchBackgroundStateUC : UserControl
    {
        public SwitchBackgroundStateUC(SwitchBackgroundMapping switchBackgroundMapping)
        {
            InitializeComponent();
            DataContext = switchBackgroundMapping;
        }
    }
}
