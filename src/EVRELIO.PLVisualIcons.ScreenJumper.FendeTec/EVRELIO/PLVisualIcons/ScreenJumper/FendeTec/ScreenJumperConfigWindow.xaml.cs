/*
 * Configuration dialog for a screen-jumper icon, editing a ScreenJumperParameter in place. It
 * hosts border, background and font editor controls, each bound to the matching sub-entity, plus a
 * live preview control built on the same parameter object. OK validates the settings and marks the
 * icon as configured or unconfigured, Cancel only closes; both tidy the background image resources
 * and leave preview mode.
 */
using EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraPreview;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using System;
using System.Windows;
using System.Windows.Input;

namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec
{
    public partial class ScreenJumperConfigWindow : GalneraConfigWindowBase
    {
        BackgroundMappingConfigUC changeBackgroundUC;
        FontMappingUserControl fontMappingUC;
        BorderMappingUserControl borderMappingUC;
        ScreenJumperParameter _ScreenJumperParameter;
        ScreenJumperUserControl sjUserControlInPreview;
        /// <summary>
        /// The parameter object is not copied: the tab editors and the preview all edit and show
        /// this same instance, so changes apply even before OK is pressed.
        /// </summary>
        public ScreenJumperConfigWindow(ScreenJumperParameter screenJumperParameter)
        {
            _ScreenJumperParameter = screenJumperParameter;
            this.DataContext = _ScreenJumperParameter;
            InitializeComponent();

            this.DataContext = _ScreenJumperParameter;

            #region " Add user controls in to tab items"
            borderMappingUC = new BorderMappingUserControl(_ScreenJumperParameter.BorderMappingEntity);
            BorderHost.Children.Add(borderMappingUC);
            borderMappingUC.DataContext = _ScreenJumperParameter.BorderMappingEntity;

            changeBackgroundUC = new BackgroundMappingConfigUC(_ScreenJumperParameter.BackgroundMappingEntity);
            BackgroundHost.Children.Add(changeBackgroundUC);
            changeBackgroundUC.DataContext = _ScreenJumperParameter.BackgroundMappingEntity;

            fontMappingUC = new FontMappingUserControl(_ScreenJumperParameter.FontMappingEntity);
            FontHost.Children.Add(fontMappingUC);
            fontMappingUC.DataContext = _ScreenJumperParameter.FontMappingEntity;
            #endregion " Add user controls in to tab items"

            // The preview control is built on the same parameter, and IsPreviewMode stays true
            // until OK or Cancel sets it back to false.
            sjUserControlInPreview = new ScreenJumperUserControl(_ScreenJumperParameter);
            _ScreenJumperParameter.IsPreviewMode = true;
            PreviewPanel.DataContext = _ScreenJumperParameter;// || Required for Preview Mode
            PreviewPanel.SetGalneraUserControlInPreview(sjUserControlInPreview as IGalneraControlBase);
        }
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // If the jump variable mapping is invalid, its index is reset to 0 before the overall
            // validity decides the edit state.
            if (!_ScreenJumperParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.IsValid)
            {
                _ScreenJumperParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.Index = 0;
            }
            // The icon counts as configured only when both the background and the jump definition
            // are valid; otherwise it is marked UnConfigured but still saved with DialogResult
            // true.
            if (_ScreenJumperParameter.BackgroundMappingEntity.IsValid && _ScreenJumperParameter.ScreenJumperDefinitionMapping.IsValid)
            {
                _ScreenJumperParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Configured;
            }
            else
            {
                _ScreenJumperParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.UnConfigured;
            }
            // Cleans up background images using the chosen fill type and the collected paths;
            // Cancel calls the matching cancel variant with the same arguments.
            _ScreenJumperParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose(_ScreenJumperParameter.BackgroundMappingEntity.FillType, _ScreenJumperParameter.BackgroundMappingEntity.BackgroundPathCollection);

            e.Handled = true;
            this.DialogResult = true;
            _ScreenJumperParameter.IsPreviewMode = false;

        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _ScreenJumperParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(_ScreenJumperParameter.BackgroundMappingEntity.FillType, _ScreenJumperParameter.BackgroundMappingEntity.BackgroundPathCollection);
            this.DialogResult = false;
            _ScreenJumperParameter.IsPreviewMode = false;
        }
        private void HelpCMD_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("327353_Help_to_configure_Screen_Jumper_Icon");
        }
    }
}
