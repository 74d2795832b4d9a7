/*
 * Maps the executor's own icon enum onto the platform icons and shows every executor message
 * through EMDPMessageBox, either as one message or as a problem with its reason. User-defined
 * messages always come up with a single OK button, owned by the main window.
 */
using System.Windows;
using PlatformButtons = EVRELIO.WELDATEC.Common.MessageBoxButtons;
using PlatformDefaultButton = EVRELIO.WELDATEC.Common.DefaultMessageBoxButton;
using PlatformImage = EVRELIO.WELDATEC.Common.MessageBoxImage;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;

namespace EVRELIO.EXECUTOR.PL.Controls
{
    /// <summary>
    /// Icon of an executor message box.
    /// </summary>
    public enum MessageBoxImage
    {
        None,
        Error,
        Warning,
        Information
    }

    /// <summary>
    /// Message boxes of the executor, shown with the platform message box.
    /// </summary>
    public static class ExecutorMessageBox
    {
        public static WELDATECMessageBoxResult ShowMessage(string message, string caption, PlatformButtons buttons, MessageBoxImage image, Window owner, PlatformDefaultButton defaultButton)
        {
            return EMDPMessageBox.ShowMessage(message, caption, buttons, ToPlatformImage(image), owner, defaultButton);
        }

        /// <summary>
        /// Shows problem and reason with a single OK button and the first button focused, whatever
        /// buttons and defaultButton were passed.
        /// </summary>
        public static WELDATECMessageBoxResult ShowMessage(string problem, string reason, string caption, Utility.MessageBoxButtons buttons, MessageBoxImage image, Window owner, Utility.DefaultMessageBoxButton defaultButton)
        {
            return EMDPMessageBox.ShowMessage(problem, reason, caption, PlatformButtons.OK, ToPlatformImage(image), owner, PlatformDefaultButton.Button1);
        }

        /// <summary>
        /// Error, Warning and Information map to the platform icon of the same name; None and any
        /// value outside the enum fall to PlatformImage.None.
        /// </summary>
        internal static PlatformImage ToPlatformImage(MessageBoxImage image)
        {
            switch (image)
            {
                case MessageBoxImage.Error: return PlatformImage.Error;
                case MessageBoxImage.Warning: return PlatformImage.Warning;
                case MessageBoxImage.Information: return PlatformImage.Information;
                default: return PlatformImage.None;
            }
        }
    }

    /// <summary>
    /// Message box of the executor for messages defined by the user (message collection).
    /// </summary>
    public static class WELDATECUserMessageBox
    {
        public static WELDATECMessageBoxResult Show(string title, string message, MessageBoxImage image)
        {
            // Application.Current is null outside a running WPF application, so the owner passed
            // is then null.
            return EMDPMessageBox.ShowMessage(message, title, PlatformButtons.OK, ExecutorMessageBox.ToPlatformImage(image), Application.Current?.MainWindow, PlatformDefaultButton.OK);
        }
    }
}
