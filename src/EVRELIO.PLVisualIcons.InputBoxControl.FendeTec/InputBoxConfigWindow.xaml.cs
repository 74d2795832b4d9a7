/*
 * Runs the configuration dialog for the input box. The constructor binds the window to the
 * parameter being edited. It builds one sub-control per tab, giving each the matching part of that
 * parameter, and adds it to its host panel. It also sets up a preview control while IsPreviewMode
 * is true. OK resets invalid variable mappings to index 0, combines several validity checks into
 * the edit state, cleans the resource images and closes with true. Cancel cleans the images with
 * its own routine and closes with false. Both buttons clear IsPreviewMode.
 */
using System;
using System.Windows;
using System.Windows.Input;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StringEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;

namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec
{
    /// <summary>
    /// ConfigWindow for InputBox Galnera
    /// </summary> 
    public partial class InputBoxConfigWindow : GalneraConfigWindowBase
    {
        #region Fields

        /// <summary>
        /// Tab sub-controls are kept in fields, but only _stringUC is read again, by the OK
        /// handler.
        /// </summary>
        private MappingUserControl _variableMappingUC;
        private StringMappingUC _stringUC;
        private BackgroundMappingConfigUC _backgroundColorConfig;
        private EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font.FontMappingUserControl _fontMappingUC;
        private EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Layout.LayoutUserControl _layoutMappingUserControl;
        private EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxStyleEntities.InputboxStyleUserControl _inputboxStyleMappingUC;
        private EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ValidationEntities.ValidationUserControl _validationTypeUserControl;
        /// <summary>
        /// This is the parameter being edited. Every sub-control and the preview receive it or one
        /// of its parts.
        /// </summary>
        private InputBoxParameter _parameter;
        private InputBoxUserControl _inputBoxUserControl;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Class Constructor.
        /// </summary>
        /// <param name="inputBoxParameter">The inputBoxParameterEntity.</param>
        public InputBoxConfigWindow(InputBoxParameter inputBoxParameter)
        {
            // The DataContext is set before InitializeComponent, so XAML bindings find the
            // parameter as soon as they are created.
            _parameter = inputBoxParameter;
            this.DataContext = _parameter;
            InitializeComponent();

            // The combo lists the static StringTypeList, which is not specific to this parameter.
            StringTypeCombo.ItemsSource = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities.StringCommonEntity.StringTypeList;

            FirstModeRadio.Content = LocalizationManager.GetString("InputBoxConfigInputRBText");
            SecondModeRadio.Content = LocalizationManager.GetString("InputBoxConfigOutputRBText");

            // VariableMappingTab
            _variableMappingUC = new MappingUserControl(_parameter.VariableMappingEntity, true);
            // Each tab follows the same steps: create the sub-control with its part of the
            // parameter, then add it to its host panel.
            VariableMappingHost.Children.Add(_variableMappingUC);

            // StringTab
            _stringUC = new StringMappingUC(_parameter.StringCommonEntity);
            StringMappingHost.Children.Add(_stringUC);
            // The OK handler later reads the string entity back through _stringUC.DataContext.
            StringMappingHost.DataContext = _parameter.StringCommonEntity;

            // StyleTab - BackgroundColor
            _backgroundColorConfig = new BackgroundMappingConfigUC(_parameter.BackgroundEntities);
            BackgroundHost.Children.Add(_backgroundColorConfig);

            // StyleTab - Font
            _fontMappingUC = new EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font.FontMappingUserControl(_parameter.FontMappingEntity);
            FontHost.Children.Add(_fontMappingUC);

            // StyleTab - Layout
            _layoutMappingUserControl = new EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Layout.LayoutUserControl(_parameter.LayoutMapping, _parameter.FontMappingEntity);
            // The layout control is also given FontMappingEntity, so it works on the same font
            // mapping object as the font tab.
            LayoutHost.Children.Add(_layoutMappingUserControl);

            // StyleTab - Inputbox Style
            _inputboxStyleMappingUC = new EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxStyleEntities.InputboxStyleUserControl(_parameter.InputboxStyleMapping);
            InputboxStyleHost.Children.Add(_inputboxStyleMappingUC);

            // Validation
            _validationTypeUserControl = new EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.ValidationEntities.ValidationUserControl(_parameter.ValidationEntity,
                                                                                            _parameter.ValidationEntity.MaxRangeCommonVarMappingEntity,
                                                                                            _parameter.ValidationEntity.MinRangeCommonVarMappingEntity);
            // The range mappings passed here are the ones the OK handler checks when
            // ValidationType is Range.
            ValidationHost.Children.Add(_validationTypeUserControl);

            //Set Preview
            _inputBoxUserControl = new InputBoxUserControl(_parameter);
            // Preview mode stays on while the dialog is open, and both the OK and Cancel handlers
            // switch it off.
            _parameter.IsPreviewMode = true;
            
            this.GalneraPreview.DataContext = _parameter;
            // The preview host receives the same parameter as its DataContext, along with a
            // control built from that parameter.
            this.GalneraPreview.SetGalneraUserControlInPreview(_inputBoxUserControl);

        }

        #endregion Constructor

        #region WindowMethodeOverrides

        /// <summary>
        /// Event occurred when the click occurs on the "OK" Button.
        /// </summary>
        protected void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // An invalid variable mapping is reset to index 0 before its IsValid value is read
            // again in the combined check below.
            if (!_parameter.VariableMappingEntity.IsValid)
            {
                _parameter.VariableMappingEntity.Index = 0;
            }

            // The string entity is taken back from the sub-control's DataContext with an as cast,
            // so it must be a StringCommonEntity.
            EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities.StringCommonEntity StringEntity = this._stringUC.DataContext as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities.StringCommonEntity;
            if (!StringEntity.StartVariableMapping.IsValid)
            {
                StringEntity.StartVariableMapping.Index = 0;
            }

            // The start and return-char mappings are reset the same way, but they are not part of
            // the combined validity check.
            if (!StringEntity.ReturnCharVariableMapping.IsValid)
            {
                StringEntity.ReturnCharVariableMapping.Index = 0;
            }

            // The flag starts true and is ANDed with each check, and &= evaluates every check. For
            // example, valid definition, invalid variable mapping and valid background give false,
            // which leads to HasConfiguringErrors.
            bool IsValid = true;
            IsValid &= _parameter.DefinitionMapping.IsValid;
            IsValid &= _parameter.VariableMappingEntity.IsValid;
            IsValid &= _parameter.BackgroundEntities.IsValid;

            // Only RegEx adds ValidationEntity.IsValid, and only Range adds the max and min
            // mappings. Other validation types add no check.
            if (_parameter.ValidationEntity.ValidationType == ValidationType.RegEx)
            {
                // Here only if the RegEx should be checked
                IsValid &= _parameter.ValidationEntity.IsValid;
            }
            else
                if (_parameter.ValidationEntity.ValidationType == ValidationType.Range)
            {
                // Here only if the Range should be checked
                IsValid &= _parameter.ValidationEntity.MaxRangeCommonVarMappingEntity.IsValid;
                IsValid &= _parameter.ValidationEntity.MinRangeCommonVarMappingEntity.IsValid;
            }

            // Validation errors do not keep the dialog open. They are recorded in the parameter's
            // edit state.
            if (IsValid) //Is configured
            {
                _parameter.GalneraEditState = GalneraEditStates.Configured;
            }
            else //Has configuring errors
            {
                _parameter.GalneraEditState = GalneraEditStates.HasConfiguringErrors;
            }

            //Delete unused Images out of the Resource Folder when ok choose
            _parameter.BackgroundEntities.DeleteUnusedImagesFromResourceFolderWhenOkChoose(_parameter.BackgroundEntities.FillType, _parameter.BackgroundEntities.BackgroundPathCollection);

            // Marking the event handled stops the routed click from being handled further up the
            // tree.
            e.Handled = true;
            // The dialog closes with true even when configuring errors were found, and image
            // cleanup has already run.
            this.DialogResult = true;
            _parameter.IsPreviewMode = false;
        }

        

        /// <summary>
        /// Cancel uses the cancel variant of the image cleanup and closes with false. It leaves
        /// GalneraEditState unchanged.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            //Delete unused Images out of the Resource Folder when cancel choose
            _parameter.BackgroundEntities.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(_parameter.BackgroundEntities.FillType, _parameter.BackgroundEntities.BackgroundPathCollection);

            this.DialogResult = false;
            _parameter.IsPreviewMode = false;
        }

        /// <summary>
        /// The help topic is chosen by its file name.
        /// </summary>
        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("PLIcons_configure_InputBox.htm");
        }

        #endregion WindowMethodeOverrides
    }
}
