/*
 * A WPF user control that edits a background mapping entity, plus three value converters for its
 * bindings. The constructors may force the entity's FillBoxStatus from an identification code,
 * then HandleUpdateDataContext fills the fill-type list, subscribes to the entity's
 * PropertyChanged and makes the entity the DataContext. Choosing an image runs the file dialog,
 * then FileFormatvalidation's size check, then the entity's UpdateBackgroundImage, and then
 * records the resulting path and resets the rotation. The rotate, scroll and fill-type handlers
 * read and write the same entity, and they expect HandleUpdateDataContext to have set it first.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Automation;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

using static EVRELIO.PLVisualIcons.GalneraUtility.EditMode.GalneraValidationUtilityEditMode;
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background
{
    public partial class BackgroundMappingConfigUC : UserControl
    {
        /// <summary>
        /// The entity set by HandleUpdateDataContext. Every handler below reads or writes it, so
        /// none of them can run before that call.
        /// </summary>
        BackgroundMappingEntity _backgroundMappingEntity;
        /// <summary>
        /// Stays at its default of 0 with the one-argument constructor.
        /// CmbBoxFillType_SelectionChanged reads it to decide whether the clear-image button is
        /// shown.
        /// </summary>
        int _galneraIdentificationCode;

        #region BACKGROUND STYLE MAPPING MODULE
        /// <summary>
        /// This method initializes the class BackgroundMappingConfigUC
        /// </summary>
        /// <param name="backgroundMappingEntity"></param>
        public BackgroundMappingConfigUC(BackgroundMappingEntity backgroundMappingEntity)
        {
            // Must come first, because HandleUpdateDataContext writes to the named controls, and
            // those only exist after the XAML is loaded.
            InitializeComponent();
            HandleUpdateDataContext(backgroundMappingEntity);
        }
        /// <summary>
        /// This method initializes the class BackgroundMappingConfigUC
        /// </summary>
        /// <param name="backgroundMappingEntity,galneraIdentificationCode"></param>
        public BackgroundMappingConfigUC(BackgroundMappingEntity backgroundMappingEntity, int galneraIdentificationCode)
        {
            InitializeComponent();
            _galneraIdentificationCode = galneraIdentificationCode;
            // Forces the fill box status before the fill-type list is built, so the combo box ends
            // up with a single option. Any other code leaves the status the caller passed in.
            switch (_galneraIdentificationCode)
            {
                case (int)GalneraIdentificationCode.AnimationDataCount: // 104
                    backgroundMappingEntity.FillBoxStatus = FillBoxStatus.Image;
                    break;
                case (int)GalneraIdentificationCode.FalseColour: // 201
                    backgroundMappingEntity.FillBoxStatus = FillBoxStatus.Solid;
                    break;
            }

            // The switch above changed the caller's own entity object, so the caller also sees the
            // forced FillBoxStatus.
            HandleUpdateDataContext(backgroundMappingEntity);
        }
        /// <summary>
        /// This method will bind and set the properties of the BackgroundStyleMappingConfiguration UserControl
        /// </summary>
        /// <param name="backgroundMappingEntity"></param>
        public void HandleUpdateDataContext(BackgroundMappingEntity backgroundMappingEntity)
        {
            // The header and the label both show the same localized text, looked up from the
            // entity's BgText key.
            HeaderExpander.Header = LocalizationManager.GetString(backgroundMappingEntity.BgText);
            LabelTextBlock.Text = LocalizationManager.GetString(backgroundMappingEntity.BgText);
            _backgroundMappingEntity = backgroundMappingEntity;
            // Lets the opacity follow the alpha of a newly chosen colour; see
            // BgStyleMapModuleC_PropertyChanged.
            _backgroundMappingEntity.PropertyChanged += BgStyleMapModuleC_PropertyChanged;

            // None offers the full option list. Gradient, Solid and Image each narrow the list to
            // that one fill type. Any other status leaves ItemsSource as it was.
            if (_backgroundMappingEntity.FillBoxStatus == FillBoxStatus.None)
            {
                FillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(BackgroundMappingEntity.GalneraBackgroundOptions, "FillType");
            }
            else if (_backgroundMappingEntity.FillBoxStatus == FillBoxStatus.Gradient)
            {
                // Filters all FillType values down to Gradient, so the dictionary built next holds
                // only that entry.
                var filtereddict = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(e => e.Equals(FillType.Gradient));
                FillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(filtereddict.ToList(), "FillType");
            }
            else if (_backgroundMappingEntity.FillBoxStatus == FillBoxStatus.Solid)
            {
                var filtereddict = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(e => e.Equals(FillType.Solid));
                FillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(filtereddict.ToList(), "FillType");
            }
            else if (_backgroundMappingEntity.FillBoxStatus == FillBoxStatus.Image)
            {
                var filtereddict = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(e => e.Equals(FillType.Image));
                FillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(filtereddict.ToList(), "FillType");
            }

            // From here on, this control's bindings resolve against the entity.
            this.DataContext = _backgroundMappingEntity;
        }

        private void BgStyleMapModuleC_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only BackgroundColor changes are handled; every other property name is ignored.
            if (e.PropertyName == "BackgroundColor")
            {
                // Colour alpha matters only for Solid and Gradient fills. For Image and None, the
                // opacity is left alone.
                if (_backgroundMappingEntity.FillType == FillType.Solid || _backgroundMappingEntity.FillType == FillType.Gradient)
                {
                    // ScA is the alpha as a 0 to 1 value. For example, a colour with alpha byte
                    // 128 gives about 0.502, which OpacityToPercentageConvereter shows as 50.
                    Color selectedColor = (Color)_backgroundMappingEntity.ConvertTypeFromString(_backgroundMappingEntity.BackgroundColor, typeof(Color));
                    _backgroundMappingEntity.Opacity = (double)selectedColor.ScA;
                }
            }
        }
        #endregion BACKGROUND STYLE MAPPING MODULE

        #region EVENT HANDLERS
        /// <summary>
        /// This event is used to open the file dialog to select a background image file and validates whether the file format and dimensions are valid.
        /// It will also update the background image set in the file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFileDialog_Click(object sender, RoutedEventArgs e)
        {
            // A Windows Forms dialog used from WPF. Only one file can be picked, and the filter
            // constant limits which files are listed.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = GalneraConstantString.IMAGE_FILTER_FILE_SELECTION_DIALOG;

            // Cancelling the dialog leaves everything unchanged.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string backgroundImgPath = openFileDialog.FileName;
                // On failure, FileFormatvalidation has already shown its own message, so this
                // handler does nothing more.
                if (FileFormatvalidation(backgroundImgPath))
                {
                    // The code treats a non-empty return as a message for the user and an empty or
                    // null return as success.
                    string strBackgroundUpdatedValue = _backgroundMappingEntity.UpdateBackgroundImage(backgroundImgPath,true);
                    if (!String.IsNullOrEmpty(strBackgroundUpdatedValue))
                    {
                        EMDPMessageBox.ShowMessage(strBackgroundUpdatedValue, LocalizationManager.GetString("BackgroundImgValidatonPopupTitle"), MessageBoxButtons.OK, MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.Button3);
                    }
                    else
                    {
                        // Reads the attributes of the entity's BackgroundImageFullPath as it
                        // stands after the update, not of the file picked in the dialog.
                        FileAttributes attribute = File.GetAttributes(_backgroundMappingEntity.BackgroundImageFullPath);
                        // A bitmask test: it is true whenever the ReadOnly bit is set, whatever
                        // other attributes are present.
                        if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            attribute = RemoveAttribute(attribute, FileAttributes.ReadOnly);
                            File.SetAttributes(_backgroundMappingEntity.BackgroundImageFullPath, attribute);
                        }
                        // The path goes into one of two collections, chosen by the entity's image
                        // source. Resources paths go to the trigger collection; every other source
                        // goes to BackgroundPathCollection.
                        if (_backgroundMappingEntity.BackgroundImageSource == BackgroundImageSource.Resources)
                        {
                            _backgroundMappingEntity.BackgroundPathCollectionForTrigger.Add(_backgroundMappingEntity.BackgroundImageFullPath);
                        }
                        else
                        {
                            _backgroundMappingEntity.BackgroundPathCollection.Add(_backgroundMappingEntity.BackgroundImageFullPath);
                        }

                        // A new image always starts unrotated.
                        _backgroundMappingEntity.ImageAngle = 0;
                        // This check and the next run in order, so the second one wins. With
                        // rotation enabled but IsImgAngleInputBoxVisible false, the angle controls
                        // end up hidden. With rotation disabled and the flag true, their
                        // visibility is not changed.
                        if (_backgroundMappingEntity.EnableRotate == ImageRotateValue.Enable)
                        {
                            AngleLabel.Visibility = System.Windows.Visibility.Visible;
                            AngleTextBox.Visibility = System.Windows.Visibility.Visible;
                        }

                        if(!_backgroundMappingEntity.IsImgAngleInputBoxVisible)
                        {
                            AngleLabel.Visibility = System.Windows.Visibility.Hidden;
                            AngleTextBox.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To remove the readonly attribute for overriding the image
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="attributesToRemove"></param>
        /// <returns></returns>
        private static FileAttributes RemoveAttribute(FileAttributes attribute, FileAttributes attributesToRemove)
        {
            // ANDing with the complement clears only the given bits. For example, ReadOnly|Archive
            // (1|32 = 33) with ReadOnly removed gives 32. The compound assignment changes only the
            // local copy; the caller uses the returned value.
            return attribute &= ~attributesToRemove;
        }

        /// <summary>
        /// This method will validate the file format chosen by the user with the help of extension name
        /// </summary>
        /// <param name="backgroundImgPath"></param>
        /// <returns></returns>
        private bool FileFormatvalidation(string backgroundImgPath)
        {
            // Starts as null so the finally block can tell that FromFile threw before any image
            // was created.
            System.Drawing.Image backgroundImage = null;
            // Stays true unless a size check fails or loading throws.
            bool imageExtensionValidated = true;
            try
            {

                // Also acts as the format check: a file that cannot be decoded as an image throws
                // and lands in the catch block. The loaded image keeps the file open until it is
                // disposed in finally.
                backgroundImage = System.Drawing.Image.FromFile(backgroundImgPath);
                // Stretched images may be up to 11999 pixels on each side; every other size type
                // allows at most 3999. For example, a 5000 x 3000 image passes when stretched and
                // is rejected otherwise. A side of exactly 12000 or 4000 already fails.
                if (_backgroundMappingEntity.ImageSizeType == ImageSizeType.Stretched)
                {
                    if (backgroundImage.Height >= 12000 || backgroundImage.Width >= 12000)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundLowWidthEplHeightValidationPopup"), LocalizationManager.GetString("BackgroundImgValidatonPopupTitle"), MessageBoxButtons.OK, MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.Button3);
                        imageExtensionValidated = false;
                        // Returning from inside try still runs finally, so the image is disposed
                        // on this path too.
                        return imageExtensionValidated;
                    }
                }
                else
                {
                    // The message is looked up before the size test, even when the image passes.
                    string message = LocalizationManager.GetString("BackgroundHighWidthEplHeightValidationPopup");
                    if (backgroundImage.Height >= 4000 || backgroundImage.Width >= 4000)
                    {
                        EMDPMessageBox.ShowMessage(message, LocalizationManager.GetString("BackgroundImgValidatonPopupTitle"), MessageBoxButtons.OK, MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.Button3);
                        imageExtensionValidated = false;
                        return imageExtensionValidated;
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs under the namespace of the declaring type, with the exception text and
                // stack trace.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodInfo.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                // Any load error shows the same message as a size failure for the current size
                // type, and the method returns false.
                if (_backgroundMappingEntity.ImageSizeType == ImageSizeType.Stretched)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundLowWidthEplHeightValidationPopup"), LocalizationManager.GetString("BackgroundImgValidatonPopupTitle"), MessageBoxButtons.OK, MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.Button3);
                    imageExtensionValidated = false;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundHighWidthEplHeightValidationPopup"), LocalizationManager.GetString("BackgroundImgValidatonPopupTitle"), MessageBoxButtons.OK, MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.Button3);
                    imageExtensionValidated = false;
                }
            }
            finally
            {
                // Releases the handle that FromFile holds on the file, so later steps can change
                // or delete it.
                backgroundImage?.Dispose();
                backgroundImage = null;
            }

            return imageExtensionValidated;
        }

        /// <summary>
        /// This method used to make bg image imgView mouse down event accepted only when bg image is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BgImageMapping_MouseEnter(object sender, MouseEventArgs e)
        {
            // These four checks mean "no background image is set": a default or placeholder file
            // name, a full path equal to the resources folder, or an empty full path. In that case
            // the event is left unhandled.
            if (_backgroundMappingEntity.BackgroundImageFileName == GalneraConstantString.DEFAULT_FOLDER_FILE_PATH || _backgroundMappingEntity.BackgroundImageFileName == GalneraConstantString.NO_BACKGROUND_IMAGE_SET_STRING_VALUE_PLACEHOLDER || _backgroundMappingEntity.BackgroundImageFullPath == _backgroundMappingEntity.ResourcesFolder || _backgroundMappingEntity.BackgroundImageFullPath == string.Empty)
            {
                e.Handled = false;
            }
            else
            {
                if (_backgroundMappingEntity.EnableRotate == ImageRotateValue.Enable)
                {
                    // Only when rotation is enabled is the event marked handled, so handlers
                    // further along the route skip it. With an image set but rotation disabled,
                    // Handled is left as it arrived.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// This method will eliminate the auto-scroll feature of the scrollbar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IMGScrollViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // With rotation enabled, the wheel event is marked handled so later handlers on its
            // route skip it; otherwise it passes through unchanged.
            if (_backgroundMappingEntity.EnableRotate == ImageRotateValue.Enable)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This method will rotate the bg image by 90 degree and temporarily update in the config
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeBgImageOrientation_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_backgroundMappingEntity.EnableRotate == ImageRotateValue.Enable)
            {
                // Steps the angle by 90 and wraps at 360. For example, 270 becomes 360 % 360 = 0,
                // and an angle of 45 becomes 135.
                _backgroundMappingEntity.ImageAngle = ((_backgroundMappingEntity.ImageAngle + 90d) % 360d);
                e.Handled = true;
            }
        }

        /// <summary>
        /// This method will clear the text provided in the textbox 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgAngleTextbox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The text is cleared only when the angle is exactly 0; any other angle keeps its
            // text.
            if (_backgroundMappingEntity.ImageAngle == 0)
            {
                AngleTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// This event handler handles background fill options when the user changes the selected fill type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbBoxFillType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads the fill type from the entity rather than from the event arguments, so the
            // panels follow whatever value the entity holds when the event fires.
            FillType selectedFillType = _backgroundMappingEntity.FillType;
            switch (selectedFillType)
            {
                case FillType.Image:
                    ColorPicker.Visibility = Visibility.Collapsed;
                    ColorLabel.Visibility = Visibility.Collapsed;
                    FillOptionsGrid.Visibility = Visibility.Visible;
                    ImageLabel.Visibility = Visibility.Visible;
                    ImageOptionsPanel.Visibility = Visibility.Visible;
                    ImagePanel.Visibility = Visibility.Visible;
                    // The colour input and opacity slider stay enabled for image fills too.
                    ColorInputBox.IsEnabled = true;
                    OpacitySlider.IsEnabled = true;

                    // Hide the angle controls when no background image is set
                    if (_backgroundMappingEntity.BackgroundImageFileName == GalneraConstantString.DEFAULT_FOLDER_FILE_PATH || _backgroundMappingEntity.BackgroundImageFileName == GalneraConstantString.NO_BACKGROUND_IMAGE_SET_STRING_VALUE_PLACEHOLDER || _backgroundMappingEntity.BackgroundImageFullPath == _backgroundMappingEntity.ResourcesFolder || _backgroundMappingEntity.BackgroundImageFullPath == string.Empty)
                    {
                        // Hidden, not Collapsed, so the angle controls keep their layout space
                        // while invisible.
                        AngleLabel.Visibility = System.Windows.Visibility.Hidden;
                        AngleTextBox.Visibility = System.Windows.Visibility.Hidden;
                    }

                    // Only these three codes show the clear-image button; every other code hides
                    // it.
                    switch (_galneraIdentificationCode)
                    {
                        case (int)GalneraIdentificationCode.SolidTrafficLight: //103
                        case (int)GalneraIdentificationCode.IncreaseSymbol: //305
                        case (int)GalneraIdentificationCode.DecreaseSymbol: //306
                            ClearImageButton.Visibility = Visibility.Visible;
                            break;
                        default:
                            ClearImageButton.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                // For None, the picker stays visible but disabled. The image controls are not
                // touched here, so they keep whatever state they had before.
                case FillType.None:
                    ColorPicker.Visibility = Visibility.Visible;
                    ColorPicker.IsEnabled = false;
                    ColorInputBox.IsEnabled = false;
                    OpacitySlider.IsEnabled = false;
                    ColorLabel.Visibility = Visibility.Visible;
                    FillOptionsGrid.Visibility = Visibility.Collapsed;
                    break;
                // Covers Solid, Gradient and any other value: colour controls enabled, image
                // controls collapsed.
                default:
                    ColorPicker.Visibility = Visibility.Visible;
                    ColorPicker.IsEnabled = true;
                    ColorInputBox.IsEnabled = true;
                    OpacitySlider.IsEnabled = true;
                    ColorLabel.Visibility = Visibility.Visible;
                    ImageLabel.Visibility = Visibility.Collapsed;
                    FillOptionsGrid.Visibility = Visibility.Visible;
                    ImageOptionsPanel.Visibility = Visibility.Collapsed;
                    ImagePanel.Visibility = Visibility.Collapsed;
                    break;
            }

        }
        /// <summary>
        /// This event handler resets background image while clicking on SetImage button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetImage_Click(object sender, RoutedEventArgs e)
        {
            // IsReset is set first, whether or not a file is deleted below.
            _backgroundMappingEntity.IsReset = true;
            string currentBgImagePath = _backgroundMappingEntity.BackgroundImageFullPath;
            // Deletes only a file that exists and whose path differs from the default folder
            // constant.
            if (!string.Equals(currentBgImagePath, GalneraConstantString.DEFAULT_FOLDER_FILE_PATH) && File.Exists(currentBgImagePath))
            {
                // Forces a collection and waits for finalizers before deleting, so that undisposed
                // objects still holding the file are cleaned up. File.Delete fails while another
                // handle has the file open.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(currentBgImagePath);
            }
        }

        private void TxtBoxOpacity_GotFocus(object sender, RoutedEventArgs e)
        {
            // Uses the handle of the window that contains ColorInputBox. A result of 1 from the
            // detector triggers the toast.
            if (ImeModeDetector.IsImeFullMode(new WindowInteropHelper(Window.GetWindow(this.ColorInputBox)).Handle) == 1)
            {
                PopupToastMessageControl popupToastMessage1 = new PopupToastMessageControl(LocalizationManager.GetString("NodeCustomNameConstraint"));
                popupToastMessage1.Show();
            }
        }
        #endregion
    }
    #region ValueConverter
    /// <summary>
    /// Turns an image path into a frozen, downscaled BitmapImage. A missing file is replaced by the
    /// application's file-not-found image.
    /// </summary>
    public class BackgroundStringToImageConverter : IValueConverter
    {
        /// <summary>
        /// This method converts string value to image value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            string imagePath = value as string;
            // A null, empty or non-string value gives a null result, so no image is shown.
            if (imagePath != null  && imagePath != string.Empty)
            {
                // Only the existence of the file is checked here. An unreadable or non-image file
                // still reaches the decode below.
                if (!File.Exists(imagePath))
                {
                    imagePath = WELDATECApplicationSettings.GetFileNotFoundImagePath();
                }

                BitmapImage preview = new BitmapImage();
                var stream = File.OpenRead(imagePath);
                try
                {
                    preview.BeginInit();
                    // OnLoad decodes the whole image during EndInit, which is what allows the
                    // stream to be closed in finally right afterwards.
                    preview.CacheOption = BitmapCacheOption.OnLoad;
                    preview.StreamSource = stream;
                    // Only the width is set, so WPF scales the height to keep the aspect ratio.
                    // For example, a 4000 x 2000 file is decoded as 1000 x 500.
                    preview.DecodePixelWidth = 1000;
                    preview.EndInit();
                    preview.Freeze();//Freezing is done so the image file can be changed
                }
                finally
                {
                    stream.Close();
                    stream.Dispose();
                }
                result = preview;
                // Forces a collection after each conversion, with a second pass after finalizers
                // have run.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            return result;
        }
        /// <summary>
        /// This method converts image value to string value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A one-way converter: converting back always throws.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This class converts the value.
    /// </summary>
    public class OpacityToPercentageConvereter : IValueConverter
    {
        /// <summary>
        /// This method converts input value(fraction) to percentage value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null gives the int 0. A boxed value of any type other than double makes the cast
            // below throw.
            if (value == null)
            {
                return 0;
            }
            // The cast truncates rather than rounds. For example, 0.29 * 100 evaluates to
            // 28.999999999999996 in double arithmetic and is shown as 28.
            return (int)((double)value * 100);
        }

        /// <summary>
        /// This method converts input value(percentage) to fraction value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0.0;
            }
            // Accepts any convertible value, such as an int or a numeric string; the string case
            // uses the current culture, not the culture argument. For example, 50 gives 0.5.
            return System.Convert.ToDouble(value) / 100;
        }
    }

    /// <summary>
    /// A separate converter with no truncation. Nullable arithmetic gives a null result for null or
    /// for any value that is not a double. For example, 0.5 gives 50.0.
    /// </summary>
    public class OpacityToPercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var opacity = value as double?;

            return opacity * 100;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same nullable rule applies going back: 75.0 gives 0.75, but a boxed int 75 is
            // not a double and gives null.
            var opacity = value as double?;

            return opacity / 100;
        }
    }
    #endregion
}
