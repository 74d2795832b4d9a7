/*
 * Provides a plain Canvas that implements IFendeTecCanvas, and a base for settings windows whose
 * attached IsEnabled flag makes the Return key move focus to the next control. Setting the flag to
 * true on an element hooks PreviewKeyDown and Unloaded. Unloading detaches both and waits for
 * Loaded, which reattaches them only if the flag is still true, so the behaviour survives the
 * element leaving and re-entering the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Platform.Common.Interfaces;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase
{
    /// <summary>共通Faceキャンバス</summary>
    public class IfFaceWPFCanvas : Canvas, IFendeTecCanvas
    {
        public IfFaceWPFCanvas()
            : base()
        {
        }

    }

    /// <summary>各アイコンの設定画面基底クラス</summary>
    public abstract class GalneraConfigWindowBase : RibbonWindowBase
    {
        protected GalneraConfigWindowBase() 
            : base()
        {
        }

        /// <summary>
        /// Default is false, so an element gets Return-to-next behaviour only after this is set to
        /// true; the change callback does the hooking.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(GalneraConfigWindowBase),
                new UIPropertyMetadata(false,
                    new PropertyChangedCallback(OnPressed)));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        private static void OnPressed(object sender, KeyEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;

            if (e.Key == Key.Return)
            {
                // Marking the key handled keeps the focused control from also acting on Return
                // before focus moves on.
                e.Handled = true;
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private static void OnDispose(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
                return;

            element.Unloaded -= OnDispose;
            element.PreviewKeyDown -= OnPressed;
            // The Loaded subscription is removed before it is added, so repeated unloads leave
            // exactly one.
            element.Loaded -= OnRestore;
            element.Loaded += OnRestore;
        }

        private static void OnRestore(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
                return;

            element.Loaded -= OnRestore;
            if (GetIsEnabled(element))
            {
                // Removing before adding keeps each handler attached once, even if it is already
                // present.
                element.Unloaded -= OnDispose;
                element.PreviewKeyDown -= OnPressed;
                element.Unloaded += OnDispose;
                element.PreviewKeyDown += OnPressed;
            }
        }

        private static void OnPressed(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }

            // The callback runs only when the value actually changes, so setting true again does
            // not hook twice.
            if ((bool)e.NewValue)
            {
                element.Unloaded += OnDispose;
                element.PreviewKeyDown += OnPressed;
            }
            else
            {
                element.PreviewKeyDown -= OnPressed;
            }
        }
    }
}
