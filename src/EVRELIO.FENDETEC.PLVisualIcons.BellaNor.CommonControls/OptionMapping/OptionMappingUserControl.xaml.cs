/*
 * Hosts the editor for a galnera's option mapping; the constructor builds the XAML layout and then
 * gives the passed mapping to the editor as its DataContext.
 */
using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.OptionMapping
{
    /// <summary>
    /// Edits a galnera's EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping.OptionMapping (bound to it as DataContext).
    /// </summary>
    public partial class OptionMappingUserControl : UserControl
    {
        public OptionMappingUserControl(EVRELIO.FENDETEC.PLVisualIcons.CommonControls.OptionMapping.OptionMapping mapping)
        {
            InitializeComponent();
            // Set after InitializeComponent, so the elements created from the XAML already exist
            // and inherit this DataContext.
            DataContext = mapping;
        }
    }
}
