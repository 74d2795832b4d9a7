/*
 * Editor panel for an indicator's background in its off and on states, bound to the
 * IndicatorBackgroundMapping passed to the constructor. A single fill-type combo sets the same
 * fill type on both states and switches which controls are shown: color pickers and opacity for
 * color fills, and browse buttons and image previews for image fill. Two browse handlers, one per
 * state, pick an image, check its pixel size against a limit of 7000 or 12000, hand it to that
 * state's entity and record the resulting path. Handlers on each state's property changes derive
 * opacity from the background color's alpha when the fill becomes image or solid color.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;
using System.Windows.Media;

using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using System.ComponentModel;

/// <summary>
/// 
/// This class contains properties and methods to:
///     1. Select fill type, browsing image.
/// </summary>

namespace EVRELIO.PLVisualIcons.IndicatorControl.FendeTec.IndicatorBackgroundStateEntities
{
    /// <summary>
    /// Interaction logic for IndicatorBackgroundStateUC.xaml
    /// </summary>
    public partial class IndicatorBackgroundStateUC
    {
        /****************************************************************
         * Private Attributes
         ***************************************************************/
        /// <summary>Indicator Background Mapping entity.</summary>
        private IndicatorBackgroundMapping mIndicatorBackgroundMapping;

        #region Public Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="indicatorBackgroundMapping">Indicator Mapping Structure.</param>
        public IndicatorBackgroundStateUC(IndicatorBackgroundMapping indicatorBackgroundMapping)
        {
            // The handlers are attached to the two entity instances this mapping holds at
            // construction; an entity assigned to the mapping later would not be observed.
            this.mIndicatorBackgroundMapping = indicatorBackgroundMapping;
            this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.PropertyChanged += OffStateIndicatorBackgroundCommonEntity_PropertyChanged;
            this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.PropertyChanged += OnStateIndicatorBackgroundCommonEntity_PropertyChanged;
            this.InitializeComponent();
            DataContext = this.mIndicatorBackgroundMapping;
            // Every FillType value passes through IsFillTypeAvailable, and the filtered list
            // becomes the combo's items through GetEnumDictionary under the fill type language
            // key. FillType_SelectionChanged parses each item's key back with Enum.Parse, so each
            // key must parse as a FillType.
            IEnumerable<FillType> fillTypes = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(IsFillTypeAvailable);
            fillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary(fillTypes.ToList(), "Lang_Platform_Fill_Type");
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The fills an indicator state offers (as the BellaNor indicator editor does).
        /// </summary>
        private static bool IsFillTypeAvailable(FillType fillType)
        {
            // Offers every fill type except PictureAndTexture and MultiColorGradient.
            return fillType != FillType.PictureAndTexture && fillType != FillType.MultiColorGradient;
        }

        /// <summary>
        /// OnStatePropertyChanged
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void OnStateIndicatorBackgroundCommonEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Acts only on FillType changes. For ImageFill or SolidColorFill, the on-state opacity
            // is reset to the alpha of its BackgroundColor as a value from 0 to 1; for example, an
            // alpha byte of 128 gives about 0.50. Other fill types keep their opacity.
            if (e.PropertyName == "FillType")
            {
                if (this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType == FillType.ImageFill || this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType == FillType.SolidColorFill)
                {
                    Color colorCode = (Color)this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ConvertTypeFromString(this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundColor, typeof(Color));
                    this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity = colorCode.ScA;
                }
            }
        }

        /// <summary>
        /// OffStatePropertyChanged
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void OffStateIndicatorBackgroundCommonEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same rule as the on-state handler, applied to the off-state entity.
            if (e.PropertyName == "FillType")
            {
                if (this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType == FillType.ImageFill || this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType == FillType.SolidColorFill)
                {
                    Color colorCode = (Color)this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ConvertTypeFromString(this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundColor, typeof(Color));
                    this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = colorCode.ScA;
                }
            }
        }

        /// <summary>
        /// Event handler. Called by offBrowseButton for click events.
        ///
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Handles the off-state browse button. Any exception from the dialog, the size check,
            // the image update or the file attributes is logged under this type's namespace and is
            // not shown to the user.
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                openFileDialog1.Multiselect = false;
                // Single-file picker limited to png, jpg and jpeg files; cancelling the dialog
                // changes nothing.
                openFileDialog1.Filter = "Image files (*.png;*jpg;*jpeg)|*.png;*.jpg;*.jpeg";
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string selectedFile = openFileDialog1.FileName;
                    if (this.IsValidImageSize(selectedFile))
                    {
                        // UpdateBackgroundImage returns an error text. A non-empty text is shown
                        // as an error and nothing is recorded, while an empty or null text means
                        // the image was taken.
                        string status = this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.UpdateBackgroundImage(selectedFile, true);
                        if (!String.IsNullOrEmpty(status))
                        {
                            EMDPMessageBox.ShowMessage(status, LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        }
                        else
                        {
                            // The read-only flag is cleared on the file the entity now points to,
                            // keeping its other attributes, before that path is added to the
                            // off-state path collection.
                            FileAttributes att = File.GetAttributes(this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);

                            if ((att & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                att = RemoveAttribute(att, FileAttributes.ReadOnly);
                                File.SetAttributes(this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath, att);
                            }
                            this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForOFFState.Add(this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }
        private FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Clears only the given flags. For example, removing ReadOnly (1) from ReadOnly plus
            // Archive (33) gives Archive (32). Flags that were not set stay as they were.
            return attributes & ~attributesToRemove;
        }
        /// <summary>
        /// Event handler. Called by onBrowseButton for click events.
        ///
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            // Handles the on-state browse button. The steps match the off-state handler but use
            // the on-state entity and its BackgroundPathCollectionForONState.
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                openFileDialog1.Multiselect = false;
                openFileDialog1.Filter = "Image files (*.png;*jpg;*jpeg)|*.png;*.jpg;*.jpeg";

                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string selectedFile = openFileDialog1.FileName;
                    if (this.IsValidImageSize(selectedFile))
                    {
                        string status = this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.UpdateBackgroundImage(selectedFile, true);
                        if (!String.IsNullOrEmpty(status))
                        {
                            EMDPMessageBox.ShowMessage(status, LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        }
                        else
                        {
                            FileAttributes att = File.GetAttributes(this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);

                            if ((att & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                att = RemoveAttribute(att, FileAttributes.ReadOnly);
                                File.SetAttributes(this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath, att);
                            }
                            this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForONState.Add(this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Check if image is valid to use as BackgroundImage
        /// Rule: If the image size type is EMF, an image of 12,000px or more in width or height is rejected,
        ///       otherwise an image of 7,000px or more in width or height is rejected.
        ///       An image that cannot be loaded is rejected.
        /// </summary>
        /// <param name="fileName">File path of Image.</param>
        /// <returns></returns>
        private bool IsValidImageSize(string fileName)
        {
            // Starts valid and turns false on any rejection, so an image that loads and stays
            // under the limit returns true.
            bool valid = true;
            System.Drawing.Image img = null;
            try
            {
                img = System.Drawing.Image.FromFile(fileName);
                // The higher limit applies when either state uses EMF sizing, even if the image is
                // for the other state. Reaching the limit rejects: with no EMF, 6999 by 6999
                // passes while 7000 by 10 fails.
                if (this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.EMF || this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.EMF)
                {
                    if (img.Height >= 12000 || img.Width >= 12000)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Lang_Platform_Warning_Image_Max_12000"), LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        valid = false;
                    }
                }
                else
                {
                    string warningMessage = LocalizationManager.GetString("Lang_Platform_Warning_Image_Max_7000");
                    if (img.Height >= 7000 || img.Width >= 7000)
                    {
                        EMDPMessageBox.ShowMessage(warningMessage, LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                        valid = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A file that cannot be loaded is logged, answered with the same limit message as
                // an oversized image, and rejected.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                if (this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.EMF || this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.EMF)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Lang_Platform_Warning_Image_Max_12000"), LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    valid = false;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Lang_Platform_Warning_Image_Max_7000"), LocalizationManager.GetString("Lang_Platform_Image_Browse_Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
                    valid = false;
                }
            }
            finally
            {
                // Disposing here releases the loaded image whether the checks passed, failed or
                // threw.
                if (img != null)
                {
                    img.Dispose();
                }
                img = null;
            }
            return valid;
        }

        /// <summary>
        /// Event handler. Called by fillTypeComboBox for selection changed events.
        ///
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void FillType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // One combo drives both states, so the selected type is written to the off and on
            // entities alike. When nothing is selected, the off state's current fill type decides
            // which controls show.
            KeyValuePair<string, string> selectedKeyValuePair = new KeyValuePair<string, string>();
            FillType previousFillType = this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType;

            if (null != this.fillTypeComboBox.SelectedValue)
            {
                selectedKeyValuePair = (KeyValuePair<string, string>)this.fillTypeComboBox.SelectedValue;
                // If the entities raise PropertyChanged for this change, the handlers above reset
                // opacity for image and solid fills.
                this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), selectedKeyValuePair.Key);
                this.mIndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), selectedKeyValuePair.Key);
                previousFillType = this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType;
            }

            // Image fill hides the color pickers, disables second colors and opacity, and shows
            // the browse buttons and previews with their panels enabled; any other fill does the
            // reverse. The off-state reset button stays collapsed in both branches.
            if (previousFillType == FillType.ImageFill)
            {
                this.offColorComboBox.Visibility = Visibility.Collapsed;
                this.onColorComboBox.Visibility = Visibility.Collapsed;

                this.offSecondColorComboBox.IsEnabled = false;
                this.onSecondColorComboBox.IsEnabled = false;
                this.offBrowseButton.Visibility = Visibility.Visible;
                this.offResetButton.Visibility = Visibility.Collapsed;
                this.offImage.Visibility = Visibility.Visible;
                this.onBrowseButton.Visibility = Visibility.Visible;
                this.onImage.Visibility = Visibility.Visible;

                this.offImagePanel.IsEnabled = true;
                this.onImagePanel.IsEnabled = true;

                this.offOpacityTextBox.IsEnabled = false;
                this.onOpacityTextBox.IsEnabled = false;
            }
            else
            {
                this.offColorComboBox.Visibility = Visibility.Visible;
                this.onColorComboBox.Visibility = Visibility.Visible;

                this.offSecondColorComboBox.IsEnabled = true;
                this.onSecondColorComboBox.IsEnabled = true;
                this.offBrowseButton.Visibility = Visibility.Collapsed;
                this.offResetButton.Visibility = Visibility.Collapsed;
                this.offImage.Visibility = Visibility.Collapsed;
                this.onBrowseButton.Visibility = Visibility.Collapsed;
                this.onImage.Visibility = Visibility.Collapsed;

                this.offImagePanel.IsEnabled = false;
                this.onImagePanel.IsEnabled = false;

                this.offOpacityTextBox.IsEnabled = true;
                this.onOpacityTextBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Event handler. Called by offResetButton for click events.
        /// Sets the reset flag of the OFF state background entity.
        /// </summary>
        private void BtnResetFill_Click(object sender, RoutedEventArgs e)
        {
            // Only the off-state entity is flagged; the on state has no reset here, and what
            // IsReset triggers is decided by the entity.
            this.mIndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.IsReset = true;
        }

        #endregion
    }
}
