/*
 * An attached property for SandDock SplitContainer. When it is true, the container clears the
 * application-wide Mouse.OverrideCursor on focus changes and whenever the mouse enters or leaves
 * it. Once the override is cleared, the per-element cursors inside the container show again.
 * Setting it false detaches the same four handlers. The handlers are static and identical, ignore
 * the sender, and clear the override for the whole application, not just this container.
 */
using System.Windows;
using System.Windows.Input;
using Divelements.SandDock;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Class SplitContainerResizeCursorBehavior.
    /// </summary>
    public static class SplitContainerResizeCursorBehavior
    {
        /// <summary>
        /// The restore resize cursor property
        /// </summary>
        public static readonly DependencyProperty RestoreResizeCursorProperty =
            DependencyProperty.RegisterAttached("RestoreResizeCursor", typeof(bool), typeof(SplitContainerResizeCursorBehavior),
                new UIPropertyMetadata(false, OnRestoreResizeCursorChanged));

        /// <summary>
        /// Gets the restore resize cursor.
        /// </summary>
        /// <param name="splitContainer">The split container.</param>
        /// <returns><c>true</c> if the resize cursor is restored, <c>false</c> otherwise</returns>
        public static bool GetRestoreResizeCursor(SplitContainer splitContainer)
        {
            // The accessors take a SplitContainer, so XAML can attach the property only to that
            // type.
            return (bool)splitContainer.GetValue(RestoreResizeCursorProperty);
        }

        /// <summary>
        /// Sets the restore resize cursor.
        /// </summary>
        /// <param name="splitContainer">The split container.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetRestoreResizeCursor(SplitContainer splitContainer, bool value)
        {
            splitContainer.SetValue(RestoreResizeCursorProperty, value);
        }

        /// <summary>
        /// Called when [restore resize cursor changed].
        /// </summary>
        /// <param name="sender">The sender.</param> 
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnRestoreResizeCursorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The property on any other element type does nothing.
            if (!(sender is SplitContainer splitContainer)) return;

            // The callback fires only when the value actually changes, so setting true twice does
            // not subscribe twice; removing handlers that were never added does nothing.
            if (e.NewValue is bool restore && restore)
            {
                splitContainer.GotFocus += SplitContainerOnGotFocus;
                splitContainer.LostFocus += SplitContainerOnLostFocus;
                splitContainer.MouseEnter += SplitContainerOnMouseEnter;
                splitContainer.MouseLeave += SplitContainerOnMouseLeave;
            }
            else
            {
                splitContainer.GotFocus -= SplitContainerOnGotFocus;
                splitContainer.LostFocus -= SplitContainerOnLostFocus;
                splitContainer.MouseEnter -= SplitContainerOnMouseEnter;
                splitContainer.MouseLeave -= SplitContainerOnMouseLeave;
            }
        }

        /// <summary>
        /// Splits the container on mouse leave.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private static void SplitContainerOnMouseLeave(object sender, MouseEventArgs e)
        {
            // A null override returns control of the cursor to each element's own Cursor, and any
            // override set elsewhere, such as a wait cursor, is removed too.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Splits the container on mouse enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs" /> instance containing the event data.</param>
        private static void SplitContainerOnMouseEnter(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Splits the container on lost focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private static void SplitContainerOnLostFocus(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Splits the container on got focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private static void SplitContainerOnGotFocus(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }
    }
}
