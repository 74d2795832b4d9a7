using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.Layout;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Layout
{
    /// <summary>
    /// Edits an input box's column ratios and caption/unit font choice (LayoutMapping as DataContext).
    /// </summary>
    public partial class LayoutUserControl : UserControl
    {
        public LayoutUserControl(LayoutMapping layoutMapping, FontMappingEntity fontMappingEntity)
        {
            InitializeComponent();
            DataContext = layoutMapping;
        }
    }
}
