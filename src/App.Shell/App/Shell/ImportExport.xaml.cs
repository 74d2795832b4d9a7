/*
 * Shows per-screen import/export statuses in a dialog, sorted by screen name, under a column
 * header taken from the record argument; OK closes it with a true dialog result.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using System.Linq;

namespace App.Shell
{
    
    public sealed partial class ImportExportStatusWindow2 : RibbonWindowBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportExportStatusWindow2(ObservableCollection<ImportExportScreenStatus> list, string record)
        {
            this.InitializeComponent();
            titleColumn.Header = record;
            // ToList takes a snapshot, so items added to or removed from the observable collection
            // afterwards do not appear in the grid.
            statusGrid.ItemsSource = list.OrderBy(p => p.ScreenName).ToList();
        }

        /// <summary>
        /// OK button click event handler.
        /// </summary>
        void AddButtonClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Help event handler.
        /// </summary>
        void HelpEventfunction(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("Screen_ScreenManagement_ImportExportScreenStatus");
        }
    }
}
