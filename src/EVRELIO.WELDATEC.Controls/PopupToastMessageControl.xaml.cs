/*
 * Shows a message window centred across the primary screen, 50 units from the top, and closes it
 * five seconds after it loads. The constructor sets the text and hooks Loaded and Closed. Loaded
 * positions the window and starts a DispatcherTimer whose Tick handler stops the timer and closes
 * the window. Closed then runs Dispose, which detaches the handlers and drops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace EVRELIO.WELDATEC.Controls
{
    public partial class PopupToastMessageControl : Window, IDisposable
    {
        private DispatcherTimer _timer;
        private bool disposed = false;

        public PopupToastMessageControl(string message)
        {
            InitializeComponent();
            messageText.Text = message;
            this.Loaded += PopupToastMessageControl_Loaded;
            Closed += OnWindowClosed;
        }

        private void PopupToastMessageControl_Loaded(object sender, RoutedEventArgs e)
        {
            double screenWidth = (System.Windows.SystemParameters.PrimaryScreenWidth);
            // Subtracts the window width from the screen width, using ActualWidth once layout has
            // run and Width before that; halving the result centres the window, e.g. (1920 - 400)
            // / 2 = 760.
            double rightMargin = (screenWidth - (this.ActualWidth > 0 ? this.ActualWidth : this.Width));
            this.Left = rightMargin / 2;
            this.Top = 50;
            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromSeconds(5);
            _timer.Tick += new EventHandler(PopupToastMessageControl_Loaded);
            _timer.Start();
        }

        private void PopupToastMessageControl_Loaded(object sender, EventArgs e)
        {
            _timer.Stop();
            _timer.Tick -= new EventHandler(PopupToastMessageControl_Loaded);
            this.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Tick -= PopupToastMessageControl_Loaded;
                    _timer.Stop();
                    _timer = null;
                }

                this.Loaded -= PopupToastMessageControl_Loaded;
            }
            disposed = true;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
