using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Lays bitmaps out as a fixed document, one bitmap a page. A page has the print size given;
    /// without one (0) it takes the size of its bitmap.
    /// </summary>
    public class PrintWindow
    {
        private readonly List<BitmapImage> images;
        private readonly double printWidth;
        private readonly double printHeight;

        public PrintWindow(List<BitmapImage> images, double printWidth, double printHeight)
        {
            this.images = images;
            this.printWidth = printWidth;
            this.printHeight = printHeight;
        }

        public FixedDocument CreateFixedDocumentWithPage()
        {
            FixedDocument document = new FixedDocument();
            foreach (BitmapImage image in images)
            {
                double width = printWidth > 0 ? printWidth : image.Width;
                double height = printHeight > 0 ? printHeight : image.Height;
                FixedPage page = new FixedPage { Width = width, Height = height };
                page.Children.Add(new Image { Source = image, Width = width, Height = height, Stretch = Stretch.Uniform });
                PageContent content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }
            return document;
        }
    }
}
