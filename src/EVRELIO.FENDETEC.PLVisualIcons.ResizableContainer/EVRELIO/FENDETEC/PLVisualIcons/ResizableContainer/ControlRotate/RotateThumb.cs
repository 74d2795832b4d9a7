/*
 * Lets the user rotate an edited item by dragging this thumb. Drag start finds the item and its
 * canvas, saves the starting angle, registers an undo action and stores the vector from the
 * rotation center to the mouse. Each drag delta then sets the angle from that saved state. The
 * fields set at drag start are shared with the delta handler, so if start found no item or canvas,
 * dragging changes nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Runtime;
using System.Reflection;
using System.Collections.ObjectModel;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer.ControlRotate
{
    public class RotateThumb : Thumb
    {
        #region Private Members

        private Point _rotationCenter;
        private Vector _startVector;
        private double _initialAngle;
        private Canvas _parentCanvas;
        private IEditGalnera _editGalnera;
        private GalneraParameterBase _galneraParameter;
        /// <summary>
        /// Static, so one flag is shared by every instance; it is true from drag start until drag
        /// completes.
        /// </summary>
        public static bool IsRotationInProgress = false;
        private Point _relativeRotationCenter;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RotateThumb"/> class.
        /// </summary>
        public RotateThumb()
        {
            this.DragDelta += new DragDeltaEventHandler(RotateThumb_DragDelta);
            this.DragStarted += new DragStartedEventHandler(RotateThumb_DragStarted);
            this.DragCompleted += new DragCompletedEventHandler(RotateThumb_DragCompleted);
            // (0.5, 0.5) puts the rotation center at the middle of the item's bounds.
            _relativeRotationCenter = new Point(0.5, 0.5);
        }

        private void RotateThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            IsRotationInProgress = false;
        }

        private void RotateThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            IsRotationInProgress = true;
            ContentControl contentControl = DataContext as ContentControl;
            // Needs DataContext to be a ContentControl inside an IEditGalnera; otherwise the else
            // branch shows an error and no rotation state is set.
            _editGalnera = ITraversalHelper.GetInstance().GetParentGalnera(contentControl) as IEditGalnera;
            if (_editGalnera != null)
            {
                // The screen is marked dirty as soon as an item is found, even when no canvas is
                // found afterwards.
                ScreenManager.Instance.ActiveScreen.IsDirty = true;

                _galneraParameter = _editGalnera.GetGalneraParameters() as GalneraParameterBase;
                _parentCanvas = ITraversalHelper.GetInstance().GetParentGalneraCanvas(_editGalnera as IGalneraControlBase) as Canvas;

                if (_parentCanvas != null)
                {
                    _initialAngle = _galneraParameter.Angle;

                    var rotatedGalneras = new ObservableCollection<IEditGalnera>();
                    rotatedGalneras.Add(_editGalnera);
                    // Registered before any angle change in the delta handler.
                    UndoRedoManager.Instance.RegisterActionForUndo(ActionEnum.RotateDoubleClick, rotatedGalneras);

                    // Example: Left 100, Width 40, Top 50, Height 20 gives a center of (120, 60).
                    _rotationCenter = new Point(_galneraParameter.Left + _galneraParameter.Width * _relativeRotationCenter.X, _galneraParameter.Top + _galneraParameter.Height * _relativeRotationCenter.Y);
                    Point point = Mouse.GetPosition(_parentCanvas);
                    // Mouse position is taken relative to the same canvas the delta handler uses,
                    // so both vectors share one coordinate space.
                    _startVector = Point.Subtract(point, _rotationCenter);
                }
            }
            else
                EMDPMessageBox.ShowMessage(
                    LocalizationManager.GetString("lblVisIconMultiSelectError"),
                    LocalizationManager.GetString("MSG_TITLE_VIS_CANVAS"),
                    EVRELIO.WELDATEC.Common.MessageBoxButtons.OK,
                    EVRELIO.WELDATEC.Common.MessageBoxImage.Error,
                    Application.Current.MainWindow,
                    EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.OK);
        }

        /// <summary>
        /// Handles the DragDelta event of the Thumb control.
        /// </summary>
        private void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            try
            {
                if (_editGalnera != null && _parentCanvas != null)
                {
                    Vector newVector = Point.Subtract(Mouse.GetPosition(_parentCanvas), _rotationCenter);

                    // Signed angle in degrees, from -180 to 180. Example: start (10, 0) and new
                    // (0, 10) give 90.
                    double angle = Vector.AngleBetween(_startVector, newVector);

                    // Computed from the start angle each time, not added to the current one, so
                    // rounding does not build up; with 30 as the start angle, the 90 above sets
                    // 120.
                    _galneraParameter.Angle = _initialAngle + Math.Round(angle,2);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the drag goes on.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        #endregion
    }
}
