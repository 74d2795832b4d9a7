/*
 * Edits a background mapping that has separate Off and On state entities. The constructor binds
 * the mapping, subscribes to both entities' PropertyChanged and fills the fill-type combo box with
 * every FillType except SvgMaskImageBackground. Choosing a fill type writes it to both states.
 * That change raises the PropertyChanged handlers, which for Solid or Gradient reset each state's
 * Opacity from its color's alpha, and it swaps which color, opacity and image controls are shown.
 * The browse handlers pick an image file and check its pixel size against a limit that depends on
 * ImageSizeType. They pass the file to the state entity, clear any read-only flag on the path the
 * entity reports and record that path.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.AssignControlEntities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
    using EVRELIO.WELDATEC.Common;
    using EVRELIO.WELDATEC.Controls;
    using EVRELIO.WELDATEC.Localization;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;

    using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

    /// <summary>
    /// Interaction logic for AssignBackgroundStateUC.xaml
    /// </summary>
    public partial class AssignBackgroundStateUC : UserControl
    {
        #region Private fields

        /// <summary>
        /// Holds both state entities; it is set once in the constructor and read by every handler
        /// below.
        /// </summary>
        private AssignBackgroundMapping assignBackgroundMapping;

        #endregion Private fields

        #region Constructor

        public AssignBackgroundStateUC(AssignBackgroundMapping assignBackgroundMapping)
        {
            this.assignBackgroundMapping = assignBackgroundMapping;

            // The named controls such as fillTypeComboBox only exist after InitializeComponent, so
            // it must run before the combo box is filled.
            this.InitializeComponent();

            this.DataContext = this.assignBackgroundMapping;

            // Subscribing to both entities lets the opacity sync run for fill-type changes from
            // any source, including the combo box handler, which sets FillType on both states.
            this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.PropertyChanged += this.OffStateAssignBackgroundCommon_PropertyChanged;
            this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.PropertyChanged += this.OnStateAssignBackgroundCommon_PropertyChanged;

            // SvgMaskImageBackground is filtered out, so the user can never pick it here; the else
            // branch of the selection handler therefore only sees Solid and Gradient.
            var values = Enum.GetValues(typeof(FillType))
                        .Cast<FillType>()
                        .Where(fill =>  fill != FillType.SvgMaskImageBackground)
                        .ToList();

            // The selection handler casts SelectedValue to KeyValuePair<string, string> and parses
            // its Key with Enum.Parse, so each entry's Key must be a FillType name.
            this.fillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary
                                                    (
                                                       values,
                                                        "ToolTip"
                                                    );
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Issue fix: 1314798
        /// When pvOn.BackColor(AlternateBackColor) is selected and then switch between Color and Image in Off state, pvOn.BackColor(AlternateBackColor) is not displayed.
        /// </summary>
        private void OffStateAssignBackgroundCommon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only FillType changes matter; every other property change on the Off entity is
            // ignored.
            if (e.PropertyName == "FillType")
            {
                if (this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType == FillType.Gradient || 
                    this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType == FillType.Solid)
                {
                    // The stored background color is a string, so it is converted to a Color to
                    // read its alpha.
                    Color currentColor = (Color)this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.ConvertTypeFromString(
                                                this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundColor,
                                                typeof(Color));
                    // ScA is the alpha as a fraction from 0 to 1: a color with byte alpha 128
                    // yields 128 / 255 ≈ 0.502, so Opacity becomes about 0.502 again after
                    // switching back from Image to Color.
                    this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity = currentColor.ScA;        
                }
            }
        }

        /// <summary>
        /// Issue fix: 1314798
        /// When pvOn.BackColor(AlternateBackColor) is selected and then switch between Color and Image in On state, pvOn.BackColor(AlternateBackColor) is not displayed.
        /// </summary>
        private void OnStateAssignBackgroundCommon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors the Off-state handler for the On entity: only a switch to Solid or Gradient
            // reloads Opacity from the color's alpha.
            if (e.PropertyName == "FillType")
            {
                if (this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType == FillType.Gradient ||
                    this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType == FillType.Solid)
                {
                    Color currentColor = (Color)this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.ConvertTypeFromString(
                                                this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundColor,
                                                typeof(Color));
                    this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Opacity = currentColor.ScA;
                }
            }
        }
        
        /// <summary>
        /// Click event for off state image browse
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Routed event args</param>
        private void OffStateBackgroundImgBrowse_Click(object sender, RoutedEventArgs e)
        {
            // A WinForms dialog is used from WPF; it allows a single file, and one filter entry
            // covers png, jpg, jpeg, gif and bmp.
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Multiselect = false;
            fileDialog.Filter = "png files|*.png;*.jpg;*.jpeg;*.gif;*.bmp;";
            // Cancelling the dialog leaves the entity untouched.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = fileDialog.FileName;

                // The dimension check shows its own error message, so a failed check just ends the
                // handler.
                if (this.BackGroundImgVarificationAndResizing(filePath))
                {
                    // The entity reports failure as a non-empty reason string; null or empty means
                    // the image was accepted.
                    string resultReason = this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.UpdateBackgroundImage(filePath, true);
                    if (!string.IsNullOrEmpty(resultReason))
                    {
                        EMDPMessageBox.ShowMessage(resultReason, LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    }
                    else
                    {
                        // The attributes are read from the entity's BackgroundImageFullPath, not
                        // from the file the user picked.
                        FileAttributes attributes = File.GetAttributes(this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath);
                        // Only the ReadOnly bit is cleared; all other attributes of the file are
                        // kept.
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly);
                            File.SetAttributes(this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath, attributes);
                        }

                        // The path is appended without a duplicate check, so picking the same
                        // image twice adds it twice.
                        this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundPathCollectionForOFFState.Add(this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the attribute.
        /// </summary>
        /// <param name="attributes">The attributes.</param>
        /// <param name="attributesToRemove">The attributes to remove.</param>
        /// <returns></returns>
        private FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            // Masks out the given bits: ReadOnly|Archive (1 | 32 = 33) & ~1 gives 32, leaving only
            // Archive.
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Click event for on state image browse
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Routed event args</param>
        private void OnStateBackgroundImgBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the Off-state browse, but it updates the On entity and records the path
            // in BackgroundPathCollectionForONState.
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Multiselect = false;
            fileDialog.Filter = "png files|*.png;*.jpg;*.jpeg;*.gif;*.bmp;";
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = fileDialog.FileName;

                    if (this.BackGroundImgVarificationAndResizing(filePath))
                    {
                        string resultReason = this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.UpdateBackgroundImage(filePath, true);
                        if (!string.IsNullOrEmpty(resultReason))
                        {
                            EMDPMessageBox.ShowMessage(resultReason, LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        }
                        else
                        {
                            FileAttributes attributes = File.GetAttributes(this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath);
                            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                attributes = RemoveAttribute(attributes, FileAttributes.ReadOnly);
                                File.SetAttributes(this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath, attributes);
                            }

                            this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundPathCollectionForONState.Add(this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath);
                        }
                    }            
            }            
        }

        /// <summary>
        /// verify the aspect ratio of the selected image and its verfying size validation
        /// </summary>
        /// <param name="imagelocation">imagelocation</param>
        /// <returns>validationResult</returns>
        private bool BackGroundImgVarificationAndResizing(string imagelocation)
        {
            // Declared outside the try so the finally block can dispose it whether loading
            // succeeded or failed.
            System.Drawing.Image image = null;
            bool validationResult = true;
            try
            {
                image = System.Drawing.Image.FromFile(imagelocation);
                // The larger limit applies if either state shows its image at actual size. For
                // example, an 8000 x 500 image passes when ShowActualSize is set on either state,
                // but fails when neither state uses it.
                if (this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.ImageSizeType == ImageSizeType.ShowActualSize ||
                    this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.ImageSizeType == ImageSizeType.ShowActualSize)
                {
                    // The limit is inclusive and checked per side: a width or height of exactly
                    // 12000 is rejected.
                    if (image.Height >= 12000 || image.Width >= 12000)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundImgActSizeValidation"), LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        validationResult = false;
                    }
                }
                else
                {
                    string validationpassingInformation = LocalizationManager.GetString("BackgroundImgSizeValidation");

                    // In the other size modes, any side of 7000 pixels or more is rejected.
                    if (image.Height >= 7000 || image.Width >= 7000)
                    {
                        EMDPMessageBox.ShowMessage(validationpassingInformation, LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        validationResult = false;
                    }
                }
            }
            catch (Exception)
            {
                if (this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.ImageSizeType == ImageSizeType.ShowActualSize ||
                    this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.ImageSizeType == ImageSizeType.ShowActualSize)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundImgActSizeValidation"), LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    validationResult = false;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString("BackgroundImgSizeValidation"), LocalizationManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    validationResult = false;
                }
            }
            finally
            {
                // Image.FromFile keeps the file open until the image is disposed, so disposing
                // here releases it before the entity reads the file.
                if (image != null)
                {
                    image.Dispose();
                }

                image = null;
            }

            return validationResult;
        }

        /// <summary>
        /// while clicking on reset button image should be cleared.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void OffStateReset_Click(object sender, RoutedEventArgs e)
        {
            // Only the Off entity is flagged; clearing the image is left to the entity when
            // IsReset is set.
            this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.IsReset = true;
        }

        /// <summary>
        /// AssignBackFillType's selection Changed event to handle 
        /// fillType image background UI visibility
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">Routed event args</param>
        private void AssignBackFillTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selection, values stays the default pair and is never parsed.
            KeyValuePair<string, string> values = new KeyValuePair<string, string>();

            // Starts from the Off state's stored fill type, so with no selection the visibility
            // below still follows the entity.
            var sourceFillType = this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType;

            if (this.fillTypeComboBox.SelectedValue != null)
            {
                values = (KeyValuePair<string, string>)this.fillTypeComboBox.SelectedValue;
                // Enum.Parse throws if the Key is not a FillType name, which is why the combo box
                // keys must be enum names.
                sourceFillType = (FillType)Enum.Parse(typeof(FillType), values.Key);

                // These first toggles cover only ImageBackground and Gradient; the block further
                // down sets the final visibility for every fill type.
                if (sourceFillType == FillType.ImageBackground)
                {
                    this.offFillColorPicker.Visibility = Visibility.Hidden;
                    this.onFillColorPicker.Visibility = Visibility.Hidden;
                    this.offGradientColorPicker.IsEnabled = false;
                    this.onGradientColorPicker.IsEnabled = false;
                }
                else if(sourceFillType == FillType.Gradient)
                {
                    this.offFillColorPicker.Visibility = Visibility.Visible;
                    this.onFillColorPicker.Visibility = Visibility.Visible;
                    this.offGradientColorPicker.IsEnabled = true;
                    this.onGradientColorPicker.IsEnabled = true;
                }

                values = (KeyValuePair<string, string>)this.fillTypeComboBox.SelectedValue;

                // Both states always share one fill type; setting it raises the FillType
                // PropertyChanged handlers above for each state.
                this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), values.Key);
                this.assignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), values.Key);

                // Re-read from the entity so the visibility branch uses what was actually stored.
                sourceFillType = this.assignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType;
            }

            // Image fill shows the browse buttons, previews and image panels for both states and
            // hides the color pickers, opacity boxes and color labels.
            if (FillType.ImageBackground == sourceFillType)
            {
                this.offFillColorPicker.Visibility = Visibility.Hidden;
                this.onFillColorPicker.Visibility = Visibility.Hidden;
                this.offGradientColorPicker.Visibility = Visibility.Collapsed;
                this.onGradientColorPicker.Visibility = Visibility.Collapsed;

                this.browseOffImageButton.Visibility = Visibility.Visible;
                // The reset button stays hidden in both branches, so this handler never shows it.
                this.resetOffImageButton.Visibility = Visibility.Hidden;
                this.offImagePreview.Visibility = Visibility.Visible;
                this.browseOnImageButton.Visibility = Visibility.Visible;
                this.onImagePreview.Visibility = Visibility.Visible;

                this.offImagePanel.Visibility = Visibility.Visible;
                this.onImagePanel.Visibility = Visibility.Visible;

                this.offOpacityTextBox.Visibility = Visibility.Collapsed;
                this.onOpacityTextBox.Visibility = Visibility.Collapsed;
                this.offOpacityLabel.Visibility = Visibility.Collapsed;
                this.offColorLabel.Visibility = Visibility.Collapsed;
                this.offImageLabel.Visibility = Visibility.Visible;
                this.headerTextBlock.Visibility = Visibility.Visible;

                this.onOpacityLabel.Visibility = Visibility.Collapsed;
                this.onColorLabel.Visibility = Visibility.Collapsed;
                this.onImageLabel.Visibility = Visibility.Visible;
                this.onStateLabel.Visibility = Visibility.Visible;
            }
            else
            {
                // Solid and Gradient both land here: color pickers, opacity boxes and color labels
                // are shown, and the image controls are hidden or collapsed.
                this.offFillColorPicker.Visibility = Visibility.Visible;
                this.onFillColorPicker.Visibility = Visibility.Visible;
                this.offGradientColorPicker.Visibility = Visibility.Visible;
                this.onGradientColorPicker.Visibility = Visibility.Visible;

                this.browseOffImageButton.Visibility = Visibility.Hidden;
                this.resetOffImageButton.Visibility = Visibility.Hidden;
                this.offImagePreview.Visibility = Visibility.Hidden;
                this.browseOnImageButton.Visibility = Visibility.Hidden;
                this.onImagePreview.Visibility = Visibility.Hidden;

                this.offImagePanel.Visibility = Visibility.Collapsed;
                this.onImagePanel.Visibility = Visibility.Collapsed;

                this.offOpacityTextBox.Visibility = Visibility.Visible;
                this.onOpacityTextBox.Visibility = Visibility.Visible;
                this.offOpacityLabel.Visibility = Visibility.Visible;
                this.offColorLabel.Visibility = Visibility.Visible;
                this.offImageLabel.Visibility = Visibility.Collapsed;
                this.headerTextBlock.Visibility = Visibility.Visible;

                this.onOpacityLabel.Visibility = Visibility.Visible;
                this.onColorLabel.Visibility = Visibility.Visible;
                this.onImageLabel.Visibility = Visibility.Collapsed;
                this.onStateLabel.Visibility = Visibility.Visible;
            }
        }        
        #endregion Private Methods
    }
}
