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
        public static bool IsResizingInProgress = false;

        private GalneraBase.GalneraParameterBase thumbGalnera;
        private Entities.PL.Interfaces.IEditGalnera thumbEditGalnera;
        private Control resizingItem;
        private ObservableCollection<GalneraBase.GalneraParameterBase> horizontalGroupToBeMoved = new ObservableCollection<GalneraBase.GalneraParameterBase>();
        private ObservableCollection<Entities.PL.Interfaces.IEditGalnera> horizontalGroupEditViscons = new ObservableCollection<Entities.PL.Interfaces.IEditGalnera>();
        private Entities.PL.UIDataStructures.IfPoint centerPoint = new Entities.PL.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private Canvas parentCanvas = null;
        private Entities.PL.UIDataStructures.IfPoint controlResizeInitialPoint = new Entities.PL.UIDataStructures.IfPoint() { X = 0, Y = 0 };
        private double resize_screen_angle;
        private bool isAspectRatioFixed;
        private double thumbImageRatio;
        private List<Size> horizontalGroupImageRatio = new List<Size>();
        private Size resizeImageSize = new Size();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizeThumb"/> class.
        /// </summary>
        public ResizeThumb()
        {
            DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
            DragStarted += new DragStartedEventHandler(this.ResizeThumb_DragStarted);
            DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.ResizeThumb_DragCompleted);
        }

        private void ResizeThumb_DragStarted()
        {
            resizingItem = this.DataContext as Control;
            thumbEditGalnera = (ITraversalHelper.GetInstance().GetParentGalnera(resizingItem) as Entities.PL.Interfaces.IEditGalnera);
            thumbGalnera = thumbEditGalnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;
            parentCanvas = ITraversalHelper.GetInstance().GetParentLayerCanvas(thumbEditGalnera as GalneraBase.IGalneraControlBase) as Canvas;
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
                horizontalGroupToBeMoved.Clear();
                horizontalGroupImageRatio.Clear();
                horizontalGroupEditViscons.Clear();
            }
            IsResizingInProgress = false;
        }

        private double GetControlAngle()
        {
            //Here we resize a visicon which might be inside another visicon which is rendered with an angle.
            //in this scenario we get base resizing angle and add angle of containers 
            //(not contents),if the resizing visicon is inside a container
            double totalAngleRelatedToScreen = thumbGalnera.Angle;
            
            IGalneraControlBase loopingGalnera = thumbEditGalnera as IGalneraControlBase;
            while (loopingGalnera != null)
            {
                IGalneraControlBase currentGalnera = ITraversalHelper.GetInstance().GetParentContainerGalnera(loopingGalnera) as IGalneraControlBase;

                loopingGalnera = currentGalnera;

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

                if (!thumbGalnera.IsPreviewMode)
                {
                    IsResizingInProgress = true;                
                    //Drag Started For Control Resize
                    if (resizingItem != null)
                    {
                        isAspectRatioFixed = !(VerticalAlignment == VerticalAlignment.Stretch || HorizontalAlignment == HorizontalAlignment.Stretch);

                        resizeImageSize.Height = thumbGalnera.Height;
                        resizeImageSize.Width = thumbGalnera.Width;
                        thumbImageRatio = (resizeImageSize.Height / resizeImageSize.Width);

                        Entities.PL.Screen.Screen activeScreen = FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen;
                        activeScreen.IsDirty = true;

                        ObservableCollection<Entities.PL.Interfaces.IEditGalnera> selectedVisiconGroup = activeScreen.GetSelectedViscons();

                        //moving resizing item as head
                        ObservableCollection<Entities.PL.Interfaces.IEditGalnera> allGroup = new ObservableCollection<Entities.PL.Interfaces.IEditGalnera>();
                        allGroup.Add(thumbEditGalnera);
                        resize_screen_angle = GetControlAngle();
                        //moving the other items in a group if moving 
                        foreach (Entities.PL.Interfaces.IEditGalnera galnera in selectedVisiconGroup)
                        {
                            if (thumbEditGalnera != galnera)
                            {
                                allGroup.Add(galnera);

                                horizontalGroupEditViscons.Add(galnera);

                                GalneraBase.GalneraParameterBase fendetec_l_a_image = galnera.GetGalneraParameters() as GalneraBase.GalneraParameterBase;

                                horizontalGroupToBeMoved.Add(fendetec_l_a_image);
                                horizontalGroupImageRatio.Add(new Size(fendetec_l_a_image.Width, fendetec_l_a_image.Height));
                            }
                        }

                        controlResizeInitialPoint = GetCanvasMouseRelativePoint(parentCanvas);

                        UndoRedo.UndoRedoManager.Instance.RegisterActionForUndo(UndoRedo.ActionEnum.GroupPropertyChange, allGroup);//registering horizontal group for undo
                    }
                }
            }
            catch (Exception ex)
            {
                PlatformCommon.Entities.PlatformDiagnosticLogger.Instance.Logger.Error(
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace,
                    ex.Message,
                    ex.StackTrace);
            }
        }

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
                if (!thumbGalnera.IsPreviewMode)
                {
                    if (resizingItem != null)
                    {
                        double xDelta = 0d;
                        double yDelta = 0d;

                        double resizePointAngleInRad = ResizeHelper.DegreeToRadConverter(resize_screen_angle);
                        double itemRotationAngleInRad = ResizeHelper.DegreeToRadConverter(thumbGalnera.Angle);

                        Entities.PL.UIDataStructures.IfPoint centerpoint = GetCanvasMouseRelativePoint(parentCanvas);

                        double horizontalChange = centerpoint.X - controlResizeInitialPoint.X;
                        double verticalChange= centerpoint.Y - controlResizeInitialPoint.Y;

                        controlResizeInitialPoint = centerpoint;
                        double transerHorizantalchange = verticalChange * Math.Cos(resizePointAngleInRad) - horizontalChange * Math.Sin(resizePointAngleInRad);
                        double tranverticalChange = verticalChange * Math.Sin(resizePointAngleInRad) + horizontalChange * Math.Cos(resizePointAngleInRad);

                        centerPoint.X = 0;
                        centerPoint.Y = 0;
                        switch (VerticalAlignment)
                        {
                            case VerticalAlignment.Top:
                                {
                                    //resize from top
                                    yDelta = Math.Min(transerHorizantalchange, thumbGalnera.Height - (thumbEditGalnera as IGalneraControlBase).GetMinHeight());

                                    thumbGalnera.Top = thumbGalnera.Top + (yDelta * Math.Cos(itemRotationAngleInRad));
                                    thumbGalnera.Left = thumbGalnera.Left - (yDelta * Math.Sin(itemRotationAngleInRad));
                                    thumbGalnera.Height = thumbGalnera.Height - yDelta;
                                    centerPoint.Y = -yDelta;
                                    break;
                                }
                            case VerticalAlignment.Bottom:
                                {
                                    //resize from bottom
                                    yDelta = Math.Min(-transerHorizantalchange, thumbGalnera.Height - (thumbEditGalnera as IGalneraControlBase).GetMinHeight());
                                    thumbGalnera.Height = thumbGalnera.Height - yDelta;
                                    break;
                                }
                        }

                        if (isAspectRatioFixed)
                        {
                            double aspectBasedDelta = transerHorizantalchange;
                            if (VerticalAlignment == VerticalAlignment.Top || VerticalAlignment == VerticalAlignment.Bottom)
                            {
                                aspectBasedDelta = -yDelta;
                            }
                            xDelta = aspectBasedDelta / thumbImageRatio;

                            if (HorizontalAlignment == HorizontalAlignment.Left)
                            {
                                xDelta = -xDelta;
                            }
                        }
                        else
                        {
                            xDelta = tranverticalChange;
                        }


                        switch (HorizontalAlignment)
                        {
                            case HorizontalAlignment.Left:
                                {
                                    xDelta = Math.Min(xDelta, thumbGalnera.Width - (thumbEditGalnera as IGalneraControlBase).GetMinWidth());
                                    thumbGalnera.Left = thumbGalnera.Left + (xDelta * Math.Cos(itemRotationAngleInRad));
                                    thumbGalnera.Top = thumbGalnera.Top + (xDelta * Math.Sin(itemRotationAngleInRad));
                                    thumbGalnera.Width = thumbGalnera.Width - xDelta;
                                    centerPoint.X = -xDelta;
                                    break;
                                }
                            case HorizontalAlignment.Right:
                                {
                                    xDelta = Math.Min(-xDelta, thumbGalnera.Width - (thumbEditGalnera as IGalneraControlBase).GetMinWidth());
                                    thumbGalnera.Width = thumbGalnera.Width - xDelta;
                                    break;
                                }
                        }


                        moveContentViscons(thumbEditGalnera, centerPoint);

                        // resize Horisontal Group
                        if (thumbEditGalnera != null && thumbEditGalnera.IsVisonSelected())
                        {
                            double widthScale = thumbGalnera.Width / resizeImageSize.Width;
                            double heightScale = thumbGalnera.Height / resizeImageSize.Height;
                            resizeHorizontalGroup(widthScale, heightScale, HorizontalAlignment, VerticalAlignment);
                        }
                    }
                }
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

        private void resizeHorizontalGroup(double horizontalChange, double verticalChange, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
        {
            double xShift;
            double yShift;

            int index = 0;
            foreach (GalneraBase.GalneraParameterBase width in horizontalGroupToBeMoved)
            {
                Entities.PL.Interfaces.IEditGalnera horizontalEditGalnera  = horizontalGroupEditViscons[index];
                Size currentGroupImageSize = horizontalGroupImageRatio[index]; index++;

                {
                    GalneraBase.GalneraParameterBase widthImage = width as GalneraBase.GalneraParameterBase;
                    centerPoint.X = 0;
                    centerPoint.Y = 0;

                    double newHeight = currentGroupImageSize.Height * verticalChange;
                    double newWidth = currentGroupImageSize.Width * horizontalChange;
                    yShift = newHeight - widthImage.Height;
                    xShift = newWidth - widthImage.Width;

                    switch (verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            {
                                yShift = Math.Min(-yShift, widthImage.Height - (horizontalEditGalnera as IGalneraControlBase).GetMinHeight());

                                widthImage.Top = widthImage.Top + yShift;
                                widthImage.Height = widthImage.Height - yShift;
                                centerPoint.Y = -yShift;
                                break;
                            }
                        case VerticalAlignment.Bottom:
                            {
                                yShift = Math.Min(-yShift, widthImage.Height - (horizontalEditGalnera as IGalneraControlBase).GetMinHeight());
                                widthImage.Height = widthImage.Height - yShift;
                                break;
                            }
                    }


                    switch (horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            {
                                xShift = Math.Min(-xShift, widthImage.Width - (horizontalEditGalnera as IGalneraControlBase).GetMinWidth());
                                widthImage.Left = widthImage.Left + xShift;
                                widthImage.Width = widthImage.Width - xShift;
                                centerPoint.X = -xShift;
                                break;
                            }
                        case HorizontalAlignment.Right:
                            {
                                xShift = Math.Min(-xShift, widthImage.Width - (horizontalEditGalnera as IGalneraControlBase).GetMinWidth());

                                widthImage.Width = widthImage.Width - xShift;
                                break;
                            }
                    }
                }

                moveContentViscons(horizontalEditGalnera, centerPoint);
            }
        }

        public static class ResizeHelper
        {
            public static Vector TransformGalneraCoordinate(double horizontalChange, double verticalChange, double angleInRad)
            {
               return new Vector()
                    {
                        X = horizontalChange * Math.Cos(angleInRad) - verticalChange * Math.Sin(angleInRad),
                        Y = horizontalChange * Math.Sin(angleInRad) + verticalChange * Math.Cos(angleInRad)
                    };
            }

            public static double DegreeToRadConverter(double angleInDegree)
            {
                return ((angleInDegree % 360) * Math.PI) / 180;
            }
        }
    }
}
