/*
 * Identity decorator whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Decorator
{
    public partial class GalneraIdentity : UserControl
    {
        public GalneraIdentity()
        {
            InitializeComponent();
        }
    }
}
