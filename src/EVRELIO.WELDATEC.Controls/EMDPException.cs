/*
 * Shows a modal dialog with a problem text, a reason text, an optional icon and a chosen set of
 * buttons, and returns the result tied to the button that closed it. ShowMessage creates a new
 * window owned by the given Window, and the Show overloads fill in the texts, build the buttons
 * through DefineButtons, load the icon through DefineImage and ShowImage, then block in
 * ShowDialog. Each generated button's click writes mMessageResult in OnButtonClick and closes the
 * window, so the value read after ShowDialog returns is the answer. The constructor attaches the
 * Loaded, Closing and btnOk handlers, and OnFormClosing removes them again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Divelements.SandRibbon;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using D = System.Drawing;
using Button = System.Windows.Controls.Button;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Represents an exception class.
    /// </summary>
    public partial class EMDPException : RibbonWindowBase
    {
        #region Instance Variables
         
        /// <summary>
        /// The generated button whose Tag matches the requested default; it stays null when none
        /// matches, and both DefineButtons and HandleFocus check for that before focusing it.
        /// </summary>
        private Button mDefaultButton;
        /// <summary>
        /// Starts as Ignore and changes only in OnButtonClick, so closing through Escape, btnOk or
        /// the title bar returns Ignore.
        /// </summary>
        private WELDATECMessageBoxResult mMessageResult = WELDATECMessageBoxResult.Ignore;
        public const string ComponentName = "CommonControls";

        #endregion

        /// <summary>
        /// Private, so windows are only created through GetEMDPException, giving each ShowMessage
        /// call a fresh instance whose grid starts with no generated buttons. The command bindings
        /// and event handlers are set up here, before Show builds any buttons.
        /// </summary>
        private EMDPException()
        {
            InitializeComponent();
            // btnOk is part of the window's markup and is separate from the buttons DefineButtons
            // adds; its click only closes the window and leaves the result unchanged.
            this.btnOk.Content = LocalizationManager.GetString(LocalizationStringConstants.OK);
            this.DefineGlobalCommands();
            this.AttachEvents();
            Ribbon.SetColorScheme(this, RibbonAppearance.Blue);
        }

        /// <summary>
        /// Shows the exception dialog with the specified parameters.
        /// </summary>
        /// <param name="problem">The problem to be displayed.</param>
        /// <param name="reason">The reason for the problem.</param>
        /// <param name="caption">The caption to be displayed.</param>
        /// <param name="buttons">The dialog buttons to be displayed.</param>
        /// <param name="image">The image that denotes the type of messagebox.</param>
        /// <param name="defaultButton">The default dialog button.</param>
        private WELDATECMessageBoxResult Show(string problem, string reason, string caption, MessageBoxButtons buttons,
                                          MessageBoxImage image, DefaultMessageBoxButton defaultButton)
        {
            // Passes an empty emailFrom, so the reason box shows the reason followed by two blank
            // line breaks.
            this.mMessageResult = Show(problem, reason, string.Empty, caption, buttons, image, defaultButton);
            return this.mMessageResult;
        }

        private static EMDPException GetEMDPException(Window owner)
        {
            // Setting Owner before ShowDialog ties the dialog to the calling window.
            EMDPException window =
                new EMDPException
                    {
                        Owner = owner
                    };
            return window;
        }

        /// <summary>
        /// Shows a EMD Plus class that represents an exception class.
        /// </summary>
        /// <param name="problem">The problem to be displayed.</param>
        /// <param name="reason">The reason for the problem.</param>
        /// <param name="caption">The caption to be displayed.</param>
        /// <param name="buttons">The dialog buttons to be displayed.</param>
        /// <param name="image">The image that denotes the type of messagebox.</param>
        /// <param name="defaultButton">The default dialog button.</param>
        /// <param name="owner">The control that is the owner of the messagebox.</param>
        public static WELDATECMessageBoxResult ShowMessage(string problem, string reason, string caption,
                                                                MessageBoxButtons buttons, MessageBoxImage image,
                                                                Window owner,DefaultMessageBoxButton defaultButton = DefaultMessageBoxButton.OK)
        {
            // The call blocks until the dialog closes, because Show ends in ShowDialog.
            EMDPException Exception = GetEMDPException(owner);
            return Exception.Show(problem, reason, caption, buttons, image, defaultButton);
        }

        /// <summary>
        /// Attaches event handlers.
        /// </summary>
        private void AttachEvents()
        {
            // The Loaded handler focuses the default button again once the window is on screen,
            // since the Focus call made while building the buttons runs before the window is
            // shown.
            this.Loaded += new RoutedEventHandler(this.HandleFocus);
            this.Closing += new CancelEventHandler(this.OnFormClosing);
            this.btnOk.Click += new RoutedEventHandler(this.OnBtnOkClick);
        }

        private void DetachEvents()
        {
            // These removals mirror AttachEvents one for one; the Click handlers on the generated
            // buttons are not removed here.
            this.Loaded -= new RoutedEventHandler(HandleFocus);
            this.btnOk.Click -= OnBtnOkClick;
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
        }

        /// <summary>
        /// Defines the buttons that are needed to be displayed.
        /// </summary>
        private void DefineButtons(DefaultMessageBoxButton defaultButton,string[] buttonNames)
        {
            Button button;
            foreach (string item in buttonNames)
            {
                // Each button gets its own new column, so the buttons sit side by side in the
                // order of buttonNames.
                ColumnDefinition columnDefinition = new ColumnDefinition();
                // Every column uses the same SharedSizeGroup name, which lets WPF give the button
                // columns matching widths within a shared-size scope.
                columnDefinition.SharedSizeGroup = "ColumnButtonGroup";
                this.OKCancelGrid.ColumnDefinitions.Add(columnDefinition);

                // Content holds the localized caption while Tag keeps the unlocalized constant;
                // OnButtonClick switches on Tag, so the result does not depend on the display
                // language.
                button = new Button
                             {
                                 Style = (Style)this.FindResource("ButtonStyleWithMargin"),
                                 Content = LocalizationManager.GetString(item),
                                 Tag = item,
                                 Height = 20, VerticalAlignment = VerticalAlignment.Top
                             };

                // The default is matched by comparing constant names, not captions. For example,
                // YesNo with default No yields the names Yes and No, and only the second button
                // becomes IsDefault and is stored in mDefaultButton.
                if (string.Compare(this.GetDefaultButtonName(defaultButton), item) == 0)
                {
                    // IsDefault makes Enter activate this button.
                    button.IsDefault = true;
                    this.mDefaultButton = button;
                }
                button.Click += new RoutedEventHandler(OnButtonClick);
                // Count - 1 is the index of the column added just above. For three names, the
                // buttons land in columns 0, 1 and 2.
                Grid.SetColumn(button, this.OKCancelGrid.ColumnDefinitions.Count - 1);
                this.OKCancelGrid.Children.Add(button);
            }
            // When no name matched the default, no button is focused and mDefaultButton stays
            // null.
            if(this.mDefaultButton!=null)
                this.mDefaultButton.Focus();
        }

        /// <summary>
        /// Defines the image to shown in the messagebox. One of Error, Information, Question and Warning.
        /// </summary>
        /// <param name="image">The image to be loaded in the image control.</param>
        private D.Bitmap DefineImage(MessageBoxImage image)
        {
            // Stays null for None and for any value not listed, and the caller then shows no
            // image.
            D.Bitmap bitmap = null;
            string imagePath = string.Empty;

            switch (image)
            {
                case MessageBoxImage.Error:
                    // The full path comes from the application settings helper, using the Common
                    // folder and the icon file name.
                    imagePath = WELDATECApplicationSettings.GetPLImageFilePath("Common", @"Error.png");
                    break;

                case MessageBoxImage.Information:
                    imagePath = WELDATECApplicationSettings.GetPLImageFilePath("Common", @"Info.png");
                    break;

                case MessageBoxImage.Question:
                    imagePath = WELDATECApplicationSettings.GetPLImageFilePath("Common", @"Question.png");
                    break;
                case MessageBoxImage.Warning:
                    imagePath = WELDATECApplicationSettings.GetPLImageFilePath("Common", @"Warning.png");
                    break;
                case MessageBoxImage.None:
                    break;
            }

            // Only the cases that set a path load a file; the returned System.Drawing bitmap is
            // owned by the caller, which disposes it in Show's finally block.
            if (imagePath != string.Empty)
                bitmap = new D.Bitmap(imagePath);

            return bitmap;
        }

        /// <summary>
        /// Gets the default button name.
        /// </summary>
        /// <param name="defaultButton">The default button.</param>
        private string GetDefaultButtonName(DefaultMessageBoxButton defaultButton)
        {
            // Returns constant names from LocalizationStringConstants, the same strings
            // DefineButtons stores in each button's Tag, so a plain string comparison finds the
            // default.
            string defaultButtonName = string.Empty;
            switch (defaultButton)
            {
                case DefaultMessageBoxButton.Abort:
                    defaultButtonName = LocalizationStringConstants.Abort;
                    break;
                case DefaultMessageBoxButton.No:
                    defaultButtonName = LocalizationStringConstants.No;
                    break;
                case DefaultMessageBoxButton.Ok:
                    defaultButtonName = LocalizationStringConstants.OK;
                    break;
                case DefaultMessageBoxButton.Retry:
                    defaultButtonName = LocalizationStringConstants.Retry;
                    break;
                case DefaultMessageBoxButton.Yes:
                    defaultButtonName = LocalizationStringConstants.Yes;
                    break;

                case DefaultMessageBoxButton.Ignore:
                    defaultButtonName = LocalizationStringConstants.Ignore;
                    break;

                case DefaultMessageBoxButton.Cancel:
                    defaultButtonName = LocalizationStringConstants.Cancel;
                    break;
                default:
                    // Any other enum value falls back to the member's own name as text, which is
                    // then compared against the Tag strings as it stands.
                    defaultButtonName = defaultButton.ToString();
                    break;
            }
            return defaultButtonName;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            string buttonName = string.Empty;
            try
            {
                // Tag holds the constant set in DefineButtons, and each case maps one constant to
                // its result value.
                buttonName = ((Button)sender).Tag.ToString();
                switch (buttonName)
                {
                    case LocalizationStringConstants.Cancel :
                        this.mMessageResult = WELDATECMessageBoxResult.Cancel;
                        break;
                    case LocalizationStringConstants.No :
                        this.mMessageResult = WELDATECMessageBoxResult.No;
                        break;
                    case LocalizationStringConstants.OK :
                        this.mMessageResult = WELDATECMessageBoxResult.Ok;
                        break;
                    case LocalizationStringConstants.Retry :
                        this.mMessageResult = WELDATECMessageBoxResult.Retry;
                        break;
                    case LocalizationStringConstants.Yes :
                        this.mMessageResult = WELDATECMessageBoxResult.Yes;
                        break;
                    case LocalizationStringConstants.YesToAll :
                        this.mMessageResult = WELDATECMessageBoxResult.YesToAll;
                        break;
                    case LocalizationStringConstants.All :
                        this.mMessageResult = WELDATECMessageBoxResult.All;
                        break;
                    case LocalizationStringConstants.Abort :
                        this.mMessageResult = WELDATECMessageBoxResult.Abort;
                        break;
                    case LocalizationStringConstants.Ignore :
                        this.mMessageResult = WELDATECMessageBoxResult.Ignore;
                        break;
                    default:
                        // A Tag outside the listed constants yields UnKnown instead of leaving the
                        // previous value.
                        this.mMessageResult = WELDATECMessageBoxResult.UnKnown;
                        break;
                }
                // Closing ends ShowDialog in Show, which then returns mMessageResult.
                this.Close();
            }
            catch (Exception ex)
            {
                // Rethrows the innermost exception of the chain, so the caller sees the root
                // exception rather than any wrapper around it.
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// Shows in individual dialog.
        /// </summary>
        /// <param name="problem">The problem to be displayed.</param>
        /// <param name="reason">The reason for the problem.</param>
        /// <param name="emailFrom">The email id to be reported to.</param>
        /// <param name="caption">The caption to be displayed.</param>
        /// <param name="buttons">The buttons to be displayed.</param>
        /// <param name="image">The image to be displayed.</param>
        /// <param name="defaultButton">The default button.</param>
        private WELDATECMessageBoxResult Show(string problem, string reason, string emailFrom, string caption, MessageBoxButtons buttons,
                                   MessageBoxImage image,DefaultMessageBoxButton defaultButton)             
        {
            // These are declared outside the try so the finally block can reach them after the
            // dialog closes.
            D.Bitmap bitmap = null;  
            MemoryStream memoryStream = null;
            PngBitmapDecoder decoder = null;
            try             
            {
                this.Title = caption;
                this.txtInformation.Text = problem;
                // emailFrom is appended after two line breaks, so an empty value leaves just
                // trailing blank lines under the reason.
                this.txtReason.Text = reason + Environment.NewLine + Environment.NewLine + emailFrom;
                // Each case gives DefineButtons the constant names in display order. A buttons
                // value with no case adds no buttons, and only btnOk and Escape can then close the
                // window.
                switch (buttons)                 
                {
                    case MessageBoxButtons.YesNoCancel :
                        this.DefineButtons
                            (defaultButton,
                             new string[] { LocalizationStringConstants.Yes, LocalizationStringConstants.No, LocalizationStringConstants.Cancel });
                        break;

                    case MessageBoxButtons.YesNoAllCancel :
                        this.DefineButtons
                            (defaultButton,
                             new string[]
                                 {
                                     LocalizationStringConstants.YesToAll, LocalizationStringConstants.Yes,
                                     LocalizationStringConstants.No, LocalizationStringConstants.Cancel
                                 });
                        break;

                    case MessageBoxButtons.YesNo :
                        this.DefineButtons(defaultButton, new string[] { LocalizationStringConstants.Yes, LocalizationStringConstants.No });
                        break;

                    case MessageBoxButtons.OK :
                        this.DefineButtons(defaultButton, new string[] { LocalizationStringConstants.OK });
                        break;
                    case MessageBoxButtons.OKCancel :
                        this.DefineButtons
                            (defaultButton, new string[] { LocalizationStringConstants.OK, LocalizationStringConstants.Cancel });

                        break;
                    case MessageBoxButtons.OKAll :
                        this.DefineButtons
                            (defaultButton, new string[] { LocalizationStringConstants.OK, LocalizationStringConstants.All });

                        break;

                    case MessageBoxButtons.AbortRetryIgnore :
                        this.DefineButtons
                            (defaultButton,
                             new string[]
                                 {
                                     LocalizationStringConstants.Abort, LocalizationStringConstants.Retry,
                                     LocalizationStringConstants.Ignore
                                 });
                        break;

                    case MessageBoxButtons.RetryCancel :
                        this.DefineButtons(defaultButton, new string[] { LocalizationStringConstants.Retry, LocalizationStringConstants.Cancel });
                        break;
                }

                // The icon is loaded after the buttons are built and before the window is shown.
                bitmap = this.DefineImage(image);

                 if (bitmap != null)
                     this.ShowImage(memoryStream, decoder, bitmap);
                
                // Blocks until a button handler, btnOk or the Escape command calls Close.
                this.ShowDialog();
            }
            catch (Exception ex)
            {
                // As in the click handlers, only the base exception of the chain reaches the
                // caller.
                throw ex.GetBaseException();
            }
            finally             
            {
                // The System.Drawing bitmap is disposed only after ShowDialog returns; by then the
                // WPF image source has already been decoded from a separate stream.
                if (bitmap != null)
                    bitmap.Dispose();
                bitmap = null;
                memoryStream = null;
                decoder = null;
            }
            // Reached after the dialog closes, so this is the value last set by OnButtonClick, or
            // Ignore if no generated button was clicked.
            return this.mMessageResult;
        }

        /// <summary>
        /// Shows an image inside the image container.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <param name="decoder">The decoder.</param>        
        /// <param name="bitmap">The bitmap.</param>        
        private void ShowImage(MemoryStream memoryStream, PngBitmapDecoder decoder, D.Bitmap bitmap)
        {
            // The memoryStream and decoder arguments are replaced by new objects here, and those
            // objects stay local to this method.
            memoryStream = new MemoryStream();
            // The bitmap is encoded as PNG into memory so a WPF decoder can read it.
            bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            // The stream is rewound to the start before decoding; otherwise the decoder would
            // begin reading at the end of the data just written.
            memoryStream.Seek(0, SeekOrigin.Begin);
            decoder = new PngBitmapDecoder(
                memoryStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            // The first decoded frame becomes the image source; a PNG holds one frame.
            this.imageBox.Source = decoder.Frames[0];
        }

        /// <summary>
        /// Defines the command bindings needed for the window.
        /// </summary>
        private void DefineGlobalCommands()
        {
            // Builds a routed command with Escape as its only gesture, so pressing Escape anywhere
            // in the window runs OnCloseWindow.
            RoutedUICommand closeCommand =
                new RoutedUICommand(
                    string.Empty, "Cancel", typeof (EMDPMessageBox),
                    new InputGestureCollection
                        {
                            new KeyGesture(Key.Escape, ModifierKeys.None, string.Empty)     // Cancel
                        });

            // The binding sits on the window itself, so the command is handled for any focused
            // element inside it.
            this.CommandBindings.Add(new CommandBinding(closeCommand, OnCloseWindow));
        }


        /// <summary>
        /// Handles the ExecutedRoutedEvent of the Commands of the window.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The event arguments.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "sender")]
        private void OnCloseWindow(object sender, ExecutedRoutedEventArgs e)
        {            
            try
            {
                // Closing this way leaves mMessageResult at whatever value it holds, which is
                // Ignore unless a generated button was clicked first.
                this.Close(); // Close the window
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// Only passes the call on to the base window class; nothing is released here.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
         }

        /// <summary>
        /// Executed when the form ahs to be closed.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">EventArgs encapsulating the event arguments.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "sender")]
        private void OnBtnOkClick(object sender, RoutedEventArgs e)
        {
         
            try
            {
                // Closes without changing mMessageResult, unlike the generated buttons.
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// Executed when the form handles focus.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">EventArgs encapsulating the event arguments.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="sender")]
        private void HandleFocus(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded; mDefaultButton is null when the default did not match any shown
            // button.
            if (this.mDefaultButton != null)
                this.mDefaultButton.Focus();
        }

        /// <summary>
        /// Executed when the form is being closed.
        /// </summary>
        /// <param name="sender">Object raising the event.</param>
        /// <param name="e">EventArgs encapsulating the event args.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "sender")]
        private void OnFormClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close path: button click, btnOk, Escape and the title bar.
            this.DetachEvents();
        }      
    }

}
