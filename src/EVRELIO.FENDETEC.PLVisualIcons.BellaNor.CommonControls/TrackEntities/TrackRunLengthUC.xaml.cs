/*
 * Hosts a track-and-thumb editor whose layout values live on a shared TrackEntity that also serves
 * as the data context. The constructor attaches the track and thumb backgrounds to that entity.
 * Load, resize and focus events recompute the track height from the background image's aspect
 * ratio and record where the track sits. Mouse down, move and up on the thumb capture the pointer
 * and turn drag distance into pixel margins and sizes on the entity. Wheel events zoom the zoom
 * grid around the cursor, and splitter drag-completed handlers reset the thumb pointer columns
 * once a margin passes the selector columns.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.TrackEntities
{
    using Drawing = System.Drawing;
    using EVRELIO.WELDATEC.Platform.Common;
    using EVRELIO.WELDATEC.Platform.Common.Entities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TrackEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
    using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Windows.Markup;

    public partial class TrackRunLengthUC : UserControl
    {
        /// <summary>
        /// Shared with the XAML bindings through DataContext; every handler reads and writes layout
        /// through this entity.
        /// </summary>
        private TrackEntity trackEntity;

        /// <summary>
        /// Pointer position at mouse down, in DragReferenceGrid coordinates; each move measures its
        /// drag distance from here.
        /// </summary>
        Point dragStartPoint;

        /// <summary>
        /// Thumb's top-left at mouse down in ZoomGrid coordinates; adding the drag distance gives
        /// the new margins.
        /// </summary>
        Point thumbStartPoint;

        /// <summary>
        /// Thumb height captured at mouse down and written back on each move as the height
        /// selector.
        /// </summary>
        Double thumbHeight;

        Double thumbWidth;

        /// <summary>
        /// Reused scratch value: handlers set its unit and value, then pass a new IfGridLength
        /// built from it to each entity property.
        /// </summary>
        private IfGridLength gridLength;

        public TrackRunLengthUC(TrackEntity trackEntities, BackgroundMappingEntity bgEntity, BackgroundMappingEntity thumbEntity)
        {
            // Backgrounds are stored on the entity before InitializeComponent so the bindings see
            // them once DataContext is set.
            trackEntity = trackEntities;
            trackEntity.TrackBackgroundEntity = bgEntity;
            trackEntity.ThumbBackgroundEntity = thumbEntity;
            this.InitializeComponent();
            // Runs before layout, so the offset is usually zero and nothing is stored; Loaded and
            // SizeChanged call it again later.
            UpdateTrackTop();
            DataContext = trackEntity;
            // Created after InitializeComponent; the drag and splitter handlers that use it only
            // run after construction.
            gridLength = new IfGridLength();
        }

        private void RunLengthGroupBox_GotFocus(object sender, RoutedEventArgs e)
        {
            UpdateTrackSize();
        }

        /// <summary>
        /// Image backgrounds size the track from the image's height/width ratio times the grid's
        /// actual width; for example, an 800x200 image on a 400-wide grid gives 0.25 × 400 = 100.
        /// </summary>
        private void UpdateTrackSize()
        {
            // Gradient, solid color or a missing background all take the else branch with a fixed
            // 100 x 500 track.
            if (trackEntity.TrackBackgroundEntity != null &&
                trackEntity.TrackBackgroundEntity.FillType != FillType.Gradient &&
                trackEntity.TrackBackgroundEntity.FillType != FillType.Color)
            {
                // An image path with no extension changes nothing.
                if (Path.HasExtension(trackEntity.TrackBackgroundEntity.BackgroundImageFullPath))
                {
                    Drawing.Image img = null;

                    try
                    {
                        img = Drawing.Image.FromFile(trackEntity.TrackBackgroundEntity.BackgroundImageFullPath);
                        Double val = 0;
                        Double wdth = TrackGrid.ActualWidth;

                        // Both branches compute height divided by width, so the ratio is below 1
                        // for wide images and 1 or more for tall ones.
                        if (img.Height < img.Width)
                        {
                            val = img.Height / Convert.ToDouble(img.Width);
                        }
                        else
                        {
                            val = Convert.ToDouble(img.Height) / img.Width;
                        }

                        Double newhght = wdth * val;

                        // A zero height, as when the grid has not been measured yet, leaves
                        // TrackHeight unchanged.
                        if (newhght != 0)
                        {
                            trackEntity.TrackHeight = newhght;
                            UpdateTrackTop();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Load failures are logged with this namespace and swallowed, so the track
                        // keeps its previous size.
                        PlatformDiagnosticLogger.Instance.Logger.Error(
                            MethodBase.GetCurrentMethod().DeclaringType.Namespace,
                            ex.Message,
                            ex.StackTrace);
                    }
                    finally
                    {
                        // Disposing in finally releases the image file whether or not the load
                        // succeeded.
                        if (img != null)
                        {
                            img.Dispose();
                        }
                        img = null;
                    }
                }
            }
            else
            {
                trackEntity.TrackHeight = 100;
                trackEntity.TrackWidth = 500;
                UpdateTrackTop();
            }
        }

        /// <summary>
        /// Stores TrackGrid's vertical offset from its visual parent as TrackTopWRTCanvas.
        /// </summary>
        private void UpdateTrackTop()
        {
            Vector offsetVector = VisualTreeHelper.GetOffset(TrackGrid);
            Point topLeft = new Point(offsetVector.X, offsetVector.Y);

            // A zero offset is skipped, so a value measured earlier is kept.
            if (topLeft.Y != 0)
            {
                trackEntity.TrackTopWRTCanvas = topLeft.Y;
            }
        }

        private void TrackGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The top is refreshed before the size, and UpdateTrackSize refreshes it again after
            // it changes the height.
            UpdateTrackTop();
            UpdateTrackSize();
        }

        private void TrackGrid_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateTrackTop();
            UpdateTrackSize();
        }

        private void OrientationComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that is not a RangeOrientationType yields null and matches neither
            // branch, so the colors stay.
            var selectedItem = (sender as ComboBox).SelectedItem as RangeOrientationType?;

            if (selectedItem == RangeOrientationType.Vertical)
            {
                LeftSplitter.BorderBrush = Brushes.Red;
                RightSplitter.BorderBrush = Brushes.Green;
            }
            else if (selectedItem == RangeOrientationType.Horizontal)
            {
                RightSplitter.BorderBrush = Brushes.Red;
                LeftSplitter.BorderBrush = Brushes.Green;
            }
        }

        /// <summary>
        /// Each notch scales by 1.1 when the delta is zero or more and by 1/1.1 otherwise, around
        /// the cursor, so the point under the pointer stays put.
        /// </summary>
        private void ZoomGrid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var uiElement = sender as UIElement;

            var point = e.GetPosition(uiElement);

            // The element's RenderTransform must already be a MatrixTransform for this cast to
            // give a matrix.
            Matrix matrix = (uiElement.RenderTransform as MatrixTransform).Matrix;
            var scale = e.Delta >= 0 ? 1.1 : (1.0 / 1.1);

            matrix.ScaleAtPrepend(scale, scale, point.X, point.Y);
            uiElement.RenderTransform = new MatrixTransform(matrix);
        }

        private void ThumbRightSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Acts only once the right margin reaches the combined width of selector columns 2 and
            // 3.
            if (this.trackEntity.ThumbSelectorRightMarginVal >= this.trackEntity.RunLengthSelectorCol2Val +
                                           this.trackEntity.RunLengthSelectorCol3Val)
            {
                gridLength.GridUnitType = IfGridUnitType.Pixel;
                gridLength.Value = 4;
                trackEntity.ThumbPointerPositionCol1 = new IfGridLength(gridLength);
                // ThumbPointerPosition takes the current thumb width.
                gridLength.Value = trackEntity.ThumbWidthSelector.Value;
                trackEntity.ThumbPointerPosition = new IfGridLength(gridLength);
            }
        }

        private void ThumbLeftSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Mirrors the right-hand handler, but compares against columns 1 and 2.
            if (this.trackEntity.ThumbSelectorLeftMarginVal >= this.trackEntity.RunLengthSelectorCol1Val +
                                           this.trackEntity.RunLengthSelectorCol2Val)
            {
                //Left margin displacement
                gridLength.GridUnitType = IfGridUnitType.Pixel;
                // Pointer column 1 becomes 1 px and the pointer position becomes 0 px.
                gridLength.Value = 1;
                trackEntity.ThumbPointerPositionCol1 = new IfGridLength(gridLength);
                gridLength.Value = 0;
                trackEntity.ThumbPointerPosition = new IfGridLength(gridLength);
            }
        }

        private void ThumbGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // All four values are captured before CaptureMouse, so MouseMove reads a consistent
            // starting state.
            dragStartPoint = e.GetPosition(DragReferenceGrid);
            thumbStartPoint = ThumbGrid.TranslatePoint(new Point(0, 0), ZoomGrid);
            thumbHeight = ThumbGrid.ActualHeight;
            thumbWidth = ThumbGrid.ActualWidth;
            ThumbGrid.CaptureMouse();
        }

        private void ThumbGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (ThumbGrid.IsMouseCaptured)
            {
                // The new position is the thumb's start point plus the pointer's travel; for
                // example, a start of (100, 20) dragged by (30, -5) gives (130, 15).
                Vector dragdistance = Point.Subtract(e.GetPosition(DragReferenceGrid), dragStartPoint);
                Double newX = thumbStartPoint.X + dragdistance.X;
                Double newY = thumbStartPoint.Y + dragdistance.Y;


                // The left margin is clamped: 0 or below becomes 1 and anything past
                // MaxThumbLeftMarginValue becomes that maximum.
                if (newX > 0)
                {
                    if (newX > this.trackEntity.MaxThumbLeftMarginValue)
                    {
                        gridLength.GridUnitType = IfGridUnitType.Pixel;
                        gridLength.Value = this.trackEntity.MaxThumbLeftMarginValue;
                        trackEntity.ThumbSelectorLeftMargin = new IfGridLength(gridLength);
                    }
                    else
                    {
                        gridLength.GridUnitType = IfGridUnitType.Pixel;
                        gridLength.Value = newX;
                        trackEntity.ThumbSelectorLeftMargin = new IfGridLength(gridLength);
                    }
                }
                else
                {
                    gridLength.GridUnitType = IfGridUnitType.Pixel;
                    gridLength.Value = 1;
                    trackEntity.ThumbSelectorLeftMargin = new IfGridLength(gridLength);
                }

                this.gridLength.GridUnitType = IfGridUnitType.Pixel;
                this.gridLength.Value = this.thumbWidth;
                this.trackEntity.ThumbWidthSelector = new IfGridLength(this.gridLength);

                // The right margin uses the unclamped newX; with TrackWidth 500, thumb width 50
                // and newX 100 it is 350, and it falls to 1 when the thumb would reach the right
                // edge.
                if (trackEntity.TrackWidth - (newX + thumbWidth) > 0)
                {
                    gridLength.GridUnitType = IfGridUnitType.Pixel;
                    gridLength.Value = trackEntity.TrackWidth - (newX + thumbWidth);
                    trackEntity.ThumbSelectorRightMargin = new IfGridLength(gridLength);
                }
                else
                {
                    gridLength.GridUnitType = IfGridUnitType.Pixel;
                    gridLength.Value = 1;
                    trackEntity.ThumbSelectorRightMargin = new IfGridLength(gridLength);
                }

                // Vertical values are not clamped: the top margin is newY and the bottom margin is
                // whatever track height is left below the thumb.
                gridLength.GridUnitType = IfGridUnitType.Pixel;
                gridLength.Value = newY;
                trackEntity.ThumbSelectorTopMargin = new IfGridLength(gridLength);

                gridLength.GridUnitType = IfGridUnitType.Pixel;
                gridLength.Value = this.thumbHeight;
                this.trackEntity.ThumbHeightSelector = new IfGridLength(gridLength);

                gridLength.GridUnitType = IfGridUnitType.Pixel;
                gridLength.Value = trackEntity.TrackHeight - (newY + thumbHeight);
                trackEntity.ThumbSelectorBottomMargin = new IfGridLength(this.gridLength);
            }
        }

        private void ThumbGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing capture makes IsMouseCaptured false, so later moves no longer shift the
            // thumb.
            ThumbGrid.ReleaseMouseCapture();
        }
    }
}
