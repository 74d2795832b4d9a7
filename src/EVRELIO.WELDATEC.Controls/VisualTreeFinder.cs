/*
 * Walks up the visual tree to the nearest ancestor of type T, starting at the parent, so the
 * element itself is never returned; it returns null when there is no such ancestor.
 * VisualTreeHelper.GetParent throws for elements that are not visuals.
 */
using System.Windows;
using System.Windows.Media;

namespace EVRELIO.WELDATEC.Controls
{
    public static class VisualTreeFinder
    {
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;

            if (dObj is T)
                return dObj as T;

            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                    return dObj as T;
            }

            return null;
        }

    }
}
