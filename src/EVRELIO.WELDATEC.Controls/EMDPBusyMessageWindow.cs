/*
 * The small borderless busy window that WELDATECBusyMessageProcessor shows on its own thread. The
 * processor calls LoadMessage, HideUnhideMsgWindow and Cleanup from the caller's thread, so each
 * of them hands its work to the window's dispatcher.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Busy message window.
    /// </summary>
    public class EMDPBusyMessageWindow : Window
    {
        private readonly TextBlock _message = new TextBlock { Margin = new Thickness(20), TextWrapping = TextWrapping.Wrap, MaxWidth = 400 };

        public EMDPBusyMessageWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = _message };
        }

        /// <summary>
        /// Shows the given text in the window.
        /// </summary>
        public void LoadMessage(string message)
        {
            Dispatcher.Invoke(() => _message.Text = message);
        }

        /// <summary>
        /// Shows the window when isVisible is true, hides it otherwise.
        /// </summary>
        public void HideUnhideMsgWindow(bool isVisible)
        {
            Dispatcher.Invoke(() =>
            {
                if (isVisible)
                    Show();
                else
                    Hide();
            });
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Cleanup()
        {
            Dispatcher.Invoke(Close);
        }
    }
}
