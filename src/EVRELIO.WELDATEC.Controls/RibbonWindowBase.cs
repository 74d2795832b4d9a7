/*
 * Ribbon window base that opens centred on its owner, stays out of the taskbar, cannot be resized,
 * snaps back to the state it had at construction, and closes on Escape. Initialize sets these
 * options, hooks StateChanged, Closed and PreviewMouseDoubleClick, and adds a per-window Escape
 * command binding; closing the window runs Dispose, which removes that binding. A separate
 * attached property, settable on any RibbonWindow, adds a shared static KeyDown handler that turns
 * Enter into moving focus to the next element.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Divelements.SandRibbon;
using Divelements.SandRibbon.Primitives;
using Button = System.Windows.Controls.Button;
using TextBlock = System.Windows.Controls.TextBlock;
using Border = System.Windows.Controls.Border;

namespace EVRELIO.WELDATEC.Controls
{
    public class RibbonWindowBase : RibbonWindow, IDisposable
    {
        /// <summary>
        /// Current command for the escape key.
        /// </summary>
        public const string ROUTED_UI_COMMAND_ESCAPE = "Escape";
        
        /// <summary>
        /// Kept so that UnRegisterEscapeCommand and Dispose can remove the exact binding that
        /// RegisterEscapeCommand added.
        /// </summary>
        private CommandBinding _escCmdBinding;
        private bool disposed = false;
        private bool _allowResize = false;
        private bool _disableWindowStateChange = false;
        private WindowState _defaultWindowState;

        /// <summary>RibbonWindowBase
        /// Default Constructor
        /// </summary>
        public RibbonWindowBase()
        {
            Initialize();
        }

        /// <summary>
        /// Attached property that defaults to false; its change callback adds or removes the
        /// Enter-key handler, and because the callback runs only when the value actually changes,
        /// setting true twice does not attach the handler twice.
        /// </summary>
        public static readonly DependencyProperty TabChangeOnEnterProperty =
           DependencyProperty.RegisterAttached(
           "TabChangeOnEnter",
           typeof(bool),
           typeof(RibbonWindowBase),
           new UIPropertyMetadata(false, TabChangeOnEnter_PropertyChanged));

        /// <summary>
        /// AllowResize
        /// </summary>
        public bool AllowResize
        {
            get { return _allowResize; }
            set { _allowResize = value; }
        }

        /// <summary>
        /// Getting or setting the ability for the window to change state
        /// </summary>
        public bool DisableWindowStateChange
        {
            get
            { return _disableWindowStateChange; }
            set
            {
                _disableWindowStateChange = value;
            }
        }

        /// <summary>
        /// Default state of the window, when it is loaded in the window.
        /// </summary>
        public WindowState DefaultWindowState
        {
            get
            { return _defaultWindowState; }
            set
            {
                _defaultWindowState = value;
            }
        }

        public static bool GetTabChangeOnEnter(RibbonWindow ribbonWindow)
        {
            return (bool)ribbonWindow.GetValue(TabChangeOnEnterProperty);
        }

        public static void SetTabChangeOnEnter(RibbonWindow ribbonWindow, bool value)
        {
            ribbonWindow.SetValue(TabChangeOnEnterProperty, value);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;
            this.ResizeMode = ResizeMode.NoResize;
            this.StateChanged += new EventHandler(ProcessStateChanged);
            //Handle memory leak
            this.Closed += new EventHandler(ReleaseResources);

            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(ProcessPreviewMouseDoubleClick);
            //Default Theme
            Ribbon.SetColorScheme(this, RibbonAppearance.Blue);
            // Captures the state at construction time; while DisableWindowStateChange is true,
            // later changes to WindowState are reverted to this value unless DefaultWindowState is
            // set again.
            DefaultWindowState = this.WindowState;
            DisableWindowStateChange = true;
            RegisterEscapeCommand();
        }

        /// <summary>
        /// Register Escape command
        /// </summary>
        protected void RegisterEscapeCommand()
        {
            // The command has empty text, the name Escape and one Escape-key gesture with no
            // modifiers; WPF matches that gesture against the window's command bindings, so Escape
            // pressed anywhere in the window runs EscapeCmd_Executed.
            RoutedUICommand cmd = new RoutedUICommand(                
                string.Empty,
                ROUTED_UI_COMMAND_ESCAPE,
                typeof(RibbonWindowBase),
                new System.Windows.Input.InputGestureCollection(new System.Windows.Input.InputGesture[] {
                        new KeyGesture(Key.Escape, ModifierKeys.None, string.Empty)}));
            _escCmdBinding = new CommandBinding(cmd, EscapeCmd_Executed);
            CommandBindings.Add(_escCmdBinding);
        }

        /// <summary>
        /// Un register escape command
        /// </summary>
        protected void UnRegisterEscapeCommand()
        {
            if (_escCmdBinding != null)
            {
                this.CommandBindings.Remove(_escCmdBinding);
            }
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (!disposed)
            {
                if (isDisposing)
                {
                    // Removing the binding stops Escape from reaching EscapeCmd_Executed; the
                    // disposed flag makes repeated calls, such as the one from ReleaseResources
                    // after an explicit Dispose, do nothing.
                    if (_escCmdBinding != null)
                        this.CommandBindings.Remove(_escCmdBinding);
                }
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disable maximize function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ProcessPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!this.AllowResize)
            {
                // With resizing disallowed, a double-click on a Border or on a TextBlock templated
                // by WindowTitle is marked handled so later handlers do not act on it; other
                // double-clicks pass through.
                if (e.OriginalSource is Border)
                {
                    e.Handled = true;
                    return;
                }

                if (e.OriginalSource is TextBlock &&
                    (e.OriginalSource as TextBlock).TemplatedParent is WindowTitle)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Disable window state change
        /// </summary>
        private void ProcessStateChanged(object sender, EventArgs e)
        {
            // Example: with DefaultWindowState Normal, minimising sets Minimized, this sets Normal
            // back, and the StateChanged raised by that assignment finds the states equal and
            // stops.
            if (DisableWindowStateChange && WindowState != DefaultWindowState)
                WindowState = DefaultWindowState;
        }

        /// <summary>
        /// Escape Command executed to close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EscapeCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void ReleaseResources(object sender, EventArgs ea)
        {
            // Runs on Closed so the escape binding is released even when the window closes without
            // an explicit Dispose.
            Dispose(true);
        }

        private static void TabChangeOnEnter_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RibbonWindow ribbonWindow = d as RibbonWindow;
            if (ribbonWindow != null)
            {
                if (e.NewValue is bool && (bool)e.NewValue)
                {
                    ribbonWindow.KeyDown += RibbonWindow_KeyDown;
                    return;
                }

                // Any value that is not true detaches the handler; removing a handler that was
                // never added does nothing.
                if (e.NewValue is bool == false || (bool)e.NewValue == false)
                {
                    ribbonWindow.KeyDown -= RibbonWindow_KeyDown;
                    return;
                }
            }
        }

        private static void RibbonWindow_KeyDown(object sender, KeyEventArgs e)
        {
            UIElement uiElement = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                // Marking Enter handled keeps it from reaching later handlers, and focus then
                // moves to the next element in tab order from the element that received the key.
                e.Handled = true;
                uiElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
