/*
 * Shows a busy-message window on its own STA background thread, which runs its own dispatcher
 * loop, and is reached through one lazily created shared instance. ShowWindow closes any window it
 * already shows, starts the thread and creates a fresh autoResetEvent. The thread signals that
 * event once the window exists and has been shown or hidden. CloseWindow cleans up the window and
 * shuts down that thread's dispatcher. It then blocks until KillThread, run when the shutdown
 * finishes, signals the private event. The fields are read and written by both the calling thread
 * and the window thread.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Interop;

namespace EVRELIO.WELDATEC.Controls
{
    public class WELDATECBusyMessageProcessor
    {
        /// <summary>
        /// Set only by KillThread, in its finally block; CloseWindow blocks on it until the window
        /// thread's dispatcher has finished shutting down.
        /// </summary>
        private AutoResetEvent are = new AutoResetEvent(false);

        /// <summary>
        /// Replaced on every ShowWindow and set by the window thread once busyMessageWindow is
        /// assigned, so a caller can wait on it before using ShowMessage or HideUnhideMsgWindow.
        /// </summary>
        public AutoResetEvent autoResetEvent;
        private bool _isVisible;
        private Thread _thread;
        private static WELDATECBusyMessageProcessor _instance;
        public EMDPBusyMessageWindow busyMessageWindow;

        private WELDATECBusyMessageProcessor()
        {
            _isVisible = true;
        }
        #region Properties
        /// <summary>
        /// The instance is created on the first read; the setter can replace it or clear it so that
        /// the next read creates a new one.
        /// </summary>
        public static WELDATECBusyMessageProcessor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WELDATECBusyMessageProcessor();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        #endregion Properties
        #region Public methods

        public void ShowWindow(bool isEMDPAppVisible = true)
        {
            // A window thread that has started but not yet assigned its window is waited for, so
            // that the window it creates is closed below rather than left open.
            if (busyMessageWindow == null && autoResetEvent != null && _thread != null && _thread.IsAlive)
            {
                autoResetEvent.WaitOne();
            }
            if (busyMessageWindow != null)
            {
                CloseWindow();
            }
            // A new event per window, so a signal left over from an earlier window cannot release
            // a waiter early.
            autoResetEvent = new AutoResetEvent(false);
            _isVisible = isEMDPAppVisible;
            _thread = new Thread(ShowWindowThread);
            // WPF windows need an STA thread; as a background thread it does not keep the process
            // alive on exit.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();

        }

        private void ShowWindowThread()
        {
            try
            {
                busyMessageWindow = new EMDPBusyMessageWindow();
                if (busyMessageWindow == null)
                    return;

                if (_isVisible)
                {
                    busyMessageWindow.Show();
                }
                else
                {
                    busyMessageWindow.Hide();
                }
                autoResetEvent.Set();
                // Blocks here, pumping messages for the window, until CloseWindow calls
                // InvokeShutdown on this thread's dispatcher.
                Dispatcher.Run();
            }
            catch (Exception)
            {
            }
        }
        public void ShowMessage(string message)
        {
            busyMessageWindow.LoadMessage(message);
        }
        public  void CloseWindow()
        {
            // Nothing happens unless ShowWindow has run and the window thread has already assigned
            // the window.
            if (autoResetEvent != null && busyMessageWindow != null)
            {

                // This is an equality test, so the teardown runs only when the thread's state is
                // exactly Background, with no other flag combined.
                if (_thread != null && _thread.ThreadState == ThreadState.Background)
                {
                    busyMessageWindow.Cleanup();
                    busyMessageWindow = null;
                    _isVisible = true;
                    try
                    {
                        var dispatcher = System.Windows.Threading.Dispatcher.FromThread(_thread);
                        // Subscribed before InvokeShutdown so that KillThread, and with it the
                        // release of the wait below, follows the finished shutdown.
                        dispatcher.ShutdownFinished += KillThread;
                        dispatcher.InvokeShutdown();

                        // Returns only after KillThread sets the private event.
                        are.WaitOne();
                        // The window thread set autoResetEvent before its dispatcher ran, so it
                        // can be closed now.
                        autoResetEvent.Close();
                        autoResetEvent = null;

                        //Activate Hub once EMDP architecture is loaded
                        if (System.Windows.Application.Current.MainWindow.IsVisible)
                        {
                            System.Windows.Application.Current.MainWindow.Activate();
                        }

                        //Keyboard operations to be focused on Hub
                        System.Windows.Application.Current.MainWindow.Focus();
                    }
                    catch
                    {
                    }
                }
            }
        }
        public void HideUnhideMsgWindow(bool isVisible)
        {
            if (busyMessageWindow != null)
            {
                busyMessageWindow.HideUnhideMsgWindow(isVisible);
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Handler for the dispatcher's ShutdownFinished; the finally block sets the event even if
        /// the abort throws, so CloseWindow never waits on a failed abort.
        /// </summary>
        private void KillThread(object sender, EventArgs e)
        {
            try
            {
                _thread.Abort();
                _thread = null;
            }
            catch 
            {

            }
            finally
            {
                are.Set();
            }
        }

        /// <summary>
        /// Delegate to close the window
        /// </summary>
        private delegate void doneDelegate();

        #endregion Private methods
    }

}
