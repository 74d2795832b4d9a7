// Stand-in for the commercial Divelements SandDock library: the dock site is a WPF DockPanel whose
// children dock to its sides (DockPanel.Dock) and whose last child fills the middle; split containers
// share their room equally between their visible children. No splitter bars, dragging or floating.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Divelements.SandDock
{
    public class DockSite : DockPanel
    {
        /// <summary>Size of a docked element across the side it is docked to.</summary>
        public static readonly DependencyProperty ContentSizeProperty =
            DependencyProperty.RegisterAttached("ContentSize", typeof(double), typeof(DockSite),
                new PropertyMetadata(double.NaN, OnContentSizeChanged));

        public DockSite()
        {
            LanguageStrings = new DockSiteLanguageStrings();
        }

        public DockSiteLanguageStrings LanguageStrings { get; private set; }

        public static double GetContentSize(DependencyObject element)
        {
            return (double)element.GetValue(ContentSizeProperty);
        }

        public static void SetContentSize(DependencyObject element, double value)
        {
            element.SetValue(ContentSizeProperty, value);
        }

        private static void OnContentSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Width for an element docked left or right, height for one docked top or bottom.
            if (d is FrameworkElement element)
            {
                Dock dock = GetDock(element);
                if (dock == Dock.Left || dock == Dock.Right)
                    element.Width = (double)e.NewValue;
                else
                    element.Height = (double)e.NewValue;
            }
        }
    }

    /// <summary>Stand-in: texts of the dock site's own captions and menus.</summary>
    public class DockSiteLanguageStrings
    {
        public string ActiveFiles { get; set; }
        public string ActiveToolWindows { get; set; }
        public string AutoHide { get; set; }
        public string Close { get; set; }
        public string WindowOptions { get; set; }
    }

    public class SplitContainer : UniformGrid
    {
    }
}
