/*
 * Provides a WPF dialog that edits one TextParameter, whose sub-entities feed separate mapping
 * panels and whose whole instance feeds a live preview. The constructor builds the variable,
 * border, background and font panels, places them in named grids, and binds each to its matching
 * entity. Because all panels and the preview share the same parameter object, the preview reflects
 * the current edits. OK sets the edit state from background validity, clears unused images and
 * closes with true. Cancel clears images with the cancel variant and closes with false. Both
 * switch off the preview mode that the constructor switched on.
 */
namespace EVRELIO.PLVisualIcons.TextControl.FendeTec.ConfigurationPL
{
    #region using...
    using EVRELIO.WELDATEC.Controls;
    using EVRELIO.PLVisualIcons.TextControl.Common;
    using EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.TextEntities;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
    using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
    #endregion

    /// <summary>
    /// Interaction logic for TextConfigWindow.xaml
    /// </summary>
    public partial class TextConfigWindow : GalneraConfigWindowBase
    {
        #region Declaration...

        /// <summary>
        /// UserControl for the Variable Mapping
        /// </summary>
        private TextVariableMappingUserControl _TextVariableMappingUserControl;

        /// <summary>
        /// UserControl for the style mapping Background
        /// </summary>
        private BackgroundMappingConfigUC _BackgroundMappingUserControl;

        /// <summary>
        /// UserControl for the Style mapping,Font 
        /// </summary>
        private FontMappingUserControl _FontMappingUserControl;

        /// <summary>
        /// UserControl for the Style mapping Border.
        /// </summary>
        private BorderMappingUserControl _BorderMappingUserControl;

        /// <summary>
        /// TextParameter instance reference for this dailog.
        /// </summary>
        private TextParameter _TextParameter;

        /// <summary>
        /// UserControl for the preview.
        /// </summary>
        TextUserControl _TextUserControl;
        #endregion

        #region Constructor(s)...

        /// <summary>
        /// Initializes a new instance of <see cref="TextConfigWindow"/>.
        /// </summary>
        /// <param name="TextParameter">Parameter of Text.</param>
        public TextConfigWindow(TextParameter TextParameter)
        {
            _TextParameter = TextParameter;
            // Creates the named grids and the preview control from XAML, so it must run before any
            // of them is used below.
            InitializeComponent();
            DataContext = _TextParameter;
            _ = _TextParameter.ScreenID;
            // Each panel gets the same sub-entity twice, once as its constructor argument and once
            // as its DataContext.
            _TextVariableMappingUserControl = new TextVariableMappingUserControl(_TextParameter.TextVariableMappingEntity);
            VariableGrid.Children.Add(_TextVariableMappingUserControl);
            _TextVariableMappingUserControl.DataContext = _TextParameter.TextVariableMappingEntity;

            _BorderMappingUserControl = new BorderMappingUserControl(_TextParameter.BorderMappingEntity);
            BorderGrid.Children.Add(_BorderMappingUserControl);
            _BorderMappingUserControl.DataContext = _TextParameter.BorderMappingEntity;

            _BackgroundMappingUserControl = new BackgroundMappingConfigUC(_TextParameter.BackgroundMappingEntity);
            BackgroundGrid.Children.Add(_BackgroundMappingUserControl);
            _BackgroundMappingUserControl.DataContext = _TextParameter.BackgroundMappingEntity;

            _FontMappingUserControl = new FontMappingUserControl(_TextParameter.FontMappingEntity);
            FontGrid.Children.Add(_FontMappingUserControl);
            (_FontMappingUserControl).DataContext = _TextParameter.FontMappingEntity;

            // The preview control wraps the whole parameter rather than one sub-entity, so changes
            // made in any panel can show in it.
            _TextUserControl = new TextUserControl(_TextParameter);
            // This flag stays true until OK or Cancel resets it.
            _TextParameter.IsPreviewMode = true;
            PreviewControl.DataContext = _TextParameter;
            PreviewControl.SetGalneraUserControlInPreview(_TextUserControl);

        }

        #endregion

        #region Method(s)...
        /// <summary>
        /// Okay button click event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void OnOkBtnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only the background entity's validity is checked here. Border, font and variable
            // settings do not affect the resulting edit state.
            if (_TextParameter.BackgroundMappingEntity.IsValid)
            {
                _TextParameter.GalneraEditState = FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Compiled;
            }
            else
            {
                _TextParameter.GalneraEditState = FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.CompilationError;
            }

            // Passes the current fill type and path collection so the background entity can decide
            // which stored images are still in use after OK.
            _TextParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose(_TextParameter.BackgroundMappingEntity.FillType, _TextParameter.BackgroundMappingEntity.BackgroundPathCollection);

            // Marks the routed click as handled so it does not travel further up the element tree.
            e.Handled = true;
            // Setting DialogResult closes a window shown with ShowDialog. The statements after it
            // still run before the handler returns.
            DialogResult = true;
            _TextParameter.IsPreviewMode = false;
        }

        /// <summary>
        /// Cancel button click event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void OnCancelBtnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the cancel variant of the image cleanup, with the same fill type and path
            // collection as the OK path.
            _TextParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(_TextParameter.BackgroundMappingEntity.FillType, _TextParameter.BackgroundMappingEntity.BackgroundPathCollection);

            DialogResult = false;
            _TextParameter.IsPreviewMode = false;
        }

        /// <summary>
        /// Help button event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void OnHelpButtonClicked(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Opens the help topic named by this file for the text control.
            WELDATECHelpProvider.ShowIfFaceTopic("Text.htm");
        }
        #endregion
    }
}
