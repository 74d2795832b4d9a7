/*
 * Declares a WPF Canvas subclass that adds nothing beyond an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.Common.Controls
{
    public class IfFaceCanvas : Canvas
    {
        public IfFaceCanvas()
        {

        }
}
}
