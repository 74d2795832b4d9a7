/*
 * Code-behind for a resource dictionary whose decorator visibility starts Hidden; the property is
 * a plain get/set with no change notification.
 */
using System.Windows;


namespace EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer
{
    public partial class ResizeResources : ResourceDictionary
    {
        private Visibility _allDecoratorsVisibility = Visibility.Hidden;
        public ResizeResources()
        {
        }

        public Visibility AllDecoratorsVisibility
        {
            get { return _allDecoratorsVisibility; }
            set { _allDecoratorsVisibility = value; }
        }
    }
}
