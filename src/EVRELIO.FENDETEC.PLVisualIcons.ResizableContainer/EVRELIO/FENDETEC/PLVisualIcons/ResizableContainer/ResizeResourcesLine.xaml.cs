/*
 * Same pattern as the other resource dictionary: decorator visibility starts Hidden and is a plain
 * get/set with no change notification.
 */
using System.Windows;

namespace EVRELIO.FENDETEC.PLVisualIcons.ResizableContainer
{
    public partial class ResizeResourcesLine : ResourceDictionary
    {
        private Visibility _allDecoratorsVisibility = Visibility.Hidden;
        public ResizeResourcesLine()
        {
        }

        public Visibility AllDecoratorsVisibility
        {
            get { return _allDecoratorsVisibility; }
            set { _allDecoratorsVisibility = value; }
        }
    }
}
