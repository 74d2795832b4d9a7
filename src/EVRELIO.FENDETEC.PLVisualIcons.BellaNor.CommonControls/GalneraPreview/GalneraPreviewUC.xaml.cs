/*
 * Previews a Galnera control placed on HostCanvas and lets the user zoom it with the mouse wheel.
 * SetGalneraUserControlInPreview adds the control. Each wheel event then rescales the sender's
 * render transform around the cursor and resizes ZoomCanvas by the same factor, keeping a minimum
 * size when shrinking. setScale runs on load and whenever the data context changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using System.Windows.Media;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraPreview
{
    /// <summary>
    /// Interaction logic for GalneraPreviewUC.xaml
    /// </summary>
    public partial class GalneraPreviewUC : UserControl
    {

        /// <summary>
        /// Zoom factor per wheel notch; it multiplies, so two notches in give 1.1 × 1.1 = 1.21.
        /// </summary>
        private double delayPreview;

        public GalneraPreviewUC()
        {
            InitializeComponent();
            this.delayPreview = 1.1;
        }

        public void SetGalneraUserControlInPreview(IGalneraControlBase galneraUC)
        {
            // The argument must also be a UIElement, since the cast yields null otherwise.
            HostCanvas.Children.Add(galneraUC as UIElement);
        }



        #region Scrolling Methods
        private void setScale()
        {
            GalneraParameterBase baseUserControl = DataContext as GalneraParameterBase;

            if (baseUserControl != null)
            {
                var Ratio = baseUserControl.Height / baseUserControl.Width;

                double parenHeight = ZoomCanvas.Height;
                double parentWidth = ZoomCanvas.Width;

                if (baseUserControl.Height > parenHeight && baseUserControl.Width > parentWidth)
                {
                    if (parenHeight / Ratio > parentWidth)
                    {

                        return;
                    }
                    else
                    {
                        var newsc = parentWidth;
                    }
                }
                else if (baseUserControl.Height > parenHeight)
                {
                    var newsc = parenHeight / Ratio;
                }
                else
                {
                    var newsc = baseUserControl.Width;
                }
            }
        }
        #endregion

        #region Event Methods

        private void baseUserControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            setScale();
        }

        private void ViconPreviewUC_OnLoaded(object sender, RoutedEventArgs e)
        {
            setScale();
            e.Handled = true;
        }

        #endregion

        /// <summary>
        /// Lower size limit for ZoomCanvas, checked only when zooming out.
        /// </summary>
        private double minHeight = 450;
        private double minWidth = 770;

        private void cnv_GalneraPreviewPresenter_MouseWheel(object sender, MouseWheelEventArgs e)

        {
            var e1 = sender as UIElement;
            Point point = e.GetPosition(e1);
            // The sender's RenderTransform must already be a MatrixTransform, or the cast gives
            // null and reading Matrix throws.
            var matrix = (e1.RenderTransform as MatrixTransform).Matrix;
            double p;
            // Wheel up (positive Delta) zooms in by 1.1, and wheel down by 1/1.1 ≈ 0.909.
            p = e.Delta >= 0 ? delayPreview : 1 / delayPreview;
            // Prepending the scale centred on the mouse point keeps the content under the cursor
            // in place.
            matrix.ScaleAtPrepend(p, p, point.X, point.Y);
            e1.RenderTransform = new MatrixTransform(matrix);
            if (e.Delta > 0)
            {
                ZoomCanvas.Height = ZoomCanvas.Height * delayPreview;
                ZoomCanvas.Width = ZoomCanvas.Width * delayPreview;
            }
            else
            {
                ZoomCanvas.Height = ZoomCanvas.Height / delayPreview;
                ZoomCanvas.Width = ZoomCanvas.Width / delayPreview;
                // Clamps only when both sides fall under the limit. For example, 450 × 770 shrinks
                // to about 409 × 700 and is reset to 450 × 770, but if just one side is under,
                // neither side is changed.
                if (ZoomCanvas.Height < minHeight && ZoomCanvas.Width < minWidth)
                {
                    ZoomCanvas.Height = minHeight;
                    ZoomCanvas.Width = minWidth;
                }
            }
        }

    }
}
