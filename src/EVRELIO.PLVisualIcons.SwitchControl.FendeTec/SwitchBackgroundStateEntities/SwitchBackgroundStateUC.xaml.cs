/*
 * Code-behind for a panel that edits the off-state and on-state background settings of a switch
 * through one shared mapping object, which also becomes the data context. The constructor listens
 * to both state entities, so whenever either background image path changes while a blinking fill
 * type is set, that entity's opacity is re-derived from the alpha of its background colour. The
 * two browse handlers pick a file, pass it through CheckImageSize, hand it to the matching state
 * entity, then clear any read-only flag on the resulting path and record that path. Choosing a
 * fill type writes it into both states at once and switches which colour, image and opacity
 * controls are usable.
 */
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using UserControl = System.Windows.Controls.UserControl;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using System.Reflection;

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec.SwitchBackgroundStateEntities
{
    /// <summary>
    /// SwitchBackgroundStateUC.xaml 에 대한 상호 작용 논리
    /// </summary>
    public partial class SwitchBackgroundStateUC : UserControl
    {
        /// <summary>
        /// Mapping given to the constructor; both state entities that every handler reads and
        /// writes come from it, and the XAML bindings resolve against it.
        /// </summary>
        SwitchBackgroundMapping dc;

        public SwitchBackgroundStateUC(SwitchBackgroundMapping switchBackgroundMapping)
        {           
            dc = switchBackgroundMapping;
            // Handlers are attached to the entities themselves, not to controls, so they fire
            // whenever the path changes, whether through this panel or through other code holding
            // the same mapping.
            dc.OffStateSwitchBackgroundCommonEntity.PropertyChanged += OffStateSwitchBackgroundCommonEntity_PropertyChanged;
            dc.OnStateSwitchBackgroundCommonEntity.PropertyChanged += OnStateSwitchBackgroundCommonEntity_PropertyChanged;
            InitializeComponent();
            this.DataContext = dc;
            // Every FillType value except WELDATECColor is offered. The edit-mode utility turns
            // the filtered list into the combo box's key/value items, with the resource key passed
            // along as given. fillType_SelectionChanged later parses the selected Key back into a
            // FillType.
            var fillTypeList = Enum.GetValues(typeof(FillType)).Cast<FillType>().Where(x=> x != FillType.WELDATECColor);
            FillTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<FillType>(fillTypeList.ToList(), "EMSUICOM0072");
        }

        /// <summary>
        /// Reacts only to BackgroundImageFullPath changes on the on-state entity; all other
        /// property names are ignored.
        /// </summary>
        private void OnStateSwitchBackgroundCommonEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BackgroundImageFullPath")
            {
                // Only the two blinking fill types take their opacity from the colour, so other
                // fill types keep whatever Opacity they already had.
                if( dc.OnStateSwitchBackgroundCommonEntity.FillType == FillType.TransparentBlinking || dc.OnStateSwitchBackgroundCommonEntity.FillType == FillType.SaturationBlinking)
                {
                    // BackgroundColor is stored as a string and converted to a WPF Color. ScA is
                    // the alpha as a 0..1 float, e.g. alpha 128 gives 128/255 ≈ 0.502, and that
                    // value becomes the entity's Opacity.
                    System.Windows.Media.Color assignedColor = (System.Windows.Media.Color)dc.OnStateSwitchBackgroundCommonEntity.ConvertTypeFromString(dc.OnStateSwitchBackgroundCommonEntity.BackgroundColor, typeof(System.Windows.Media.Color));
                    dc.OnStateSwitchBackgroundCommonEntity.Opacity = assignedColor.ScA;
                }
            }
        }

        /// <summary>
        /// Mirror of the on-state handler for the off-state entity: same property filter, same two
        /// fill types, same alpha-to-opacity step.
        /// </summary>
        private void OffStateSwitchBackgroundCommonEntity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BackgroundImageFullPath")
            {
                if (dc.OffStateSwitchBackgroundCommonEntity.FillType == FillType.TransparentBlinking || dc.OffStateSwitchBackgroundCommonEntity.FillType == FillType.SaturationBlinking)
                {
                    System.Windows.Media.Color onBackgroundColor = (System.Windows.Media.Color)dc.OffStateSwitchBackgroundCommonEntity.ConvertTypeFromString(dc.OffStateSwitchBackgroundCommonEntity.BackgroundColor, typeof(System.Windows.Media.Color));
                    dc.OffStateSwitchBackgroundCommonEntity.Opacity = onBackgroundColor.ScA;                   
                }
            }
        }

        /// <summary>
        /// This browse handler updates the off-state entity and adds to the off-state path
        /// collection; btnImageON_Click is its on-state counterpart.
        /// </summary>
        private void btnON_Click(object sender, RoutedEventArgs e)
        {
            // Single-file dialog filtered to the supported background image formats; a cancelled
            // dialog leaves everything unchanged.
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.Constants.PreDefinedData.BackgroundImageSupportedFormat,
            };

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = fileDialog.FileName;
                // Size is checked before the entity sees the file. CheckImageSize already shows
                // its own error message, so a false result simply ends the handler.
                if (CheckImageSize(fileName))
                {
                    string updateResult;
                    // UpdateBackgroundImage reports failure through a non-empty message string,
                    // while null or empty means success. The steps below read
                    // BackgroundImageFullPath from the entity rather than using the chosen
                    // fileName.
                    updateResult = dc.OffStateSwitchBackgroundCommonEntity.UpdateBackgroundImage(fileName, true);

                    if (!string.IsNullOrEmpty(updateResult))
                    {
                        EMDPMessageBox.ShowMessage(updateResult, LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                        return;
                    }
                    else
                    {
                        // Only ReadOnly is cleared, and SetAttributes runs only when that flag was
                        // set; every other attribute is written back unchanged.
                        FileAttributes fileAttributes = System.IO.File.GetAttributes(dc.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
                        if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                            System.IO.File.SetAttributes(dc.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath, fileAttributes);
                        }
                        // The path is recorded only after the attribute step; if GetAttributes or
                        // SetAttributes throws, it is not added to the collection.
                        dc.OffStateSwitchBackgroundCommonEntity.BackgroundPathCollectionForOFFState.Add(dc.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
                    }

                }
            }
        }

        /// <summary>
        /// Bitwise clear of the given flags: ReadOnly|Archive (1|32 = 33) &amp; ~1 leaves 32,
        /// Archive only. Flags that are not present stay unaffected.
        /// </summary>
        private FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Returns true when the image loads and both sides are under the limit; every false path
        /// shows an error message before returning.
        /// </summary>
        private bool CheckImageSize(string fileName)
        {
            bool result = true;
            System.Drawing.Image imgSize = null;
            try
            {
                imgSize = System.Drawing.Image.FromFile(fileName);
                // The limit depends on both states. If either state uses StretchedToFill, the
                // 12000-pixel limit applies, otherwise 7000. For example, an 8000 x 500 image
                // passes when one state is stretched and fails otherwise.
                if (dc.OffStateSwitchBackgroundCommonEntity.ImageSizeType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.StretchedToFill || dc.OnStateSwitchBackgroundCommonEntity.ImageSizeType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.StretchedToFill)
                {
                    
                    // The comparison is >=, so a side of exactly 12000 pixels is already rejected.
                    if (imgSize.Height >= 12000 || imgSize.Width >= 12000)
                    {
                        EMDPMessageBox.ShowMessage(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString("EMSUICOM0321"), LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                        result = false;
                        return result;
                    }
                }
                else
                {
                    string errorMessage = EVRELIO.WELDATEC.Localization.LocalizationManager.GetString("EMSUICOM0015");
                    // As above, a side of exactly 7000 pixels is already too large.
                    if (imgSize.Height >= 7000 || imgSize.Width >= 7000)
                    {
                        EMDPMessageBox.ShowMessage(errorMessage, LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                        result = false;
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load failure, such as a file GDI+ cannot read as an image, is logged and
                // then treated as a rejection. The message shown is the one the size check would
                // give for the current mode.
                PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
                if (dc.OffStateSwitchBackgroundCommonEntity.ImageSizeType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.StretchedToFill || dc.OnStateSwitchBackgroundCommonEntity.ImageSizeType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.ImageSizeType.StretchedToFill)
                {
                    EMDPMessageBox.ShowMessage(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString("EMSUICOM0321"), LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                    result = false;
                }
                else
                {
                    EMDPMessageBox.ShowMessage(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString("EMSUICOM0015"), LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                    result = false;
                }
            }
            finally 
            {
                // The loaded Image keeps the file open until disposed. Disposing in finally covers
                // every path, including the early returns inside try.
                if (imgSize != null) imgSize.Dispose();
                imgSize = null;
            }
            return result;
        }

        /// <summary>
        /// On-state counterpart of btnON_Click: same dialog, size check, error handling and
        /// read-only clearing, but applied to the on-state entity and its ON-state path collection.
        /// </summary>
        private void btnImageON_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.Constants.PreDefinedData.BackgroundImageSupportedFormat,
            };

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileName = fileDialog.FileName;
                if (CheckImageSize(fileName))
                {
                    string updateResult;
                    updateResult = dc.OnStateSwitchBackgroundCommonEntity.UpdateBackgroundImage(fileName, true);

                    if (!string.IsNullOrEmpty(updateResult))
                    {
                        EMDPMessageBox.ShowMessage(updateResult, LocalizationManager.GetString(EVRELIO.PLVisualIcons.GalneraUtility.Base.Constants.PreDefinedData_Temp.KeyError), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                        return;
                    }
                    else
                    {
                        FileAttributes fileAttributes = System.IO.File.GetAttributes(dc.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
                        if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            fileAttributes = RemoveAttribute(fileAttributes, FileAttributes.ReadOnly);
                            System.IO.File.SetAttributes(dc.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath, fileAttributes);
                        }
                        dc.OnStateSwitchBackgroundCommonEntity.BackgroundPathCollectionForONState.Add(dc.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
                        
                    }
                }
            }
        }

        /// <summary>
        /// Keeps both states on the same fill type and updates which controls are visible or
        /// enabled to match.
        /// </summary>
        private void fillType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            KeyValuePair<string, string> fillTypeItemSource = new KeyValuePair<string, string>();
            // Defaults to the off-state fill type, so when nothing is selected the layout still
            // follows the current value.
            FillType fillTypeValue = dc.OffStateSwitchBackgroundCommonEntity.FillType;

            if (FillTypeComboBox.SelectedValue != null)
            {
                fillTypeItemSource = (KeyValuePair<string, string>)FillTypeComboBox.SelectedValue;
                // The item Key is parsed as a FillType name, and Enum.Parse throws if it is not
                // one. Both states receive the same value, so the off-state value read back below
                // stands for both.
                dc.OffStateSwitchBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), fillTypeItemSource.Key);
                dc.OnStateSwitchBackgroundCommonEntity.FillType = (FillType)Enum.Parse(typeof(FillType), fillTypeItemSource.Key);
                fillTypeValue = dc.OffStateSwitchBackgroundCommonEntity.FillType;
            }

            // For Color, the colour pickers are hidden, secondary colours and opacity boxes are
            // disabled, and the image browse buttons, previews and stack panels are enabled or
            // shown. Every other fill type inverts these settings, and ResetOffButton is hidden in
            // both branches.
            if (FillType.Color == fillTypeValue)
            {
                OffColorComboBox.Visibility = System.Windows.Visibility.Hidden;
                OnColorComboBox.Visibility = System.Windows.Visibility.Hidden;
                OffSecondaryColorComboBox.IsEnabled = false;
                OnSecondaryColorComboBox.IsEnabled = false;
                BrowseOffImageButton.Visibility = System.Windows.Visibility.Visible;
                ResetOffButton.Visibility = System.Windows.Visibility.Hidden;
                OffPreviewImage.Visibility = System.Windows.Visibility.Visible;
                BrowseOnImageButton.Visibility = System.Windows.Visibility.Visible;
                OnPreviewImage.Visibility = System.Windows.Visibility.Visible;
                OffStackPanel.IsEnabled = true;
                OnStackPanel.IsEnabled = true;
                OffOpacityTextBox.IsEnabled = false;
                OnOpacityTextBox.IsEnabled = false;
            }
            else
            {
                OffColorComboBox.Visibility = System.Windows.Visibility.Visible;
                OnColorComboBox.Visibility = System.Windows.Visibility.Visible;
                OffSecondaryColorComboBox.IsEnabled = true;
                OnSecondaryColorComboBox.IsEnabled = true;
                BrowseOffImageButton.Visibility = System.Windows.Visibility.Hidden;
                ResetOffButton.Visibility = System.Windows.Visibility.Hidden;
                OffPreviewImage.Visibility = System.Windows.Visibility.Hidden;
                BrowseOnImageButton.Visibility = System.Windows.Visibility.Hidden;
                OnPreviewImage.Visibility = System.Windows.Visibility.Hidden;
                OffStackPanel.IsEnabled = false;
                OnStackPanel.IsEnabled = false;
                OffOpacityTextBox.IsEnabled = true;
                OnOpacityTextBox.IsEnabled = true;
            }
        }
        /// <summary>
        /// Only raises the off-state entity's IsReset flag; whatever reset follows is carried out
        /// by that entity.
        /// </summary>
        private void btnOFF_Click(object sender, RoutedEventArgs e)
        {
            dc.OffStateSwitchBackgroundCommonEntity.IsReset = true;
        }
    }
}
