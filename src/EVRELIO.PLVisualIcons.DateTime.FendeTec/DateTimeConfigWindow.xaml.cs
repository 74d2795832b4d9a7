/*
 * Runs the modal dialog that edits a date/time parameter. The parameter passed in becomes the
 * window's data context. OK marks the parameter as edited only when both it and its background
 * mapping are valid, then removes surplus images for the OK case. Cancel removes surplus images
 * for the cancel case. Both buttons close the dialog through DialogResult and switch the parameter
 * out of preview mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
namespace EVRELIO.PLVisualIcons.DateTime.FendeTec
{
    /// <summary>
    /// Interaction logic for  DateTimeConfigWindow.xaml
    /// </summary>
    public partial class DateTimeConfigWindow : GalneraConfigWindowBase
    {
        #region Constructors

        /// <summary>
        /// The parameter object this dialog edits in place; the buttons change its edit state and
        /// preview flag directly, so the caller sees the changes on its own instance.
        /// </summary>
        private EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter _DateTimeParameter;

        public DateTimeConfigWindow(EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter dateTimeParameter)
        {
            _DateTimeParameter = dateTimeParameter;
            this.DataContext = _DateTimeParameter;
            
            InitializeComponent();
            
            // Setting DataContext again after InitializeComponent makes the parameter the context
            // even if the loaded XAML assigned another one.
            this.DataContext = _DateTimeParameter;
        }

        #endregion

        #region Event Handler.

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Both validity checks must pass: a valid parameter with an invalid background mapping
            // still ends up in the not-edited state.
            if (_DateTimeParameter.BackgroundMappingEntity.IsValid && _DateTimeParameter.IsValid)
            {
                _DateTimeParameter.GalneraEditState = GalneraEditStates.GalneraInEdittedState;
            }
            else
            {
                _DateTimeParameter.GalneraEditState = GalneraEditStates.GalneraNotInEdittedState;
            }

            //Deleting Unused Images from Resources Folder.
            _DateTimeParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenOkChoose(_DateTimeParameter.BackgroundMappingEntity.FillType,_DateTimeParameter.BackgroundMappingEntity.BackgroundPathCollection);

            e.Handled = true;
            // Assigning DialogResult on a window opened with ShowDialog closes it; the preview
            // flag is still cleared on the next line.
            this.DialogResult = true;
            _DateTimeParameter.IsPreviewMode = false;
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            //Deleting Unused Images from Resources Folder.
            _DateTimeParameter.BackgroundMappingEntity.DeleteUnusedImagesFromResourceFolderWhenCancelChoose(_DateTimeParameter.BackgroundMappingEntity.FillType,_DateTimeParameter.BackgroundMappingEntity.BackgroundPathCollection);
            this.DialogResult = false;
            _DateTimeParameter.IsPreviewMode = false;
        }

        /// <summary>
        /// Command handler for the help command; it opens the help topic for this element.
        /// </summary>
        private void Open_HelpWindow(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("GalneRa_vDateTime");
        }

        #endregion
    }
}
