/*
 * Lets the user edit an indicator control's parameter object. The constructor makes that object
 * the window's data context and builds variable, border and font mapping controls from its
 * sub-entities. It also wraps the same object in an indicator control that is shown in the preview
 * area with preview mode switched on. OK sets the object's edit state to VALID or INVALID and has
 * both background entities prune their images the OK way. Cancel prunes them the cancel way
 * instead, and both handlers clear preview mode before closing with the matching dialog result.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using EVRELIO.PLVisualIcons.IndicatorControl.Common;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraPreview;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;

// <summary>
///     This class is used to show the parameter editor for indicator control.
// </summary>

namespace EVRELIO.PLVisualIcons.IndicatorControl.FendeTec
{
    /// <summary>
    /// Interaction logic for IndicatorConfigWindow.xaml
    /// </summary>
    public partial class IndicatorConfigWindow : GalneraConfigWindowBase
    {
        /****************************************************************
         * Private Attributes
         ***************************************************************/

        #region Private Attributes
        /// <summary>Variable Mapping Control object.</summary>
        private MappingUserControl variableMappingControl;

        /// <summary>Border Mapping Control object.</summary>
        private BorderMappingUserControl borderMappingControl;

        /// <summary>Font Mapping Control object.</summary>
        private FontMappingUserControl fontMappingControl;

        /// <summary>Indicator Control Parameter Entity object.</summary>
        private IndicatorControlParameter indicatorControlParameterEntity = null;

        /// <summary>Indicator User Control for Preview object.</summary>
        private IndicatorUserControl indicatorUserControl;
        #endregion

        #region Public constructor
       /// <summary>
       /// Every child control and the preview share the single parameter instance passed in, so
       /// edits made in any of them change the caller's object directly rather than a copy.
       /// </summary>
       public IndicatorConfigWindow(IndicatorControlParameter indicatorControlParameter)
        {
            this.indicatorControlParameterEntity = indicatorControlParameter;
            // Set before InitializeComponent so the bindings in the markup find the entity as soon
            // as they are created.
            DataContext = indicatorControlParameterEntity;

            // Must run before the lines below, because it creates the named grids and the preview
            // control they use.
            this.InitializeComponent();

            // Each mapping control gets the matching sub-entity of the shared parameter object, so
            // its edits land in that object.
            this.variableMappingControl = new MappingUserControl(indicatorControlParameterEntity.VariableMappingEntity, true);
            variableMappingGrid.Children.Add(this.variableMappingControl);

            this.borderMappingControl = new BorderMappingUserControl(indicatorControlParameterEntity.BorderMappingEntity);
            borderMappingGrid.Children.Add(this.borderMappingControl);

            this.fontMappingControl = new FontMappingUserControl(indicatorControlParameterEntity.FontMappingEntity);
            fontMappingGrid.Children.Add(this.fontMappingControl);

            // This preview instance is built on the same entity the window edits, so changes
            // appear in it as they are made.
            this.indicatorUserControl = new IndicatorUserControl(indicatorControlParameterEntity);

            // Turned on for the shared entity while the dialog is open; both the OK and Cancel
            // handlers turn it off again.
            indicatorControlParameterEntity.IsPreviewMode = true;

            this.previewControl.DataContext = indicatorControlParameterEntity;
            this.previewControl.SetGalneraUserControlInPreview(this.indicatorUserControl);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Event handler. Called by OkButton for click events.
        /// The dialog result is set to true.
        ///
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // An invalid variable mapping first has its Index reset to 0, and the check below then
            // tests the mapping again after that reset.
            if (!this.indicatorControlParameterEntity.VariableMappingEntity.IsValid)
            {
                this.indicatorControlParameterEntity.VariableMappingEntity.Index = 0;
            }

            // The constructor set DataContext to this same object, so the cast normally returns
            // the same instance; as yields null if the data context holds another type.
            this.indicatorControlParameterEntity = this.DataContext as IndicatorControlParameter;

            // The state is VALID only when all three checks pass: the variable mapping, the
            // off-state background and the on-state background; any one failing gives INVALID.
            if (this.indicatorControlParameterEntity.VariableMappingEntity.IsValid &&
                this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.IsValid &&
                this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.IsValid)
            {
                this.indicatorControlParameterEntity.GalneraEditState = GalneraEditStates.VALID;
            }
            else
            {
                this.indicatorControlParameterEntity.GalneraEditState = GalneraEditStates.INVALID;
            }

            // Each background entity receives its own fill type and the path collection for its
            // state, so the off and on images are handled separately.
            this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose(this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType, this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForOFFState);
            this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose(this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType, this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForONState);

            e.Handled = true;
            // In WPF, setting DialogResult on a window opened with ShowDialog closes it, but the
            // rest of this handler still runs.
            this.DialogResult = true;
            // Cleared after closing so the shared entity leaves preview mode whatever the caller
            // does with it next.
            this.indicatorControlParameterEntity.IsPreviewMode = false;
        }

        /// <summary>
        /// Event handler. Called by CancelButton for click events.
        /// The dialog result is set to false.
        ///
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the cancel variant of the image cleanup on each state's entity, with the same
            // arguments the OK path passes.
            this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType, this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForOFFState);
            this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType, this.indicatorControlParameterEntity.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundPathCollectionForONState);
            // False tells the caller the dialog was cancelled, and the entity's edit state is left
            // untouched here.
            this.DialogResult = false;
            this.indicatorControlParameterEntity.IsPreviewMode = false;
        }

        /// <summary>
        /// Event handler. Called by the help command binding for Executed events.
        ///
        /// Handle the Help button.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void HandleHelpRequest(object sender, ExecutedRoutedEventArgs e)
        {
           // Opens the help topic named by this key through the help provider; the command binding
           // supplies no other input.
           WELDATECHelpProvider.ShowIfFaceTopic("EditFaceIndictor");
        }
        #endregion
    }
}
