/*
 * Drags a control around a Canvas: on each DragDelta the thumb takes the Control bound as its
 * DataContext and adds the drag's horizontal and vertical change to that control's Canvas.Left and
 * Canvas.Top.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer.ControlMove
{
    public class MoveThumb : Thumb
    {
        public MoveThumb()
        {
            DragDelta += new DragDeltaEventHandler(this.ControlMove_DragDelta);
        }

        private void ControlMove_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Control designerItem = this.DataContext as Control;

            // A DataContext that is not a Control makes the drag do nothing.
            if (designerItem != null)
            {
                double left = System.Windows.Controls.Canvas.GetLeft(designerItem);
                double top = System.Windows.Controls.Canvas.GetTop(designerItem);

                System.Windows.Controls.Canvas.SetLeft(designerItem, left + e.HorizontalChange);
                System.Windows.Controls.Canvas.SetTop(designerItem, top + e.VerticalChange);
            }
        }
    }
}
