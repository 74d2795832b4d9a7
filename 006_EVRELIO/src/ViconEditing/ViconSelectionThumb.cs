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
        private System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase> visiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase>();
        private System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> editVisiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
        private Entities.UIDataStructures.IfPoint controlMovedPositionInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private Canvas thisParentCanvas = null;
        private Entities.UIDataStructures.IfPoint moveThumbInitPointInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private double screenAngle;
        List<System.Windows.Size> imageSizesOfVisiconsToBeMoved = new List<System.Windows.Size>();
        private System.Windows.Size currentImageSize = new System.Windows.Size();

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
            currentImageSize = new System.Windows.Size();
            screenAngle = 0;
            thisEditGalnera = null;
            thisControl = null;
            moveThumbInitPointInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
            controlMovedPositionInCanvas = new Entities.UIDataStructures.IfPoint() { X = 0, Y = 0 };
            visiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<GalneraParameterBase>();
            editVisiconsToBeMoved = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
            thisParentCanvas = null;
            imageSizesOfVisiconsToBeMoved = new List<System.Windows.Size>();

            DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);
            DragStarted += new DragStartedEventHandler(this.MoveThumb_DragStarted);
            DragCompleted += new DragCompletedEventHandler(this.MoveThumb_DragCompleted);
        }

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
                imageSizesOfVisiconsToBeMoved.Clear();
                editVisiconsToBeMoved.Clear();
            }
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
            while (loopingGalnera != null)
            {
                IGalneraControlBase parent_visicon = ITraversalHelper.GetInstance().GetParentContainerGalnera(loopingGalnera) as IGalneraControlBase;
                loopingGalnera = parent_visicon;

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

                if (!thisGalnera.IsPreviewMode)
                {
                    IsDragging = true;

                    //Drag Started For Control Move
                    if (thisControl != null)
                    {
                        currentImageSize.Width = Math.Abs(thisGalnera.Endx - thisGalnera.Startx);
                        currentImageSize.Height = Math.Abs(thisGalnera.Endy - thisGalnera.Starty);
                        thumbImageSizeRatio = (currentImageSize.Height / currentImageSize.Width);

                        Entities.Screen.Screen activeScreen = FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen;
                        activeScreen.IsDirty = true;

                        System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> selectedVisiconGroup = activeScreen.GetSelectedViscons();

                        //moving resizing item as head
                        System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera> allGroup = new System.Collections.ObjectModel.ObservableCollection<Entities.Interfaces.IEditGalnera>();
                        allGroup.Add(thisEditGalnera);



                        screenAngle = GetControlAngle();

                        //moving the other items in a group if moving 
                        foreach (Entities.Interfaces.IEditGalnera galnera in selectedVisiconGroup)
                        {
                            if (thisEditGalnera != galnera)
                            {
                                allGroup.Add(galnera);
                                editVisiconsToBeMoved.Add(galnera);
                                GalneraBase.GalneraParameterBase inactiveVisoconParameter = galnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
                                visiconsToBeMoved.Add(inactiveVisoconParameter);
                                imageSizesOfVisiconsToBeMoved.Add(new System.Windows.Size(Math.Abs(inactiveVisoconParameter.Endx - inactiveVisoconParameter.Startx), Math.Abs(inactiveVisoconParameter.Endy - inactiveVisoconParameter.Starty)));
                            }
                        }

                        moveThumbInitPointInCanvas = GetCanvasMouseRelativePoint(thisParentCanvas);

                        UndoRedo.UndoRedoManager.Instance.RegisterActionForUndo(UndoRedo.ActionEnum.GroupPropertyChange, allGroup);//registering horizontal group for undo
                    }
                }
            }
            catch (Exception exc)
            {
                PlatformCommon.Entities.PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace, exc.Message, exc.StackTrace);
            }
        }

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
            if (thisGalnera == null || thisParentCanvas == null)
                return;

            Entities.UIDataStructures.IfPoint newControlMovedPositionInCanvas = GetCanvasMouseRelativePoint(thisParentCanvas);

            double xShift = newControlMovedPositionInCanvas.X - moveThumbInitPointInCanvas.X;
            double yShift = newControlMovedPositionInCanvas.Y - moveThumbInitPointInCanvas.Y;

            if ((string)Tag == "move_visicon_to_endpoint")
            {
                thisGalnera.Endx += xShift;
                thisGalnera.Endy += yShift;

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

            moveThumbInitPointInCanvas = newControlMovedPositionInCanvas;
            if (thisControl != null)
                thisControl.InvalidateVisual();
        }

        private double thumbImageSizeRatio;
    }
}
