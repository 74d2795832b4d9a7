/*
 * Shows a print preview of a list of bitmap images in a document viewer and reports the user's
 * choice as the dialog result. The constructor that takes the images stores them and hooks the
 * Loaded event. Once the window loads, the images are laid out into a fixed document for the
 * viewer. The parameterless constructor only builds the window and wires up no preview.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace App.Shell
{
    /// <summary>
    /// Interaction logic for PrintPreviewWindow.xaml
    /// </summary>
    public sealed partial class PrintPreviewWindow : EVRELIO.WELDATEC.Controls.RibbonWindowBase
    {
        readonly double printWidth, printHeight;
        List<BitmapImage> images = new List<BitmapImage>();
        public PrintPreviewWindow()
        {
            InitializeComponent();
        }

        public PrintPreviewWindow(List<BitmapImage> printStream)
        {
            // The list reference is stored as given, so its contents at load time are what the
            // preview shows.
            images = printStream;
            InitializeComponent();
            Init();
        }

        #region Init

        private void Init()
        {
            RegisterEvents();
        }

        private void RegisterEvents()
        {
            Loaded += OnLoaded;
        }
        #endregion

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            EVRELIO.WELDATEC.Controls.PrintWindow printWindow =
                new EVRELIO.WELDATEC.Controls.PrintWindow(this.images,
                printWidth,
                printHeight);

            this.documentViewer.Document = printWindow.CreateFixedDocumentWithPage();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // In a window opened with ShowDialog, the caller receives true for OK and false for
            // Cancel.
            this.DialogResult = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EVRELIO.WELDATEC.Controls.WELDATECHelpProvider.ShowTopic(WELDATECHelpManager.PrintingDialogButtonsHelp);
        }
    }
}
