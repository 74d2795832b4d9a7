/*
 * Builds a WPF dialog for editing a rectangle shape parameter. It hosts a border mapping editor, a
 * background mapping editor and a live preview, all bound to parts of the same parameter object.
 * The constructor wires up these child controls and switches the parameter into preview mode. OK
 * and Cancel each tidy up background images through the parameter's background entities, set the
 * dialog result and switch preview mode off again.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraPreview;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Platform.Common;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.FendeTec
{
    /// <summary>
    /// Interaction logic for RectangleShapeConfigWindow.xaml
    /// </summary>
    public partial class RectangleShapeConfigWindow : EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase.GalneraConfigWindowBase
    {
        private BorderMappingUserControl FendeTecBorderMappingUserControl = null;
        private BackgroundMappingConfigUC FendeTecBackgroundMappingUserControl = null;
        private RectangleShapeParameter RectangleShapeParameter= null;
        private RectangleShapeUserControl RectangleShapeUserControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleShapeConfigWindow"/> class.
        /// </summary>
        public RectangleShapeConfigWindow(RectangleShapeParameter rectangleSShapeParameter)
        {
            // The parameter is made the DataContext before InitializeComponent, so the bindings
            // created from the XAML already find it.
            this.RectangleShapeParameter = rectangleSShapeParameter;
            this.DataContext = RectangleShapeParameter;
            InitializeComponent();

            var screenID = ((GalneraParameterBase)rectangleSShapeParameter).ScreenID;

            // The border editor receives the parameter's BorderMappingEntity twice, as its
            // constructor argument and as its DataContext, and is placed into BorderGrid from the
            // XAML.
            this.FendeTecBorderMappingUserControl = new BorderMappingUserControl(this.RectangleShapeParameter.BorderMappingEntity);
            BorderGrid.Children.Add(this.FendeTecBorderMappingUserControl);
            this.FendeTecBorderMappingUserControl.DataContext = this.RectangleShapeParameter.BorderMappingEntity;
          

            // The background editor is set up the same way, with BackgroundCommonEntities, inside
            // BackgroundGrid.
            this.FendeTecBackgroundMappingUserControl = new BackgroundMappingConfigUC(this.RectangleShapeParameter.BackgroundCommonEntities);
            BackgroundGrid.Children.Add(this.FendeTecBackgroundMappingUserControl);
            this.FendeTecBackgroundMappingUserControl.DataContext = RectangleShapeParameter.BackgroundCommonEntities;
           

            // The previewed shape is built from the same parameter object the editors change.
            // Preview mode is set on that parameter before the shape is handed to PreviewControl.
            RectangleShapeUserControl = new RectangleShapeUserControl(RectangleShapeParameter);
           
            ((GalneraParameterBase)RectangleShapeParameter).IsPreviewMode = true;
            PreviewControl.DataContext = RectangleShapeParameter;
            this.PreviewControl.SetGalneraUserControlInPreview(this.RectangleShapeUserControl);

        }

        /// <summary>
        /// The edit state becomes Finalized only when IsValid is exactly true. Any other value
        /// leaves it Created, yet the dialog still closes with a true result.
        /// </summary>
        private void btn_OK_Click(object sender, RoutedEventArgs e)
        {
            if (this.RectangleShapeParameter.BackgroundCommonEntities.IsValid == true)
            {
                ((GalneraParameterBase)this.RectangleShapeParameter).GalneraEditState = GalneraEditStates.Finalized; 
            }
            else
            {
                ((GalneraParameterBase)this.RectangleShapeParameter).GalneraEditState = GalneraEditStates.Created; 
            }

            // Image cleanup for OK uses the fill type and path collection as they are when the
            // button is pressed.
            this.RectangleShapeParameter.BackgroundCommonEntities.DeleteUnusedImagesFromResourceFolderWhenOkChoose(this.RectangleShapeParameter.BackgroundCommonEntities.FillType,
                                                                                                                            this.RectangleShapeParameter.BackgroundCommonEntities.BackgroundPathCollection);
            
            // Marking the routed event handled stops it from bubbling further. Setting
            // DialogResult then closes the dialog.
            e.Handled = true;
            this.DialogResult = true;

            ((GalneraParameterBase)this.RectangleShapeParameter).IsPreviewMode = false;
        }

        /// <summary>
        /// Cancel runs the cancel variant of the image cleanup and leaves the edit state unchanged.
        /// </summary>
        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.RectangleShapeParameter.BackgroundCommonEntities.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(this.RectangleShapeParameter.BackgroundCommonEntities.FillType,
                                                                                             this.RectangleShapeParameter.BackgroundCommonEntities.BackgroundPathCollection);
            this.DialogResult = false;
            ((GalneraParameterBase)this.RectangleShapeParameter).IsPreviewMode = false;
        }

        /// <summary>
        /// Opens the help topic identified by the rectangle section ID when the help command runs.
        /// </summary>
        private void HandleHelpExecute(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic(@RectangleShapeHelpIDs.RectangleSectionShapeID);
        }
    }
}
