/*
 * Runs the settings dialog for an image element and edits the ImageParameter passed in directly.
 * The border and background tabs and the preview all bind to that same parameter, so edits show
 * live. IsPreviewMode stays true from construction until OK or Cancel clears it. Callers read both
 * GalneraEditState and DialogResult.
 */
using EVRELIO.PLVisualIcons.ImageControl.Common;
using EVRELIO.PLVisualIcons.ImageControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.ImageControl.FendeTec.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVRELIO.PLVisualIcons.ImageControl.FendeTec
{
    public partial class ImageConfigWindow : GalneraConfigWindowBase
    {
        #region "Variables"
        BorderMappingUserControl _bordermappingControl;
        BackgroundMappingConfigUC _backgroundMappingControl;
        ImageParameter _ImageParameter;
        ImageUserControl _ImageUserControl;
        #endregion

        public ImageConfigWindow(ImageParameter imageParameter)
        {
            _ImageParameter = imageParameter;
            this.DataContext = _ImageParameter;
            InitializeComponent();
            long projectID = imageParameter.ScreenID;
            _bordermappingControl = new BorderMappingUserControl(_ImageParameter.BorderMappingEntity);
            this.borderGrid.Children.Add(_bordermappingControl);
            _bordermappingControl.DataContext = _ImageParameter.BorderMappingEntity;
            this._backgroundMappingControl = new BackgroundMappingConfigUC(_ImageParameter.BackgroundCommonEntities);
            this.backgroundGrid.Children.Add(this._backgroundMappingControl);
            this._backgroundMappingControl.DataContext = _ImageParameter.BackgroundCommonEntities;
            // The preview control wraps its own ImageUserControl, but that control uses the same
            // parameter object being edited.
            this._ImageUserControl = new ImageUserControl(_ImageParameter);
            _ImageParameter.IsPreviewMode = true;
            this.previewControl.DataContext = _ImageParameter;
            this.previewControl.SetGalneraUserControlInPreview(this._ImageUserControl);
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // An invalid background still closes with DialogResult true but records
            // CancelButtonPressed.
            if (_ImageParameter.BackgroundCommonEntities.IsValid)
            {
                _ImageParameter.GalneraEditState = GalneraEditStates.OkButtonPressed;
            }
            else
            {
                _ImageParameter.GalneraEditState = GalneraEditStates.CancelButtonPressed;
            }
            // The cleanup runs whether or not the background is valid.
            _ImageParameter.BackgroundCommonEntities.DeleteUnusedImagesFromResourceFolderWhenOkChoose(_ImageParameter.BackgroundCommonEntities.FillType, _ImageParameter.BackgroundCommonEntities.BackgroundPathCollection);
            e.Handled = true;
            // Assigning DialogResult closes the dialog, but this handler still runs to the end.
            DialogResult = true;
            _ImageParameter.IsPreviewMode = false;
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // The edits already made through the bound controls are not reverted here.
            _ImageParameter.BackgroundCommonEntities.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(_ImageParameter.BackgroundCommonEntities.FillType, _ImageParameter.BackgroundCommonEntities.BackgroundPathCollection);
            DialogResult = false;
            _ImageParameter.IsPreviewMode = false;
        }

        private void OnHelpButtonClicked(object sender, ExecutedRoutedEventArgs e)
        {
            // This runs from the ApplicationCommands.Help binding, which the Help button and F1
            // both raise.
            WELDATECHelpProvider.ShowIfFaceTopic(WELDATECHelpProvider.HelpTopic.IFFaceStaticImageVisionIcon);
        }
    }
}
