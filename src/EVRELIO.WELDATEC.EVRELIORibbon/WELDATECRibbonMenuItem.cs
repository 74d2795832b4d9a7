/*
 * SandRibbon menu item tagged with its function name, also holding a reference to a WPF separator.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using Divelements.SandRibbon;
    using System.Windows.Controls;

    public class WELDATECRibbonMenuItem : Divelements.SandRibbon.MenuItem
    {
        public WELDATECRibbonMenuItem()
            : base()
        {
        }

        public string FunctionName { get; set; }

        public System.Windows.Controls.Separator RibbonMenuSeparator { get; set; }
    }
}
