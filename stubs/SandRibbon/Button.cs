// Stand-in for the commercial Divelements SandRibbon library: ribbon buttons and menu items are the WPF
// Button and MenuItem; a click raises Activate on the clicked control only.
using System.Windows;

namespace Divelements.SandRibbon
{
    public enum ButtonSize
    {
        Small,
        Medium,
        Large
    }

    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(Button),
                new PropertyMetadata(null, (d, e) => ((Button)d).Content = e.NewValue));

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(ButtonSize), typeof(Button), new PropertyMetadata(ButtonSize.Small));

        public static readonly RoutedEvent ActivateEvent =
            EventManager.RegisterRoutedEvent("Activate", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(Button));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ButtonSize Size
        {
            get { return (ButtonSize)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        public event RoutedEventHandler Activate
        {
            add { AddHandler(ActivateEvent, value); }
            remove { RemoveHandler(ActivateEvent, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RoutedEventArgs(ActivateEvent, this));
        }
    }

    public class MenuItem : System.Windows.Controls.MenuItem
    {
        public static readonly RoutedEvent ActivateEvent =
            EventManager.RegisterRoutedEvent("Activate", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(MenuItem));

        public event RoutedEventHandler Activate
        {
            add { AddHandler(ActivateEvent, value); }
            remove { RemoveHandler(ActivateEvent, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RoutedEventArgs(ActivateEvent, this));
        }
    }
}
