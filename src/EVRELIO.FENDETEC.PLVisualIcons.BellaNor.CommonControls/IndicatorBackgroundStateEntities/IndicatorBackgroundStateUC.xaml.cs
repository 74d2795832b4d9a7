/*
 * Edits both the off-state and on-state backgrounds of an IndicatorBackgroundMapping in one panel.
 * One fill-type combo box sets the same FillType on both states and switches the panel between
 * color controls and image controls. The browse buttons check a chosen image's size with
 * IsImageValid, pass it to that state's entity through UpdateBackgroundImage, clear a read-only
 * flag on the resulting file and add its path to that state's path list. The property-changed
 * handlers copy a solid color's alpha into the state's Opacity.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;
using Image = System.Drawing.Image;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.IndicatorBackgroundStateEntities
{
    /// <summary>
    /// Control to Add or edit IndicatorBackgroundState properties.
    /// </summary>
    public partial class IndicatorBackgroundStateUC : UserControl
    {
        /// <summary>
        /// IndicatorBackgroundMapping object edited by this control.
        /// </summary>
        private IndicatorBackgroundMapping indicatorBackgroundMapping;

        #region Constructor
        /// <summary>
        /// Constructor of IndicatorBackgroundStateUC class.
        /// </summary>
        /// <param name="indicatorBackgroundMapping">IndicatorBackgroundMapping type object reference.</param>
        public IndicatorBackgroundStateUC(IndicatorBackgroundMapping indicatorBackgroundMapping)
        {
            // The mapping is stored before InitializeComponent and bound as DataContext after it,
            // so the XAML bindings resolve against it.
            this.indicatorBackgroundMapping = indicatorBackgroundMapping;
            this.InitializeComponent();
            this.DataContext = this.indicatorBackgroundMapping;
            //// Bind BackgroundTypes
            var validFillTypes = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(f => f != FillType.PictureAndTexture && f != FillType.MultiColorGradient);
            // The selection handler casts SelectedValue to KeyValuePair<string, string> and parses
            // its Key with Enum.Parse. The items must therefore be such pairs, keyed by a FillType
            // name or number.
            this.fillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(validFillTypes.ToList());
        }
        #endregion Constructor

        #region Protected Method

        /// <summary>
        /// PropertyChanged event is called when any any property of Entity/Mapping has value is being changed.
        /// </summary>
        /// <param name="sender">entity/Mapping instance</param>
        /// <param name="e">PropertyChangedEventArgs object.</param>
        private void PropertyChanged_StateIndicatorBackgroundCommonEntity(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to the property named "BackgroundColor" is handled; the literal must
            // match that property's name exactly.
            if (e.PropertyName == "BackgroundColor")
            {
                // Opacity is synced only for these two fill types; any other fill type keeps its
                // current Opacity.
                if (this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType == FillType.SolidColor || this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType == FillType.PictureAndTexture)
                {
                    ////Take Hex value from solid color selected from combobox.
                    var backgroundColor = (Color)this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ConvertTypeFromString(this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundColor, typeof(Color));
                    // ScA is the alpha as a fraction. For example, a color with alpha 128 gives
                    // 128 / 255 ≈ 0.502, and a fully opaque color gives 1. The unboxing cast above
                    // throws if the conversion returns anything but a Color.
                    this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity = backgroundColor.ScA;
                }
            }
        }

        /// <summary>
        /// PropertyChanged event handler of StateIndicatorBackgroundCommon entity for OFF STATE
        /// </summary>
        /// <param name="sender">StateIndicatorBackgroundCommon instance</param>
        /// <param name="e">PropertyChangedEventArgs object.</param>
        private void PropertyChanged_OffStateIndicatorBackgroundCommonEntity(object sender, PropertyChangedEventArgs e)
        {
            // Same rule as the on-state handler, applied to the off-state entity.
            if (e.PropertyName == "BackgroundColor")
            {
                if (this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType == FillType.SolidColor || this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType == FillType.PictureAndTexture)
                {
                    ////Take Hex value from solid color selected from combobox.
                    var backgroundColor = (Color)this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ConvertTypeFromString(this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundColor, typeof(Color));
                    this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = backgroundColor.ScA;
                }
            }
        }
        #endregion Protected Method
        #region Private Method

        /// <summary>
        /// This method is called when Background image browse button is clicked of IndicatorBackgroundState OFF STATE.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">RoutedEventArgs object.</param>
        private void btnBGImageForOFF_Click(object sender, RoutedEventArgs e)
        {
            //// when add indicator state window browse button is clicked. 
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // Only one file can be picked, and the filter offers png, jpg, gif and bmp files.
            dlg.Multiselect = false;
            dlg.Filter = "Image files|*.png;*.jpg;*.gif;*.bmp";

            // A cancelled dialog changes nothing.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string bgImage = dlg.FileName;
                // IsImageValid shows its own message when it rejects an image, so a rejected image
                // just ends here.
                if (IsImageValid(bgImage))
                {
                    // A non-empty string returned by UpdateBackgroundImage is treated as an error
                    // text. The preview size below is set whether or not such a text comes back.
                    string copiedImageName = this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.UpdateBackgroundImage(bgImage, true);
                    this.offStatePreviewImage.Height = 40;
                    this.offStatePreviewImage.Width = 65;

                    // On an error text the method returns before file attributes or the path list
                    // are touched.
                    if (!string.IsNullOrEmpty(copiedImageName))
                    {
                        EMDPMessageBox.ShowMessage(copiedImageName, LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        return;
                    }

                    // BackgroundImageFullPath is read after the update, so these are the
                    // attributes of the file the entity now points to. GetAttributes throws if
                    // that file does not exist.
                    FileAttributes fileAttributes = File.GetAttributes(this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);

                    // The read-only bit is tested alone, so other attribute bits do not affect the
                    // check.
                    if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                        // Only the read-only bit is cleared; every other attribute the file had is
                        // written back unchanged.
                        File.SetAttributes(this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath, fileAttributes);
                    }

                    ////Add image path to List.
                    this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForOFFState.Add(this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);
                }
            }
        }
        /// <summary>
        /// Clears the given bits and keeps the rest. For example, ReadOnly|Archive (0x21) with
        /// ReadOnly (0x01) removed leaves Archive (0x20). Removing a bit that is not set returns
        /// the value unchanged.
        /// </summary>
        FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
        /// <summary>
        /// This method is called when Background image browse button is clicked of IndicatorBackgroundState ON STATE.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">RoutedEventArgs object.</param>
        private void btnBGImageForON_Click(object sender, RoutedEventArgs e)
        {
            //// when add indicator state window browse button is clicked. 
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Multiselect = false;
            dlg.Filter = "Image files|*.png;*.jpg;*.gif;*.bmp";

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string bgImage = dlg.FileName;
                if (IsImageValid(bgImage))
                {
                    // Same steps as the off-state browse: it uses the on-state entity and preview,
                    // and the path goes to BackgroundPathCollectionForONState.
                    string copiedImageName = this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.UpdateBackgroundImage(bgImage, true);
                    this.onStatePreviewImage.Height = 40;
                    this.onStatePreviewImage.Width = 65;

                    if (!string.IsNullOrEmpty(copiedImageName))
                    {
                        EMDPMessageBox.ShowMessage(copiedImageName, LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        return;
                    }

                    FileAttributes fileAttributes = File.GetAttributes(this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);

                    if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                        File.SetAttributes(this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath, fileAttributes);
                    }

                    ////Add image path to List.
                    this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForONState.Add(this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath);
                }
            }
        }

        /// <summary>
        /// This method is api to validate the image and returns the bool status.
        /// </summary>
        /// <param name="bgImage">Image path as string value.</param>
        /// <returns>Boolean value.</returns>
        private bool IsImageValid(string bgImage)
        {
            // The image is declared outside the try block so that the finally block can dispose it
            // on every path.
            Image tmpImage = null;
            bool isValid = true;
            try
            {
                // Image.FromFile throws for a missing file or a format GDI+ cannot read. The catch
                // block below turns that into a rejection.
                tmpImage = Image.FromFile(bgImage);
                // The size limit is 12000 pixels when either state uses Stretch and 7000 pixels
                // otherwise. For example, an 8000 by 500 image passes if one state stretches and
                // fails if neither does.
                if (this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.Stretch || this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.Stretch)
                {
                    // The bound is exclusive: a side of 11999 passes and 12000 fails.
                    if (tmpImage.Height >= 12000 || tmpImage.Width >= 12000)
                    {
                        EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLiterals.ImageExceedsMaxDimension), LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        isValid = false;
                        // Returning from inside try still runs the finally block, so the image is
                        // disposed.
                        return isValid;
                    }
                }
                else
                {
                    //// Proportional Size - check size
                    string maxSizeProportional = LocalizationManager.GetString(StringLiterals.ImageExceedsproportionalMaxDimension);
                    // Same check as above with the proportional limit: a side of 6999 passes and
                    // 7000 fails.
                    if (tmpImage.Height >= 7000 || tmpImage.Width >= 7000)
                    {
                        EMDPMessageBox.ShowMessage(maxSizeProportional, LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                        isValid = false;
                        return isValid;
                    }
                }
            }
            catch (Exception ex)
            {
                //// Minimal changes added to log the exception
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodInfo.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                // A load failure is logged, then reported with the same size message the Stretch
                // test would pick for an oversized image, and the method returns false.
                if (this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.Stretch || this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.ImageSizeType == ImageSizeType.Stretch)
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLiterals.ImageExceedsMaxDimension), LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    isValid = false;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(LocalizationManager.GetString(StringLiterals.ImageExceedsproportionalMaxDimension), LocalizationManager.GetString(StringLiterals.TitleInvalidImage), MessageBoxButtons.OK, MessageBoxImage.Error, Application.Current.MainWindow);
                    isValid = false;
                }
            }
            finally
            {
                // Disposing releases the hold GDI+ keeps on the file after Image.FromFile, so the
                // file can be copied or changed afterwards.
                if (tmpImage != null)
                {
                    tmpImage.Dispose();
                    tmpImage = null;
                }
            }

            // The result is true only when the image loaded and both its sides stayed under the
            // chosen limit.
            return isValid;
        }

        /// <summary>
        /// This method is called when backgroundType of IndicatorBackgroundState is changed.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">SelectionChangedEventArgs object.</param>
        private void cmbBackgroundType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeyValuePair<string, string> bgType = new KeyValuePair<string, string>();
            // With no selection, the panel is laid out for the off-state entity's stored fill
            // type, and neither state is changed.
            FillType tempFillType = this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType;

            if (this.fillTypeComboBox.SelectedValue != null)
            {
                bgType = (KeyValuePair<string, string>)this.fillTypeComboBox.SelectedValue;
                // Both states always get the same fill type, because a single combo box drives
                // them.
                this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), bgType.Key);
                this.indicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), bgType.Key);
                tempFillType = this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType;
            }

            // Picture is the only fill type that shows the image controls; every other type shows
            // the color controls.
            if (FillType.Picture == tempFillType)
            {
                this.offStateColorComboBox.Visibility = Visibility.Hidden;
                this.onStateColorComboBox.Visibility = Visibility.Hidden;
                offStateColorPicker.IsEnabled = false;
                this.onStateColorPicker.IsEnabled = false;
                this.offStateBrowseButton.Visibility = Visibility.Visible;
                // This handler never shows the off-state reset button. In this branch it is
                // Hidden, which keeps its layout space; in the other branch it is Collapsed.
                this.offStateResetButton.Visibility = Visibility.Hidden;
                this.offStatePreviewImage.Visibility = Visibility.Visible;
                this.onStateBrowseButton.Visibility = Visibility.Visible;
                this.onStatePreviewImage.Visibility = Visibility.Visible;
                this.offStateImagePanel.IsEnabled = true;
                this.onStateImagePanel.IsEnabled = true;
                this.offStateTextBox.IsEnabled = false;
                this.onStateTextBox.IsEnabled = false;
            }
            else
            {
                this.offStateColorComboBox.Visibility = Visibility.Visible;
                this.onStateColorComboBox.Visibility = Visibility.Visible;
                this.offStateColorPicker.IsEnabled = true;
                this.onStateColorPicker.IsEnabled = true;
                this.offStateBrowseButton.Visibility = Visibility.Collapsed;
                this.offStateResetButton.Visibility = Visibility.Collapsed;
                this.offStatePreviewImage.Visibility = Visibility.Collapsed;
                this.onStateBrowseButton.Visibility = Visibility.Collapsed;
                this.onStatePreviewImage.Visibility = Visibility.Collapsed;
                this.offStateImagePanel.IsEnabled = false;
                this.onStateImagePanel.IsEnabled = false;
                this.offStateTextBox.IsEnabled = true;
                this.onStateTextBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Method to Reset background images per state.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">reference to routed event</param>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Only the IsReset flag of the off-state entity is set here; no image file or path
            // list is touched.
            this.indicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.IsReset = true;
        }
        #endregion Private Method        
    }
}
