/*
 * Sets the bar value and status text, then pumps a nested dispatcher loop until idle, so the
 * window repaints before the caller's work continues.
 */
using System.Windows;
using System.Windows.Threading;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// WELDATECProgressWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WELDATECProgressWindow : Window
    {
        public WELDATECProgressWindow()
        {
            InitializeComponent();
        }

        public void UpdateProgress(double percentage, string message)
        {
            progressBar.Value = percentage;
            textBlock.Text = message;
            Refresh();
        }

        private void Refresh()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Runs at ApplicationIdle, after pending layout, render and input work, so by then the
            // new values have been drawn.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new DispatcherOperationCallback(ExitFrames), frame);
            // Blocks here until ExitFrames clears Continue.
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
