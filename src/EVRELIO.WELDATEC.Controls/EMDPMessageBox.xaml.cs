/*
 * Shows a modal message window through static ShowMessage and ShowException calls. Each call
 * builds a fresh instance with the given owner, fills in the caption, the problem text and a
 * combined reason and solution line, sets an icon, and blocks in ShowDialog until the window
 * closes. ShowMessage builds its buttons at run time from a MessageBoxButtons choice, sizes the
 * window by which texts are present, and returns the result recorded by the clicked button.
 * ShowException instead uses the fixed OK button, always shows the error icon and returns nothing.
 * The constructor hooks Loaded, Closing, the OK click and an Escape command, and Closing unhooks
 * the handlers again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using Divelements.SandRibbon;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using Button = System.Windows.Controls.Button;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Interaction logic for EMDPMessageBox.xaml
    /// </summary>
    public partial class EMDPMessageBox : RibbonWindowBase
    {
        /// <summary>
        /// The new modifier hides the ComponentName constant inherited from RibbonWindowBase with
        /// this value.
        /// </summary>
        public new const string ComponentName = "CommonControls";

        #region fields

        /// <summary>
        /// Set from the exception passed to the ShowException path; the button path leaves it null.
        /// </summary>
        Exception m_Error = null;
        /// <summary>
        /// Result returned by the button path. It starts as No, so closing with Escape or the
        /// window frame, which set nothing, gives No.
        /// </summary>
        WELDATECMessageBoxResult m_MessageBoxResult = WELDATECMessageBoxResult.No;
        /// <summary>
        /// The generated button whose label matches the requested default; it is focused right
        /// after the buttons are built and again when the window has loaded.
        /// </summary>
        Button buttonDefault = null;
        #endregion

        #region contructor

        /// <summary>
        /// Private, so every window comes from CreateMessageBoxOwnedBy, and each static call
        /// creates and shows its own window. The fixed OK button gets its localized label, and the
        /// Escape command and handlers are in place before any show method runs.
        /// </summary>
        private EMDPMessageBox()
        {
            InitializeComponent();
            btn_OK.Content = LocalizationManager.GetString(Strings.OK);
            RegisterCommad();
            PreloadEvents();
            Ribbon.SetColorScheme(this, RibbonAppearance.Professional);
        }

        #endregion

        #region Show Message methods

        void internalShowMessage(string problem, Exception ex)
        {
            // Two-argument form of the exception path: no reason or solution, and Strings.Error as
            // the caption.
            internalShowMessageCore(problem, string.Empty, string.Empty, Strings.Error, ex);
        }

        void internalShowMessage(string problem, string reason, Exception ex)
        {
            internalShowMessageCore(problem, string.Empty, string.Empty, reason, ex);
        }

        void internalShowMessage(string problem, string reason, string caption, Exception ex)
        {
            internalShowMessageCore(problem, reason, string.Empty, caption, ex);
        }

        void internalShowMessage(string problem, string reason, string solution, string caption, Exception ex)
        {
            internalShowMessageCore(problem, reason, solution, caption, ex);
        }


        /// <summary>
        /// Show message with buttons and image options
        /// </summary>
        WELDATECMessageBoxResult internalShowMessage(string problem, string caption, MessageBoxButtons buttons, MessageBoxImage image, DefaultMessageBoxButton defaultButton)
        {
            // Problem text only, so the shortest height; the reason line is collapsed later
            // because reason and solution are both empty.
            this.Height = 150;
            m_MessageBoxResult = internalShowMessageCore(problem, string.Empty, string.Empty, caption, buttons, image, defaultButton);
            return m_MessageBoxResult;
        }

        /// <summary>
        /// Show the message with reason
        /// </summary>
        WELDATECMessageBoxResult internalShowMessage(string problem, string reason, string caption, MessageBoxButtons buttons, MessageBoxImage image, DefaultMessageBoxButton defaultButton)
        {
            // One text line less when no reason is given: 150 without it, 195 with it.
            if (string.IsNullOrEmpty(reason))
            {
                this.Height = 150;
            }
            else
            {
                this.Height = 195;
            }
            m_MessageBoxResult = internalShowMessageCore(problem, reason, string.Empty, caption, buttons, image, defaultButton);
            return m_MessageBoxResult;
        }

        /// <summary>
        /// Show message with solution, reason, image, buttons...
        /// </summary>
        WELDATECMessageBoxResult internalShowMessage(string problem, string reason, string solution, string caption, MessageBoxButtons buttons, MessageBoxImage image, DefaultMessageBoxButton defaultButton)
        {
            // Height steps with the number of texts given: both reason and solution give 210,
            // exactly one gives 195 through the first check, and neither gives 150 through the
            // second. For example, reason "x" with an empty solution sets 195, and the second
            // check leaves it.
            this.Height = 210;
            if (string.IsNullOrEmpty(reason) || string.IsNullOrEmpty(solution))
            {
                this.Height = 195;
            }
            if (string.IsNullOrEmpty(reason) && string.IsNullOrEmpty(solution))
            {
                this.Height = 150;
            }
            m_MessageBoxResult = internalShowMessageCore(problem, reason, solution, caption, buttons, image, defaultButton);
            return m_MessageBoxResult;
        }
        
        void internalShowMessage(string message, string caption)
        {
            try
            {                
                // Shows one OK button without an icon and discards the result.
                internalShowMessage(message, caption, MessageBoxButtons.OK, MessageBoxImage.None, DefaultMessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                // Rethrows the innermost exception of the chain, as every handler in this class
                // does.
                throw ex.GetBaseException();
            }
        }

        #endregion

        #region static methods


        /// <summary>
        /// Owner may be null, which leaves the window without an owner.
        /// </summary>
        static EMDPMessageBox CreateMessageBoxOwnedBy(System.Windows.Window owner)
        {
            EMDPMessageBox mb = new EMDPMessageBox();
            mb.Owner = owner;
            return mb;
        }

        /// <summary>
        /// With only problem and caption given, the defaults give a single OK button, no icon, no
        /// owner and OK as the default button.
        /// </summary>
        public static WELDATECMessageBoxResult ShowMessage(string problem, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxImage image = MessageBoxImage.None, Window owner = null, DefaultMessageBoxButton defaultButton = DefaultMessageBoxButton.OK)
        {
            return CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, caption, buttons, image, defaultButton);
        }

        /// <summary>
        /// Show message with reason
        /// </summary>
        /// <param name="problem"> 発生している問題 </param>
        /// <param name="reason"> 問題の原因 </param>
        /// <param name="caption"> MessageBoxのタイトル </param>
        /// <param name="buttons">表示するボタンのすべて</param>
        /// <param name="image">表示するイメージの全て</param>
        /// <param name="owner">担当者</param>
        /// <param name="defaultButton">デフォルトボタン</param>
        public static WELDATECMessageBoxResult ShowMessage(string problem, string reason, string caption, MessageBoxButtons buttons, MessageBoxImage image, Window owner, DefaultMessageBoxButton defaultButton = DefaultMessageBoxButton.OK)
        {
            return CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, reason, caption, buttons, image, defaultButton);
        }

        /// <summary>
        /// ShowMessage method
        /// </summary>
        public static WELDATECMessageBoxResult ShowMessage(string problem, string reason, string solution, string caption, MessageBoxButtons buttons, MessageBoxImage image, Window owner, DefaultMessageBoxButton defaultButton = DefaultMessageBoxButton.OK)
        {
            // Height is chosen in the called overload from which of reason and solution are empty.
            return CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, reason, solution, caption, buttons, image, defaultButton);
        }

        /// <summary>
        /// ShowException method
        /// </summary>
        public static void ShowException(string problem, string reason, string solution, string caption, Exception ex, Window owner)
        {
            CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, reason, solution, caption, ex);
        }

        /// <summary>
        /// ShowException method
        /// </summary>
        public static void ShowException(string problem, Exception ex, Window owner)
        {
            // Shows the problem alone, with Strings.Error as caption and the error icon.
            CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, string.Empty, string.Empty, Strings.Error, ex);
        }

        /// <summary>
        /// ShowException method
        /// </summary>
        public static void ShowException(string problem, string caption, Exception ex, Window owner)
        {
            CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, string.Empty, string.Empty, caption, ex);
        }

        /// <summary>
        /// ShowException method
        /// </summary>
        public static void ShowException(string problem, string reason, string caption, Exception ex, Window owner)
        {
            // Reason without solution; the reason line still ends with the newline symbol that
            // joins it to the empty solution.
            CreateMessageBoxOwnedBy(owner).internalShowMessage(problem, reason, string.Empty, caption, ex);
        }

        #endregion

        #region Events

        /// <summary>
        /// Paired with UnLoadEvents, which removes the same three handlers when the window closes.
        /// </summary>
        void PreloadEvents()
        {
            Loaded += EMDPMessageBoxLoaded;
            Closing += EMDPMessageBoxClosing;
            btn_OK.Click += btnOKClick;
        }

        void UnLoadEvents()
        {
            Loaded -= EMDPMessageBoxLoaded;
            btn_OK.Click -= btnOKClick;
            Closing -= EMDPMessageBoxClosing;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Adds one column and one button per label, in array order from left to right, and each
        /// column joins the ButtonColumn shared size group. The button shows the localized text but
        /// keeps the unlocalized label in Tag, which button_Click matches against. A default that
        /// is not in the set, such as Yes for an OK-only box, leaves no default button and nothing
        /// focused.
        /// </summary>
        private void InitializeButtons(DefaultMessageBoxButton defaultButton, string[] buttonsType)
        {
            foreach (string buttonType in buttonsType)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.SharedSizeGroup = "ButtonColumn";
                grid_Buttons.ColumnDefinitions.Add(column);

                Button button = new Button()
                {
                    Style = (Style)FindResource("ModalWindowButton"),
                    Content = LocalizationManager.GetString(buttonType),
                    Tag = buttonType,
                    Height = 20,
                    VerticalAlignment = System.Windows.VerticalAlignment.Top
                };
                // GetStringFromDefaultButton yields the same label constants used in the arrays,
                // so an ordinal match marks the default button.
                if (string.Compare(GetStringFromDefaultButton(defaultButton), buttonType) == 0)
                {
                    button.IsDefault = true;
                    buttonDefault = button;
                }
                button.Click += new RoutedEventHandler(button_Click);
                // The column just added is last, so Count - 1 puts the button in it.
                Grid.SetColumn(button, grid_Buttons.ColumnDefinitions.Count - 1);
                grid_Buttons.Children.Add(button);                
            }
            if (buttonDefault != null)
            {
                buttonDefault.Focus();
            }
        }

        /// <summary>
        /// Maps the icon choice to an image file path from the application settings and loads it;
        /// None and any unlisted value give null, so no icon is set.
        /// </summary>
        System.Drawing.Bitmap GetImage(MessageBoxImage mbImage)
        {
            System.Drawing.Bitmap image = null;
            string imageFile = string.Empty;
            switch (mbImage)
            {
                case MessageBoxImage.Error:
                    imageFile = (WELDATECApplicationSettings.GetPLImageFilePath(ConstantVariables.APP_CONTROLS_IMAGEPATH, ConstantVariables.APP_CONTROLS_ERROR_IMAGE));
                    break;
                case MessageBoxImage.Warning:
                    imageFile = (WELDATECApplicationSettings.GetPLImageFilePath(ConstantVariables.APP_CONTROLS_IMAGEPATH, ConstantVariables.APP_CONTROLS_WARNING_IMAGE));
                    break;
                case MessageBoxImage.Information:
                    imageFile = (WELDATECApplicationSettings.GetPLImageFilePath(ConstantVariables.APP_CONTROLS_IMAGEPATH, ConstantVariables.APP_CONTROLS_INFORMATION_IMAGE));
                    break;
                case MessageBoxImage.Question:
                    imageFile = (WELDATECApplicationSettings.GetPLImageFilePath(ConstantVariables.APP_CONTROLS_IMAGEPATH, ConstantVariables.APP_CONTROLS_QUESTION_IMAGE));
                    break;
                default:
                    break;
            }
            if (imageFile != string.Empty)
            {
                image = new System.Drawing.Bitmap(imageFile);
            }
            return image;
        }

        /// <summary>
        /// Converts the default-button choice into the label constant used for the button arrays;
        /// values without a case fall back to the enum name.
        /// </summary>
        string GetStringFromDefaultButton(DefaultMessageBoxButton defaultButton)
        {
            string sDefaultButton = string.Empty;
            switch (defaultButton)
            {
                case DefaultMessageBoxButton.NONE:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_NONE;
                    break;
                case DefaultMessageBoxButton.Cancel:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_Cancel;
                    break;
                case DefaultMessageBoxButton.No:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_No;
                    break;
                case DefaultMessageBoxButton.Continue:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_Continue;
                    break;
                case DefaultMessageBoxButton.OK:
                    sDefaultButton = Strings.OK;
                    break;
                case DefaultMessageBoxButton.Yes:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_Yes;
                    break;
                case DefaultMessageBoxButton.Retry:
                    sDefaultButton = Strings.WELDATECMessageBoxButton_Retry;
                    break;
                default:
                    sDefaultButton = defaultButton.ToString();
                    break;
            }
            return sDefaultButton;
        }

        /// <summary>
        /// Tag holds the unlocalized label set in InitializeButtons; each known label maps to its
        /// result, and any other label maps to Close. Closing the window then makes ShowDialog in
        /// internalShowMessageCore return this result.
        /// </summary>
        void button_Click(object sender, RoutedEventArgs e)
        {
            string label = string.Empty;
            try
            {
                label = (sender as Button).Tag.ToString();
                switch (label)
                {
                    case Strings.OK:
                        m_MessageBoxResult = WELDATECMessageBoxResult.OK;
                        break;
                    case Strings.WELDATECMessageBoxButton_Retry:
                        m_MessageBoxResult = WELDATECMessageBoxResult.Retry;
                        break;
                    case Strings.WELDATECMessageBoxButton_Continue:
                        m_MessageBoxResult = WELDATECMessageBoxResult.Continue;
                        break;
                    case Strings.WELDATECMessageBoxButton_No:
                        m_MessageBoxResult = WELDATECMessageBoxResult.No;
                        break;
                    case Strings.WELDATECMessageBoxButton_NONE:
                        m_MessageBoxResult = WELDATECMessageBoxResult.None;
                        break;
                    case Strings.WELDATECMessageBoxButton_Cancel:
                        m_MessageBoxResult = WELDATECMessageBoxResult.Cancel;
                        break;
                    case Strings.WELDATECMessageBoxButton_Yes:
                        m_MessageBoxResult = WELDATECMessageBoxResult.Yes;
                        break;
                    case Strings.WELDATECMessageBoxButton_TryAgain:
                        m_MessageBoxResult = WELDATECMessageBoxResult.TryAgain;
                        break;
                    case Strings.WELDATECMessageBoxButton_ShowDetail:
                        m_MessageBoxResult = WELDATECMessageBoxResult.ShowDetail;
                        break;
                    default:
                        m_MessageBoxResult = WELDATECMessageBoxResult.Close;
                        break;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// Core of the button path: sets the texts, builds the buttons, sets the icon and blocks in
        /// ShowDialog until a button, Escape or the frame closes the window, then returns the
        /// recorded result.
        /// </summary>
        WELDATECMessageBoxResult internalShowMessageCore(string problem, string reason, string solution, string caption, MessageBoxButtons buttons, MessageBoxImage image, DefaultMessageBoxButton defaultButton)
        {
            System.Drawing.Bitmap bmp = null;
            MemoryStream stream = null;
            PngBitmapDecoder decoder = null;
            try
            {
                this.Title = caption;
                txt_Problem.Text = problem;
                // Reason and solution share one text block, joined by the newline symbol; with
                // both empty, the block is collapsed instead.
                txt_Reason.Text = reason + ConstantVariables.NEW_LINE_SYMBOL + solution;
                if (string.IsNullOrEmpty(reason) && string.IsNullOrEmpty(solution))
                {
                    txt_Reason.Visibility = System.Windows.Visibility.Collapsed;
                }

                // A MessageBoxButtons value without a case builds no buttons, leaving only Escape
                // or the frame to close the window, which returns No.
                switch (buttons)
                {
                    case MessageBoxButtons.YesNoCancel:
                        InitializeButtons(defaultButton, new string[] { Strings.WELDATECMessageBoxButton_Yes, Strings.WELDATECMessageBoxButton_No, Strings.WELDATECMessageBoxButton_Cancel });
                        break;
                    case MessageBoxButtons.AbortRetryContinue:
                        InitializeButtons(defaultButton, new string[] { Strings.WELDATECMessageBoxButton_Retry, Strings.WELDATECMessageBoxButton_Continue, Strings.WELDATECMessageBoxButton_Cancel });
                        break;
                    case MessageBoxButtons.YesNo:
                        InitializeButtons(defaultButton, new string[] { Strings.WELDATECMessageBoxButton_Yes, Strings.WELDATECMessageBoxButton_No });                          
                        break;
                    case MessageBoxButtons.OK:                       
                        InitializeButtons(defaultButton, new string[] { Strings.OK });                       
                        break;
                    case MessageBoxButtons.OKCancel:                        
                        InitializeButtons(defaultButton, new string[] { Strings.OK, Strings.WELDATECMessageBoxButton_Cancel });
                        break;
                    case MessageBoxButtons.RetryContinue:
                        InitializeButtons(defaultButton, new string[] { Strings.WELDATECMessageBoxButton_Retry, Strings.WELDATECMessageBoxButton_Continue });                        
                        break;
                    case MessageBoxButtons.TryAgainRetryContinueCancel:
                        InitializeButtons(defaultButton, new string[] { Strings.WELDATECMessageBoxButton_TryAgain, Strings.WELDATECMessageBoxButton_Retry, Strings.WELDATECMessageBoxButton_Continue, Strings.WELDATECMessageBoxButton_Cancel });
                        break;
                    case MessageBoxButtons.OkShowDetail:
                        InitializeButtons(defaultButton, new string[] { Strings.OK, Strings.WELDATECMessageBoxButton_ShowDetail });
                        break;
                    default:
                        break;
                }
                // A null bitmap, from None or an unlisted icon, leaves image_Icon unchanged.
                bmp = GetImage(image);
                if (bmp != null)
                {
                    SetImage(stream, decoder, bmp);
                }
                // Blocks here until the window closes; button_Click sets the result before
                // closing.
                ShowDialog();
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
            finally
            {
                bmp = null;
                stream = null;
                decoder = null;
            }
            return m_MessageBoxResult;
        }

        /// <summary>
        /// Saves the GDI bitmap as PNG into a memory stream and decodes it into a WPF frame for
        /// image_Icon. The bitmap is disposed here, so callers must not use it afterwards. The
        /// stream is rewound because the decoder reads from its current position, and it is left
        /// open because with BitmapCacheOption.Default the decoder may read it later. The stream
        /// and decoder arguments are overwritten at once, so callers may pass null.
        /// </summary>
        private void SetImage(MemoryStream stream, PngBitmapDecoder decoder, Bitmap bmp)
        {
            stream = new MemoryStream();
            bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            bmp.Dispose();
            stream.Seek(0, SeekOrigin.Begin);
            decoder = new PngBitmapDecoder(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            image_Icon.Source = decoder.Frames[0];
        }

        /// <summary>
        /// Exception path: records the exception, shows the error icon whatever the caption, uses
        /// the fixed btn_OK rather than generated buttons, and sizes the window to 480 wide.
        /// Nothing is returned; btn_OK or Escape just closes the window.
        /// </summary>
        private void internalShowMessageCore(string problem, string reason, string solution, string caption, Exception ex)
        {
            m_Error = ex;

            System.Drawing.Bitmap bmp = null;
            bmp = GetImage(MessageBoxImage.Error);
            SetImage(null, null, bmp);

            this.Title = caption;

            txt_Problem.Text = problem;
            txt_Reason.Text = reason + ConstantVariables.NEW_LINE_SYMBOL + solution;
            //resize the windows to accept more words
            this.Height = 210;
            txt_Reason.Height = 30;
            txt_Problem.Height = 45;
            txt_Problem.Width = 390;
            this.Width = 480;
            txt_Reason.Visibility = System.Windows.Visibility.Visible;
            btn_OK.Visibility = System.Windows.Visibility.Visible;
            if (string.IsNullOrEmpty(reason) && string.IsNullOrEmpty(solution))
            {
                // Drops one line of height, 210 - 25 = 185, when there is no reason line to show.
                this.Height = 210 - 25;
                txt_Reason.Visibility = System.Windows.Visibility.Collapsed;
            }
            btn_OK.IsEnabled = true;
            btn_OK.Focus();
            try
            {
                this.ShowDialog();
            }
            catch (Exception e)
            {
                throw e.GetBaseException();
            }
        }


        /// <summary>
        /// Binds Escape, with no modifiers, to a routed command named after the window's Name; its
        /// handler closes the window without setting a result.
        /// </summary>
        void RegisterCommad()
        {
            RoutedUICommand command = new RoutedUICommand(string.Empty, Name, typeof(EMDPMessageBox),
                new InputGestureCollection() { new KeyGesture(Key.Escape, ModifierKeys.None, string.Empty) });
            this.CommandBindings.Add(new CommandBinding(command, CommandPropertyExec));
        }

        void CommandPropertyExec(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
        }

        #endregion

        #region event handlers
        /// <summary>
        /// Override the Dispose method
        /// </summary>
        /// <param name="isDisposing"></param>
        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
        }

        private void btnOKClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                throw ex.GetBaseException();
            }
        }

        /// <summary>
        /// Focuses the default button chosen in InitializeButtons again once the window is loaded.
        /// </summary>
        private void EMDPMessageBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (buttonDefault != null)
            {
                buttonDefault.Focus();
            }
        }

        /// <summary>
        /// Unhooks the handlers from PreloadEvents when the window closes.
        /// </summary>
        private void EMDPMessageBoxClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.UnLoadEvents();
        }

        #endregion
    }
}
