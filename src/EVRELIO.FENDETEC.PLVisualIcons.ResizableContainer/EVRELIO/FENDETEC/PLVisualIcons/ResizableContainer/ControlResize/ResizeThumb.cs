/*
 * Resizes the control bound as the thumb's DataContext, together with the other selected galneras,
 * by dragging one side or corner. The thumb's own VerticalAlignment and HorizontalAlignment decide
 * which edges move. DragStarted resolves the galnera, its parameters and the parent layer canvas,
 * records the starting sizes and height-to-width ratio, and registers the whole group for undo.
 * Each DragDelta measures mouse movement on that canvas, rotates it into the galnera's frame,
 * clamps it to the minimum size, and writes Top, Left, Width and Height into the parameters. The
 * other selected galneras are then scaled by the same ratios, and the contents of container
 * galneras are shifted back by the edge's movement. DragCompleted clears the group lists and the
 * static in-progress flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using Entities = EVRELIO.FENDETEC.FendeTecFramework.Entities;
using UndoRedo = EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using PlatformCommon = EVRELIO.WELDATEC.Platform.Common;

namespace EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer.ControlResize
{
    /// <summary>
    /// Resizes controls by allowing the sides and corners of the control to be dragged.
    /// </summary>
    public class ResizeThumb : Thumb
    {
        /// <summary>
        /// Shared by every ResizeThumb instance: set in DragStarted unless the galnera is in
        /// preview mode, and reset in DragCompleted.
        /// </summary>
        public static bool IsResizingInProgress = false;

        private GalneraBase.GalneraParameterBase resizingParameters;
        private Entities.PL.Interfaces.IEditGalnera resizingGalnera;
        private Control resizingItem;
        /// <summary>
        /// These three lists are filled together in DragStarted, one entry per other selected
        /// galnera, and resizeGroup reads them with one shared index, so they must keep the same
        /// length and order.
        /// </summary>
        private ObservableCollection<GalneraBase.GalneraParameterBase> groupParametersToResize = new ObservableCollection<GalneraBase.GalneraParameterBase>();
        private ObservableCollection<Entities.PL.Interfaces.IEditGalnera> groupGalnerasToResize = new ObservableCollection<Entities.PL.Interfaces.IEditGalnera>();
        /// <summary>
        /// Offset handed to moveContentViscons: the opposite of how far the top or left edge moved
        /// in the current step, or zero on an axis where that edge stayed put.
        /// </summary>
        private Entities.PL.UIDataStructures.IfPoint centerPoint = new Entities.PL.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private Canvas parentCanvas = null;
        /// <summary>
        /// Last mouse position on parentCanvas; each DragDelta measures its change from here rather
        /// than from e.HorizontalChange and e.VerticalChange.
        /// </summary>
        private Entities.PL.UIDataStructures.IfPoint lastMousePoint = new Entities.PL.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        /// <summary>
        /// Summed angle of the galnera and its containers, computed once at drag start by
        /// GetControlAngle.
        /// </summary>
        private double resize_screen_angle;
        private bool isAspectRatioFixed;
        /// <summary>
        /// Starting Height divided by Width, e.g. 100 high and 200 wide gives 0.5; used to derive
        /// width change from height change when the aspect ratio is fixed.
        /// </summary>
        private double heightToWidthRatio;
        private List<Size> groupInitialSizes = new List<Size>();
        private Size initialSize = new Size();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeThumb"/> class.
        /// </summary>
        public ResizeThumb()
        {
            // All three handlers share the fields above, so DragStarted must run before DragDelta
            // for the parameters and canvas to be set.
            DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
            DragStarted += new DragStartedEventHandler(this.ResizeThumb_DragStarted);
            DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.ResizeThumb_DragCompleted);
        }

        /// <summary>
        /// Resolves what the drag acts on: the Control in the DataContext, its owning galnera, that
        /// galnera's parameters and the layer canvas the mouse is measured against.
        /// </summary>
        private void ResizeThumb_DragStarted()
        {
            resizingItem = this.DataContext as Control;
            resizingGalnera = (ITraversalHelper.GetInstance().GetParentGalnera(resizingItem) as Entities.PL.Interfaces.IEditGalnera);
            resizingParameters = resizingGalnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
            parentCanvas = ITraversalHelper.GetInstance().GetParentLayerCanvas(resizingGalnera as GalneraBase.IGalneraControlBase) as Canvas;
        }

        /// <summary>
        /// Handles the DragCompleted event of the Thumb control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Controls.Primitives.DragCompletedEventArgs"/> instance containing the event data.
        /// </param>
        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (resizingItem != null) // to jump this event call after a group move 
            {
                // DragStarted appends to these lists on every drag, so without clearing them the
                // next drag would also rescale the previous drag's group members.
                groupParametersToResize.Clear();
                groupInitialSizes.Clear();
                groupGalnerasToResize.Clear();
            }
            // Reset even when resizingItem is null, so the flag never stays set after a drag ends.
            IsResizingInProgress = false;
        }

        /// <summary>
        /// Adds the galnera's own Angle to the Angle of each container above it; e.g. 30 degrees
        /// inside a 15 degree container inside a 10 degree container gives 55 degrees.
        /// </summary>
        private double GetControlAngle()
        {
            //Here we resize a visicon which might be inside another visicon which is rendered with an angle.
            //in this scenario we get base resizing angle and add angle of containers 
            //(not contents),if the resizing visicon is inside a container
            double totalAngleRelatedToScreen = resizingParameters.Angle;
            
            IGalneraControlBase loopingGalnera = resizingGalnera as IGalneraControlBase;
            // The walk stops when the parent lookup yields nothing that is an IGalneraControlBase.
            while (loopingGalnera != null)
            {
                loopingGalnera = ITraversalHelper.GetInstance().GetParentContainerGalnera(loopingGalnera) as IGalneraControlBase;

                if (loopingGalnera != null)
                {
                    GalneraBase.GalneraParameterBase galnera = loopingGalnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
                    totalAngleRelatedToScreen += galnera.Angle;
                }
            }
            return totalAngleRelatedToScreen;
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            try
            {
                ResizeThumb_DragStarted();

                // In preview mode nothing is recorded and the in-progress flag stays unset, so
                // DragDelta later changes nothing either.
                if (!resizingParameters.IsPreviewMode)
                {
                    IsResizingInProgress = true;                
                    //Drag Started For Control Resize
                    if (resizingItem != null)
                    {
                        // Side thumbs stretch along one axis, so only a thumb aligned on both
                        // axes, a corner, keeps the aspect ratio.
                        isAspectRatioFixed = !(VerticalAlignment == VerticalAlignment.Stretch || HorizontalAlignment == HorizontalAlignment.Stretch);

                        initialSize.Height = resizingParameters.Height;
                        initialSize.Width = resizingParameters.Width;
                        heightToWidthRatio = (initialSize.Height / initialSize.Width);

                        Entities.PL.Screen.Screen activeScreen = FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen;
                        // The screen is marked dirty as soon as the drag starts, even if the mouse
                        // then never moves.
                        activeScreen.IsDirty = true;

                        ObservableCollection<Entities.PL.Interfaces.IEditGalnera> selectedVisiconGroup = activeScreen.GetSelectedViscons();

                        //moving resizing item as head
                        ObservableCollection<Entities.PL.Interfaces.IEditGalnera> allGroup = new ObservableCollection<Entities.PL.Interfaces.IEditGalnera>();
                        // The dragged galnera goes first into the undo group but is kept out of
                        // the group lists, since DragDelta resizes it directly.
                        allGroup.Add(resizingGalnera);
                        resize_screen_angle = GetControlAngle();
                        //moving the other items in a group if moving 
                        foreach (Entities.PL.Interfaces.IEditGalnera galnera in selectedVisiconGroup)
                        {
                            // Skipping the dragged galnera keeps it from being scaled a second
                            // time by resizeGroup.
                            if (resizingGalnera != galnera)
                            {
                                allGroup.Add(galnera);

                                groupGalnerasToResize.Add(galnera);

                                GalneraBase.GalneraParameterBase groupParameters = galnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;

                                groupParametersToResize.Add(groupParameters);
                                // Size takes width first, then height.
                                groupInitialSizes.Add(new Size(groupParameters.Width, groupParameters.Height));
                            }
                        }

                        // Baseline for the first DragDelta, so the first step measures movement
                        // from where the press happened.
                        lastMousePoint = GetCanvasMouseRelativePoint(parentCanvas);

                        // The group is registered before any DragDelta has changed a parameter.
                        UndoRedo.UndoRedoManager.Instance.RegisterActionForUndo(UndoRedo.ActionEnum.GroupPropertyChange, allGroup);//registering horizontal group for undo
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in setup is logged with the class's namespace, message and
                // stack trace and is not rethrown.
                PlatformCommon.Entities.PlatformDiagnosticLogger.Instance.Logger.Error(
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace,
                    ex.Message,
                    ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns (0, 0) when there is no canvas; both this and lastMousePoint then stay at zero,
        /// so every measured change is zero.
        /// </summary>
        private Entities.PL.UIDataStructures.IfPoint GetCanvasMouseRelativePoint(Canvas parentCanvas)
        {
            Entities.PL.UIDataStructures.IfPoint p = new Entities.PL.UIDataStructures.IfPoint();
            if (parentCanvas != null)
            {
                Point localmousepoint = Mouse.GetPosition(parentCanvas);
                p.X = localmousepoint.X;
                p.Y = localmousepoint.Y;
            }
            return p;
        }

        /// <summary>
        /// Handles the DragDelta event of the Thumb control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.
        /// </param>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            try
            {
                // e.Handled is still set below in preview mode, even though nothing is resized.
                if (!resizingParameters.IsPreviewMode)
                {
                    if (resizingItem != null)
                    {
                        double xDelta = 0d;
                        double yDelta = 0d;

                        // The summed angle rotates the mouse movement, while the item's own angle
                        // alone moves its Top and Left below.
                        double resizePointAngleInRad = ResizeHelper.DegreeToRadConverter(resize_screen_angle);
                        double itemRotationAngleInRad = ResizeHelper.DegreeToRadConverter(resizingParameters.Angle);

                        Entities.PL.UIDataStructures.IfPoint mousePoint = GetCanvasMouseRelativePoint(parentCanvas);

                        double horizontalChange = mousePoint.X - lastMousePoint.X;
                        double verticalChange= mousePoint.Y - lastMousePoint.Y;

                        lastMousePoint = mousePoint;
                        // Rotates the canvas movement by the negative angle into the galnera's own
                        // axes; at 90 degrees, moving the mouse down 10 gives a vertical change of
                        // 0 and a horizontal change of 10, so the item widens.
                        double rotatedVerticalChange = verticalChange * Math.Cos(resizePointAngleInRad) - horizontalChange * Math.Sin(resizePointAngleInRad);
                        double rotatedHorizontalChange = verticalChange * Math.Sin(resizePointAngleInRad) + horizontalChange * Math.Cos(resizePointAngleInRad);

                        // Reset each step so an edge that does not move the top or left passes
                        // zero to moveContentViscons.
                        centerPoint.X = 0;
                        centerPoint.Y = 0;
                        switch (VerticalAlignment)
                        {
                            // Dragging the top edge down shrinks the item, and the clamp keeps
                            // Height at or above the minimum: height 100, minimum 20, change 90
                            // gives yDelta 80 and height 20. Top and Left then move along the
                            // item's own rotated vertical axis.
                            case VerticalAlignment.Top:
                                {
                                    //resize from top
                                    yDelta = Math.Min(rotatedVerticalChange, resizingParameters.Height - (resizingGalnera as IGalneraControlBase).GetMinHeight());

                                    resizingParameters.Top = resizingParameters.Top + (yDelta * Math.Cos(itemRotationAngleInRad));
                                    resizingParameters.Left = resizingParameters.Left - (yDelta * Math.Sin(itemRotationAngleInRad));
                                    resizingParameters.Height = resizingParameters.Height - yDelta;
                                    centerPoint.Y = -yDelta;
                                    break;
                                }
                            // The sign is flipped because dragging the bottom down grows the item;
                            // only Height changes, since the top-left corner stays where it is.
                            case VerticalAlignment.Bottom:
                                {
                                    //resize from bottom
                                    yDelta = Math.Min(-rotatedVerticalChange, resizingParameters.Height - (resizingGalnera as IGalneraControlBase).GetMinHeight());
                                    resizingParameters.Height = resizingParameters.Height - yDelta;
                                    break;
                                }
                        }

                        // With a fixed ratio the width change comes from the already clamped
                        // height change: ratio 0.5 and height grown by 10 (yDelta -10) give xDelta
                        // 20, which the Right case turns into a width gain of 20.
                        if (isAspectRatioFixed)
                        {
                            double aspectBasedDelta = rotatedVerticalChange;
                            if (VerticalAlignment == VerticalAlignment.Top || VerticalAlignment == VerticalAlignment.Bottom)
                            {
                                aspectBasedDelta = -yDelta;
                            }
                            xDelta = aspectBasedDelta / heightToWidthRatio;

                            if (HorizontalAlignment == HorizontalAlignment.Left)
                            {
                                // Negated so that the Left case, where a positive xDelta shrinks
                                // the item, also grows it when the height grows.
                                xDelta = -xDelta;
                            }
                        }
                        else
                        {
                            xDelta = rotatedHorizontalChange;
                        }


                        switch (HorizontalAlignment)
                        {
                            case HorizontalAlignment.Left:
                                {
                                    // Dragging the left edge right shrinks the item, clamped to
                                    // the minimum width; Left and Top then move along the item's
                                    // own rotated horizontal axis.
                                    xDelta = Math.Min(xDelta, resizingParameters.Width - (resizingGalnera as IGalneraControlBase).GetMinWidth());
                                    resizingParameters.Left = resizingParameters.Left + (xDelta * Math.Cos(itemRotationAngleInRad));
                                    resizingParameters.Top = resizingParameters.Top + (xDelta * Math.Sin(itemRotationAngleInRad));
                                    resizingParameters.Width = resizingParameters.Width - xDelta;
                                    centerPoint.X = -xDelta;
                                    break;
                                }
                            case HorizontalAlignment.Right:
                                {
                                    // As with the bottom edge, the sign is flipped and only Width
                                    // changes.
                                    xDelta = Math.Min(-xDelta, resizingParameters.Width - (resizingGalnera as IGalneraControlBase).GetMinWidth());
                                    resizingParameters.Width = resizingParameters.Width - xDelta;
                                    break;
                                }
                        }


                        // Moves a container's contents back by the top or left edge's movement.
                        moveContentViscons(resizingGalnera, centerPoint);

                        // resize Horisontal Group
                        if (resizingGalnera != null && resizingGalnera.IsVisonSelected())
                        {
                            // Scales are taken against the starting size, not the previous step:
                            // starting width 200 now 250 gives 1.25, so a member that started 80
                            // wide is driven toward 100.
                            double widthScale = resizingParameters.Width / initialSize.Width;
                            double heightScale = resizingParameters.Height / initialSize.Height;
                            resizeGroup(widthScale, heightScale, HorizontalAlignment, VerticalAlignment);
                        }
                    }
                }
                // Marks the drag handled even in preview mode.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                PlatformCommon.Entities.PlatformDiagnosticLogger.Instance.Logger.Error(
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace,
                    ex.Message,
                    ex.StackTrace);
            }
        }


        private void moveContentViscons(Entities.PL.Interfaces.IEditGalnera editGalnera,  Entities.PL.UIDataStructures.IfPoint centerPoint)
        {
            // Only container galneras have contents to move; any other galnera is left alone.
            if (editGalnera is Entities.PL.Interfaces.IContainerGalnera)
            {
                Entities.PL.Interfaces.IGalnera container_galnera = (Entities.PL.Interfaces.IGalnera)editGalnera;

                var svContentList = container_galnera.GetContentViscons();

                foreach (var content_galnera in svContentList)
                {
                    ((Entities.PL.Interfaces.IEditGalnera)content_galnera).MoveGalnera(centerPoint, double.PositiveInfinity, double.PositiveInfinity);
                }
            }
        }

        /// <summary>
        /// For each other selected galnera, the target size is its starting size times the scale,
        /// and the shift is the target minus its current size. The shift is negated to match the
        /// subtract-from-size convention: starting height 50, scale 1.2, current 55 gives target
        /// 60, shift 5, negated to -5, so the height becomes 60. Members move on plain Top and Left
        /// without any rotation.
        /// </summary>
        private void resizeGroup(double widthScale, double heightScale, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            double xShift;
            double yShift;

            int index = 0;
            foreach (GalneraBase.GalneraParameterBase groupParameters in groupParametersToResize)
            {
                // The one index pairs each parameters entry with its galnera and starting size.
                Entities.PL.Interfaces.IEditGalnera groupGalnera  = groupGalnerasToResize[index];
                Size groupInitialSize = groupInitialSizes[index]; index++;

                {
                    // Reset per member so one member's edge shift does not carry over to the next.
                    centerPoint.X = 0;
                    centerPoint.Y = 0;

                    double newHeight = groupInitialSize.Height * heightScale;
                    double newWidth = groupInitialSize.Width * widthScale;
                    yShift = newHeight - groupParameters.Height;
                    xShift = newWidth - groupParameters.Width;

                    switch (verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            {
                                // Moving Top by the same shift that comes off Height keeps the
                                // bottom edge fixed, as when dragging the top thumb.
                                yShift = Math.Min(-yShift, groupParameters.Height - (groupGalnera as IGalneraControlBase).GetMinHeight());

                                groupParameters.Top = groupParameters.Top + yShift;
                                groupParameters.Height = groupParameters.Height - yShift;
                                centerPoint.Y = -yShift;
                                break;
                            }
                        case VerticalAlignment.Bottom:
                            {
                                yShift = Math.Min(-yShift, groupParameters.Height - (groupGalnera as IGalneraControlBase).GetMinHeight());
                                groupParameters.Height = groupParameters.Height - yShift;
                                break;
                            }
                    }


                    switch (horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            {
                                xShift = Math.Min(-xShift, groupParameters.Width - (groupGalnera as IGalneraControlBase).GetMinWidth());
                                groupParameters.Left = groupParameters.Left + xShift;
                                groupParameters.Width = groupParameters.Width - xShift;
                                centerPoint.X = -xShift;
                                break;
                            }
                        case HorizontalAlignment.Right:
                            {
                                xShift = Math.Min(-xShift, groupParameters.Width - (groupGalnera as IGalneraControlBase).GetMinWidth());

                                groupParameters.Width = groupParameters.Width - xShift;
                                break;
                            }
                    }
                }

                moveContentViscons(groupGalnera, centerPoint);
            }
        }

        public static class ResizeHelper
        {
            public static Vector TransformGalneraCoordinate(double horizontalChange, double verticalChange, double angleInRad)
            {
               // Rotates (horizontalChange, verticalChange) by the positive angle; (10, 0) at 90
               // degrees becomes about (0, 10).
               return new Vector()
                    {
                        X = horizontalChange * Math.Cos(angleInRad) - verticalChange * Math.Sin(angleInRad),
                        Y = horizontalChange * Math.Sin(angleInRad) + verticalChange * Math.Cos(angleInRad)
                    };
            }

            public static double DegreeToRadConverter(double angleInDegree)
            {
                // The remainder keeps the sign of the input: 450 gives 90 degrees, pi/2, and -450
                // gives -90 degrees, -pi/2.
                return ((angleInDegree % 360) * Math.PI) / 180;
            }
        }
    }
}
