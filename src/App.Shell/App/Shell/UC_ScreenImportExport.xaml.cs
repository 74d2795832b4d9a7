/*
 * Read-only report window: it shows import or export status rows sorted by status text under a
 * column header given by the caller, and closes with a true result on OK.
 */
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Project;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App.Shell
{
    /// <summary>
    /// Interaction logic for UC_ScreenImportExport.xaml
    /// </summary>
    public sealed partial class ImportExportStatusWindow : RibbonWindowBase
    {
        public ImportExportStatusWindow(ObservableCollection<ImportExportProjectStatus> importExportStatus, string header)
        {
            InitializeComponent();
            HeaderColumn.Header = header;
            // Rows are copied into a new sorted list, so later changes to the passed collection
            // are not shown.
            StatusDataGrid.ItemsSource = importExportStatus.OrderBy(a => a.StatusText).ToList();
        }       

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void OnCuiHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("str decIfaceHelpStudExportProjReport");
        }
    }
}
