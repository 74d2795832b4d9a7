using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;

namespace App.Shell
{
    /// <summary>
    /// Lists the given items (the open screens' tags), or every screen of the current project when none are given.
    /// </summary>
    public sealed partial class ItemSelectionWindow : RibbonWindowBase
    {
        public ItemSelectionWindow(List<string> items)
        {
            InitializeComponent();
            ItemListBox.ItemsSource = items ?? ScreenManager.Instance.GetScreens().Select(screen => screen.Name).ToList();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
