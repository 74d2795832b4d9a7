/*
 * Hosts the edit-state visual; the constructor only loads the XAML content.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Decorator
{
    public partial class GalneraEditStateDisplay : UserControl
    {
        public GalneraEditStateDisplay()
        {
            InitializeComponent();
        }
    }
}
