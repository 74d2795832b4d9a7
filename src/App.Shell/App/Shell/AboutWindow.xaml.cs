using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;

namespace App.Shell
{
    /// <summary>
    /// Shows the product, its licence state and the build number.
    /// </summary>
    public sealed partial class AboutWindow : RibbonWindowBase
    {
        public AboutWindow()
        {
            InitializeComponent();
            DataContext = LicenseManager.Instance;
        }
    }
}
