/*
 * Shows tab order for screen elements and lets a mouse press on a text block register that element
 * with the tab-order manager. The element ID comes from the block's data context. It is looked up
 * on the active screen and then passed, together with that screen's active layer, to the manager.
 */
using System.Windows.Input;
using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.TabOrderManager;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Decorator
{
    public partial class GalneraTabOrderDisplay : UserControl
    {
        public GalneraTabOrderDisplay()
        {
            InitializeComponent();
        }

        private void TextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            if (tb != null)
            {
                // Presses on blocks bound to anything other than a GalneraParameterBase are
                // ignored.
                if (tb.DataContext is GalneraParameterBase galneraParameterBase)
                {
                    long viconId = galneraParameterBase.ScreenElementID;
                   
                    // The as cast gives null when the looked-up object is not an IEditGalnera, and
                    // that value is passed on unchanged.
                    IEditGalnera parameter = ScreenManager.Instance.ActiveScreen.GetGalneraFromLookupTable(viconId) as IEditGalnera;
                    TabOrderManager.Instance.UpdateGalneraTabPressOrder(ScreenManager.Instance.ActiveScreen.ActiveLayer, parameter);
                }
            }
        }
    }
}
