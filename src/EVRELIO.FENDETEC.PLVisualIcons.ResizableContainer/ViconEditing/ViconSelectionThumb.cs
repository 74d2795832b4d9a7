/*
 * Lets the user drag an endpoint of a galnera on its layer canvas. On DragStarted the thumb
 * resolves its control, the owning edit galnera, its parameters and the parent canvas from the
 * DataContext. It then marks the active screen dirty, gathers the other selected galneras with
 * their sizes and registers the group for undo. Each DragDelta measures the mouse travel since the
 * last event in canvas coordinates, adds it to the start or end point chosen by Tag and moves the
 * thumb to that point. DragCompleted empties the per-drag lists and clears the shared IsDragging
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using Entities = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using GalneraBase = EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using FendeTecSubSystem = EVRELIO.FENDETEC.FendeTecSubSystem;
using UndoRedo = EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using PlatformCommon = EVRELIO.WELDATEC.Platform.Common;

namespace ViconEditing
{
    internal sealed class ViconSelectionThumb : Thumb
    {
        private GalneraParameterBase thisGalnera ;
        private Entities.Interfaces.IEditGalnera thisEditGalnera ;
        private Control thisControl;
        /// <summary>
        /// These three lists are filled together at drag start, so one index refers to the same
        /// other selected galnera's parameters, edit galnera and size. They are also cleared
        /// together when the drag completes.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase> visiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase>();
        private System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> editVisiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
        private Entities.UIDataStructures.IfPoint controlMovedPositionInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private Canvas thisParentCanvas = null;
        /// <summary>
        /// Mouse position on the parent canvas at the previous event; each DragDelta moves by the
        /// difference from it and then replaces it.
        /// </summary>
        private Entities.UIDataStructures.IfPoint lastMousePointInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        /// <summary>
        /// Sum of this galnera's angle and the angles of all its containing galneras, taken at drag
        /// start.
        /// </summary>
        private double screenAngle;
        List<System.Windows.Size> sizesOfVisiconsToBeMoved = new List<System.Windows.Size>();
        private System.Windows.Size thisGalneraSize = new System.Windows.Size();

        /// <summary>
        /// Because this flag is static, one flag covers every thumb. It is true from a drag start
        /// outside preview mode until any drag completes.
        /// </summary>
        public static bool IsDragging;

        static ViconSelectionThumb()
        {
            IsDragging = false;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ViconSelectionThumb"/> class.
        /// </summary>
        public ViconSelectionThumb()
        {
            thisGalneraSize = new System.Windows.Size();
            screenAngle = 0;
            thisEditGalnera = null;
            thisControl = null;
            lastMousePointInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
            controlMovedPositionInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
            visiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase>();
            editVisiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
            thisParentCanvas = null;
            sizesOfVisiconsToBeMoved = new List<System.Windows.Size>();

            DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);
            DragStarted += new DragStartedEventHandler(this.MoveThumb_DragStarted);
            DragCompleted += new DragCompletedEventHandler(this.MoveThumb_DragCompleted);
        }

        /// <summary>
        /// Resolves everything from the DataContext again at each drag start. The DataContext must
        /// be a Control inside an edit galnera; otherwise thisEditGalnera is null, the next line
        /// throws, and the exception ends in DragStarted's catch and log.
        /// </summary>
        private void Populate_Thumb_Properties()
        {
            thisControl = this.DataContext as Control;
            
            thisEditGalnera = (ITraversalHelper.GetInstance().GetParentGalnera(thisControl) as Entities.Interfaces.IEditGalnera);
            
            thisGalnera = thisEditGalnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
            
            thisParentCanvas = ITraversalHelper.GetInstance().GetParentLayerCanvas(thisEditGalnera as GalneraBase.IGalneraControlBase) as Canvas;
        }

        /// <summary>
        /// Handles the DragCompleted event of the ViconSelectionThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragCompletedEventArgs"/> instance containing the event data.</param>
        private void MoveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (thisControl != null) // to jump this event call after a group move 
            {
                visiconsToBeMoved.Clear();
                sizesOfVisiconsToBeMoved.Clear();
                editVisiconsToBeMoved.Clear();
            }
            // Reset even when the lists were left alone, so a finished drag never leaves the
            // shared flag set.
            IsDragging = false;
        }

        /// <summary>
        /// Gets the angle of the control.
        /// </summary>
        /// <returns></returns>
        private double GetControlAngle()
        {
            //Here we resize a visicon which might be inside another visicon which is rendered with an angle.
            //in this scenario we get base resizing angle and add angle of containers 
            //(not contents),if the resizing visicon is inside a container
            double totalAngleRelatedToScreen = thisGalnera.Angle;
            IGalneraControlBase loopingGalnera = thisEditGalnera as IGalneraControlBase;
            // Walks outward through containers until the helper returns nothing that is a galnera
            // control. For example, a galnera at 10 degrees inside containers at 20 and 30 degrees
            // gives 60.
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

        /// <summary>
        /// Handles the DragStarted event of the ViconSelectionThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragStartedEventArgs"/> instance containing the event data.</param>
        private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            try
            {
                Populate_Thumb_Properties();

                // In preview mode nothing is gathered and IsDragging stays false.
                if (!thisGalnera.IsPreviewMode)
                {
                    IsDragging = true;

                    //Drag Started For Control Move
                    if (thisControl != null)
                    {
                        // Absolute differences give a positive size even when the end lies left of
                        // or above the start: start (50, 40) and end (10, 100) give 40 by 60.
                        thisGalneraSize.Width = Math.Abs(thisGalnera.Endx - thisGalnera.Startx);
                        thisGalneraSize.Height = Math.Abs(thisGalnera.Endy - thisGalnera.Starty);
                        heightToWidthRatio = (thisGalneraSize.Height / thisGalneraSize.Width);

                        Entities.Screen.Screen activeScreen = FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen;
                        // The screen is marked changed as soon as a drag starts, whether or not
                        // the mouse then moves.
                        activeScreen.IsDirty = true;

                        System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> selectedVisiconGroup = activeScreen.GetSelectedViscons();

                        //moving resizing item as head
                        System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> allGroup = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
                        // The dragged galnera goes in first so it heads the group registered for
                        // undo.
                        allGroup.Add(thisEditGalnera);



                        screenAngle = GetControlAngle();

                        //moving the other items in a group if moving 
                        foreach (Entities.Interfaces.IEditGalnera galnera in selectedVisiconGroup)
                        {
                            // Skips the dragged galnera when it is also selected, so it is neither
                            // listed twice for undo nor counted among the others.
                            if (thisEditGalnera != galnera)
                            {
                                allGroup.Add(galnera);
                                editVisiconsToBeMoved.Add(galnera);
                                GalneraBase.GalneraParameterBase otherGalneraParameters = galnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
                                visiconsToBeMoved.Add(otherGalneraParameters);
                                sizesOfVisiconsToBeMoved.Add(new System.Windows.Size(Math.Abs(otherGalneraParameters.Endx - otherGalneraParameters.Startx), Math.Abs(otherGalneraParameters.Endy - otherGalneraParameters.Starty)));
                            }
                        }

                        // Sets the base point for the first DragDelta. Without it, the first shift
                        // would be measured from the previous drag's last point or from (0, 0).
                        lastMousePointInCanvas = GetCanvasMouseRelativePoint(thisParentCanvas);

                        // Registered at drag start, before any DragDelta changes a coordinate.
                        UndoRedo.UndoRedoManager.Instance.RegisterActionForUndo(UndoRedo.ActionEnum.GroupPropertyChange, allGroup);//registering horizontal group for undo
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures are logged with this class's namespace and are not rethrown, so the
                // drag itself goes on.
                PlatformCommon.Entities.PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace, exc.Message, exc.StackTrace);
            }
        }

        /// <summary>
        /// Returns (0, 0) when no canvas is given; otherwise returns the current mouse position
        /// relative to that canvas.
        /// </summary>
        private Entities.UIDataStructures.IfPoint GetCanvasMouseRelativePoint(Canvas parentCanvas)
        {
            Entities.UIDataStructures.IfPoint p = new Entities.UIDataStructures.IfPoint();
            if (parentCanvas != null)
            {
                System.Windows.Point localmousepoint = System.Windows.Input.Mouse.GetPosition(parentCanvas);
                p.X = localmousepoint.X;
                p.Y = localmousepoint.Y;
            }
            return p;
        }

        /// <summary>
        /// Handles the DragDelta event of the ViconSelectionThumb control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.Primitives.DragDeltaEventArgs"/> instance containing the event data.</param>
        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // There is nothing to move until a drag start has resolved both the galnera and its
            // canvas.
            if (thisGalnera == null || thisParentCanvas == null)
                return;

            Entities.UIDataStructures.IfPoint mousePointInCanvas = GetCanvasMouseRelativePoint(thisParentCanvas);

            // The shift comes from the mouse position, not from the event's change values: a last
            // point of (100, 50) and a current point of (104, 47) shift the endpoint by (4, -3).
            double xShift = mousePointInCanvas.X - lastMousePointInCanvas.X;
            double yShift = mousePointInCanvas.Y - lastMousePointInCanvas.Y;

            // Tag picks the endpoint to move. With any other Tag no point moves, but the last
            // mouse point still advances.
            if ((string)Tag == "move_visicon_to_endpoint")
            {
                thisGalnera.Endx += xShift;
                thisGalnera.Endy += yShift;

                // The thumb follows the moved point, so it stays on the endpoint it handles.
                System.Windows.Controls.Canvas.SetLeft(this, thisGalnera.Endx);
                System.Windows.Controls.Canvas.SetTop(this, thisGalnera.Endy);
            }
            else if ((string)Tag == "move_visicon_to_startpoint")
            {
                thisGalnera.Startx += xShift;
                thisGalnera.Starty += yShift;

                System.Windows.Controls.Canvas.SetLeft(this, thisGalnera.Startx);
                System.Windows.Controls.Canvas.SetTop(this, thisGalnera.Starty);

            }

            // Replacing the last point makes every shift incremental; keeping the old one would
            // add the full travel again at each event.
            lastMousePointInCanvas = mousePointInCanvas;
            // Redraws the control so the new endpoint shows at once.
            if (thisControl != null)
                thisControl.InvalidateVisual();
        }

        private double heightToWidthRatio;
    }
}
