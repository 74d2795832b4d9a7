using System.Windows;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using App.Shell;

namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Opens the main window's screen context menu on a layer canvas that was right-clicked.
    /// </summary>
    public static class CanvasSelectionHelper
    {
        public static void ShowScreenContextMenu(IFendeTecCanvas canvas)
        {
            var menu = Application.Current.MainWindow.TryFindResource(StringTable.jd(904706120)) as ContextMenu;
            if (menu != null)
            {
                menu.PlacementTarget = canvas as UIElement;
                menu.IsOpen = true;
            }
        }
    }
}
