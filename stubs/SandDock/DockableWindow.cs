// Stand-in for the commercial Divelements SandDock library: a dockable window is a WPF content control
// with a title; a window group is a WPF TabControl with one tab a window. Opening shows the window
// (and selects its tab), closing hides it. Pinned is kept, but there is no auto-hide strip: an
// unpinned window stays where it is; pinning and unpinning are only announced. Closing may be cancelled.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Divelements.SandDock
{
    public enum WindowOpenMethod
    {
        OnScreen,
        OnScreenActivate
    }

    public class DockableWindow : HeaderedContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(DockableWindow), new PropertyMetadata(null, OnTextChanged));

        public static readonly DependencyProperty TabTextProperty =
            DependencyProperty.Register("TabText", typeof(string), typeof(DockableWindow), new PropertyMetadata(null, OnTextChanged));

        public static readonly DependencyProperty PinnedProperty =
            DependencyProperty.Register("Pinned", typeof(bool), typeof(DockableWindow), new PropertyMetadata(true, OnPinnedChanged));

        public DockableWindow()
        {
            // Only the content is drawn here; the header (tab text, else title) is shown by the group's tab.
            Template = new ControlTemplate(typeof(DockableWindow)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };
        }

        public event CancelEventHandler Closing;

        public event RoutedEventHandler WindowPinned;

        public event RoutedEventHandler WindowUnpinned;

        internal WindowGroup Group { get; set; }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string TabText
        {
            get { return (string)GetValue(TabTextProperty); }
            set { SetValue(TabTextProperty, value); }
        }

        public bool Pinned
        {
            get { return (bool)GetValue(PinnedProperty); }
            set { SetValue(PinnedProperty, value); }
        }

        public UIElement Child
        {
            get { return Content as UIElement; }
            set { Content = value; }
        }

        public double ContentSize
        {
            get { return DockSite.GetContentSize(this); }
            set { DockSite.SetContentSize(this, value); }
        }

        public void Open()
        {
            Open(WindowOpenMethod.OnScreenActivate);
        }

        public void Open(WindowOpenMethod method)
        {
            Visibility = Visibility.Visible;
            if (Group != null && (method == WindowOpenMethod.OnScreenActivate || !(Group.SelectedItem is DockableWindow)))
                Group.SelectedItem = this;
            if (method == WindowOpenMethod.OnScreenActivate)
                Focus();
        }

        public void Close()
        {
            var args = new CancelEventArgs();
            Closing?.Invoke(this, args);
            if (args.Cancel)
                return;
            Visibility = Visibility.Collapsed;
            if (Group != null && Group.SelectedItem == this)
                Group.SelectedItem = Group.Windows.FirstOrDefault(w => w.Visibility == Visibility.Visible);
        }

        /// <summary>Docks the window's branch of the dock site to the given side and opens it.</summary>
        public void Dock(WindowOpenMethod method, System.Windows.Controls.Dock dock)
        {
            DependencyObject element = this;
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is DockSite))
            {
                element = parent;
                parent = VisualTreeHelper.GetParent(element);
            }
            DockPanel.SetDock((UIElement)(parent != null ? element : this), dock);
            Open(method);
        }

        private static void OnPinnedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (DockableWindow)d;
            ((bool)e.NewValue ? window.WindowPinned : window.WindowUnpinned)?.Invoke(window, new RoutedEventArgs());
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (DockableWindow)d;
            window.Header = string.IsNullOrEmpty(window.TabText) ? window.Title : window.TabText;
        }
    }

    public class DocumentWindow : DockableWindow
    {
    }

    [ContentProperty("Windows")]
    public class WindowGroup : TabControl
    {
        public static readonly DependencyProperty PinnedProperty =
            DependencyProperty.Register("Pinned", typeof(bool), typeof(WindowGroup), new PropertyMetadata(true));

        public WindowGroup()
        {
            Windows = new ObservableCollection<DockableWindow>();
            Windows.CollectionChanged += OnWindowsChanged;
            ItemsSource = Windows;
            // Each tab shows its window's header and is hidden while the window is closed.
            var tab = new Style(typeof(TabItem));
            tab.Setters.Add(new Setter(HeaderedContentControl.HeaderProperty, new Binding("Content.Header") { RelativeSource = RelativeSource.Self }));
            tab.Setters.Add(new Setter(VisibilityProperty, new Binding("Content.Visibility") { RelativeSource = RelativeSource.Self }));
            ItemContainerStyle = tab;
        }

        public ObservableCollection<DockableWindow> Windows { get; private set; }

        public bool Pinned
        {
            get { return (bool)GetValue(PinnedProperty); }
            set { SetValue(PinnedProperty, value); }
        }

        private void OnWindowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (DockableWindow window in e.OldItems)
                    window.Group = null;
            if (e.NewItems != null)
                foreach (DockableWindow window in e.NewItems)
                    window.Group = this;
        }
    }
}
