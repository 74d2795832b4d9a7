/*
 * Hosts the date/time element on the designer surface, with a DateTimeParameter as the data
 * context and holder of its state. Several methods re-read that parameter from DataContext into a
 * field before using it. Compile checks the background and access mappings, compiles the mappings
 * and sets the edit state, and logs unresolved variables when asked. Serialization, theme export,
 * resource backup, cloning and deletion all work through the parameter's mapping entities. A mouse
 * click can open a scheduler window placed at the cursor. The configuration path edits a cloned
 * copy, which then replaces the data context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;

using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;

using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities;
using System.Windows.Markup;
namespace EVRELIO.PLVisualIcons.DateTime.FendeTec
{
    /// <summary>
    /// GalneraUserControl class to act as a user control for GalneRa.
    /// Values by ifFACe are stored in XML which is in the form of string.
    /// </summary>
    public partial class DateTimeUserControl : GalneraControlIfFaceBase, IComponentConnector
    {
        #region Variables.

        /// <summary>
        /// Working parameter for this control; it is also stored in the base class's
        /// _GalneraParameter, so base helpers and this class operate on the same object.
        /// </summary>
        protected EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter _DateTimeGalneraParameter;

        public string StyleMappingString;
        public string VariableMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public DateTimeUserControl()
        {
            // Create Object of galneraParameter.
            this._DateTimeGalneraParameter = new EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter();
            // Sharing the instance with the base field keeps base operations such as cloning and
            // scaling on the same parameter as the bindings.
            this._GalneraParameter = this._DateTimeGalneraParameter;
            // This name is written into every compilation log entry this control adds.
            GalneraBaseHelper.GalneraName = "vDateTime";
            // A fixed sample caption is shown until a configured parameter replaces this default
            // object.
            _DateTimeGalneraParameter.DateTimeDefinitionMapping.Caption = "25-May-2018";
            InitializeComponent();

            // The DataContext is assigned after InitializeComponent, so the XAML bindings resolve
            // against the new parameter.
            this.DataContext = _DateTimeGalneraParameter;
            // Copy default height and width on full galnera control.
            this.MinHeight = this.MinHeight;
            this.MinWidth = this.MinWidth;
        }

        /// <summary>
        /// Overloaded Constructor.
        /// </summary>
        /// <param name="dateTimeParameter">The galnera parameter.</param>
        public DateTimeUserControl(EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter dateTimeParameter)
        {

            // Unlike the default constructor, this keeps whatever caption the supplied parameter
            // already has.
            this._DateTimeGalneraParameter = dateTimeParameter;
            this._GalneraParameter = this._DateTimeGalneraParameter;
            GalneraBaseHelper.GalneraName = "vDateTime";
            InitializeComponent();
            this.DataContext = _DateTimeGalneraParameter;

        }

        #endregion

        #region IfFace Methods

        /// <summary>
        /// method to Load the Configuration UI
        /// </summary>
        public void LoadConfigUI()
        {
            // LoadConfigUI returns without showing anything when the data context is not a
            // DateTimeParameter.
            _DateTimeGalneraParameter =this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            if (_DateTimeGalneraParameter == null)
                return;
            //Taking Backup of Configured Parameters for handling cancel event.
            _DateTimeGalneraParameter.Clone();

            // Manual startup location is needed so that the Left and Top values computed below are
            // honoured.
            EVRELIO.PLVisualIcons.DateTime.FendeTec.RunMode.SchedulerWindow dateTimeDialog = 
                new EVRELIO.PLVisualIcons.DateTime.FendeTec.RunMode.SchedulerWindow() 
                { WindowStartupLocation = WindowStartupLocation.Manual };
            double xposition;
            double yposition;
            double windowwidth;
            double windowheight;

            // Get current mouse position
            Point currMousePoint = Mouse.GetPosition(this);
            // Translate the position into screen cordinates.
            Point relativPoint = PointToScreen(currMousePoint);

            // Get Screen Width and Screen Height
            var screenWidth = SystemParameters.WorkArea.Width;
            // The work area excludes the taskbar, so the dialog is kept inside the usable desktop
            // area.
            var screenHeight = SystemParameters.WorkArea.Height;

            //Initialize control
            dateTimeDialog.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Measuring and arranging before the window is shown lays it out; the position below
            // is computed from its Width and Height.
            dateTimeDialog.Arrange(new Rect(0, 0, dateTimeDialog.DesiredSize.Width, dateTimeDialog.DesiredSize.Height));

            // Calculate the position of dialog
            windowwidth = dateTimeDialog.Width;
            windowheight = dateTimeDialog.Height;
            xposition = relativPoint.X;
            yposition = relativPoint.Y;

            // If the dialog would run past the right edge, it is shifted left to end exactly at
            // that edge. For example, with a work area 1920 wide, a window 400 wide and the cursor
            // at x 1700, 2100 exceeds 1920, so x becomes 1520.
            if ((xposition + windowwidth) > screenWidth)
            {
                xposition = screenWidth - windowwidth;
            }

            // The same rule applies vertically: the bottom of the dialog is pulled up to the work
            // area's bottom edge.
            if ((yposition + windowheight) > screenHeight)
            {
                yposition = screenHeight - windowheight;
            }

            // Clamping at 0 handles a dialog larger than the work area. A window 2000 wide on a
            // 1920 area gives −80, which becomes 0, so the top-left corner stays visible.
            dateTimeDialog.Left = Math.Max(0, xposition);
            dateTimeDialog.Top = Math.Max(0, yposition);
            // ShowDialog blocks until the scheduler window closes.
            dateTimeDialog.ShowDialog();

        }
        /// <summary>
        /// Does nothing unless the background image changed. When isBackupImageFileNameEmpty is
        /// true, the current image path is passed first and the backup path second to
        /// DeleteUnusedResource; otherwise the order is swapped.
        /// </summary>
        private void ReDeleteExtraCopiedImage(EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter backupGalneraParamEntity, bool isBackupImageFileNameEmpty, bool isImageDifferent)
        {
            string originalImagePath = _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath;
            string backUpImageFileName = backupGalneraParamEntity.BackgroundMappingEntity.BackgroundImageFullPath;

            if (isImageDifferent)
            {
                if (isBackupImageFileNameEmpty)
                {
                    _DateTimeGalneraParameter.BackgroundMappingEntity.DeleteUnusedResource(originalImagePath, backUpImageFileName);

                }
                else
                {
                    _DateTimeGalneraParameter.BackgroundMappingEntity.DeleteUnusedResource(backUpImageFileName, originalImagePath);
                }
            }
        }

        /// <summary>
        /// This method is to serialize the user input parameters
        /// </summary>
        /// <returns>Serialized string</returns>
        public override string GetSerializedGalneraParameters()
        {
            //Update serialized GalneraParameter.
            return ((IGalneraParameter)(this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter)).Serialize();
        }

        /// <summary>
        /// Works on a clone, so the live parameter's edit state and resource paths stay untouched.
        /// The clone is reset to the not-edited state, and its background resources are copied into
        /// the current theme's resource folder. A non-empty result string is an error text shown to
        /// the user, and the serialized clone is returned even when an error was shown.
        /// </summary>
        public override string GetGalneraThemeParameters()
        {
            EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter dateTimeParameter = (this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter).Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;

            dateTimeParameter.GalneraEditState = GalneraEditStates.GalneraNotInEdittedState;
            string themeFolderpath = ThemeManager.Instance.GetCurrentThemeResourcesFolderPath();
            var result = dateTimeParameter.BackgroundMappingEntity.CopyResourcesToCurrentTheme(themeFolderpath);
            if (!string.IsNullOrEmpty(result))
            {
                EMDPMessageBox.ShowMessage(result, LocalizationManager.GetString("GalneraErrorDialogBoxMessageBoxText"), EVRELIO.WELDATEC.Common.MessageBoxButtons.Ok, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow);
            }

            return dateTimeParameter.Serialize();

        }

        /// <summary>
        /// Child elements restore their backups first. The backup image is copied back only when
        /// the fill type is Image; the current parameter is then returned in serialized form.
        /// </summary>
        public override string RestoreBackUpResourceParameters()
        {
            this.RestoreBackUpResourceParametersForChildGalnera();
            //Restore BackupResources
            EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter galneraParameter = this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;

            if (galneraParameter.BackgroundMappingEntity.FillType == FillType.Image)
            {
                galneraParameter.BackgroundMappingEntity.CopyBackUpImageToResourceFolder();
            }

            string clonedGalneraParameter = galneraParameter.Serialize();
            galneraParameter = null;
            return clonedGalneraParameter;
        }

        /// <summary>
        ///   Method to get a copy of all configured backing parameters.        
        /// </summary>
        /// <returns>all configured backing parameters</returns>
        public override IGalneraParameter GetGalneraParameters()
        {
            // Returns the bound instance itself rather than a copy, so changes made by the caller
            // affect this control. It is null when the data context is of another type.
            return this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
        }

        /// <summary>
        /// This function is used to Comepile the Galnera User COntrol.
        /// </summary>
        public override bool Compile(bool generateErrorLog)
        {
            // The field is refreshed from DataContext first because IsValid reads the field, not
            // the data context.
            _DateTimeGalneraParameter = this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            if (IsValid())
            {
                // Background, border and font mappings are compiled only on the valid path, after
                // which the parameter is marked as edited.
                this._DateTimeGalneraParameter.BackgroundMappingEntity.Compile();
                this._DateTimeGalneraParameter.BorderMappingEntity.Compile();
                this._DateTimeGalneraParameter.FontMappingEntity.Compile();
                _DateTimeGalneraParameter.GalneraEditState = GalneraEditStates.GalneraInEdittedState;
                return true;
            }
            else
            {
                // An invalid control is marked dirty whether or not a log is requested; only the
                // error logging depends on generateErrorLog.
                this._DateTimeGalneraParameter.GalneraEditState = GalneraEditStates.GalneraInDirtyState;
                if (generateErrorLog)
                {
                    // Background warnings are always logged here. Access warnings are logged only
                    // when access is applied, which matches the checks made in IsValid.
                    CompilationHandlerForUnresolvedBackgroundVariables();
                    if (_DateTimeGalneraParameter.AccessMappingEntity.IsAccessApplied)
                    {
                        CompilationHandlerForUnresolvedAccessVariables();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// This function is used to get the validity of the user control based on the data binded and the resolvability of the bingings.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // The result is the logical AND of the background mapping's validity and, only when
            // access is applied, the access variable mapping's validity. Border and font mappings
            // take no part in it.
            bool varMappingsResolved = true;

            varMappingsResolved &= _DateTimeGalneraParameter.BackgroundMappingEntity.IsValid;
            
            if (_DateTimeGalneraParameter.AccessMappingEntity.IsAccessApplied)
            {
                varMappingsResolved &= _DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.IsValid;
            }
            return varMappingsResolved;
        }

        /// <summary>
        /// This function is used to get the unresolved bindings and add them into the Error Log.
        /// </summary>
        private void CompilationHandlerForUnresolvedAccessVariables()
        {
            // Each warning string in each list of the access variable mapping's error collection
            // becomes one log entry. Each entry carries the screen, layer and element ids and a
            // localized detail text.
            foreach (List<string> warningCollection in _DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.VarMappingErroCollection.Values)
            {
                foreach (string warning in warningCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId
                        ,
                        Message = warning
                        ,
                        GalneraName = GalneraBaseHelper.GalneraName
                        ,
                        Details = LocalizationManager.GetString("ErrorDetailsForUnresolvedVariableMapping")
                        ,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _DateTimeGalneraParameter.AccessMappingEntity.DefinitionErroCollection.Clear();
        }

        /// <summary>
        /// This function is used to get the unresolved bindings and add them into the Error Log.
        /// </summary>
        private void CompilationHandlerForUnresolvedBackgroundVariables()
        {

            // Each background warning becomes one log entry with empty details. The collection is
            // cleared afterwards, so a later compile logs only warnings the mapping adds again.
            foreach (List<string> warningCollection in _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundErroCollection.Values)
            {
                foreach (string warning in warningCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId
                        ,
                        Message = warning
                        ,
                        GalneraName = GalneraBaseHelper.GalneraName
                        ,
                        Details = string.Empty
                        ,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundErroCollection.Clear();
        }

        /// <summary>
        /// Visicon user control specific actions to deserialize and update Galnera parameters
        /// </summary>
        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // The current data-context object is used only to call DeSerialize on the stored
            // parameter string. The newly built object then replaces the field.
            IGalneraParameter dateTimeParameter = this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            
            /* Deserialize Visicon paramters */
            this._DateTimeGalneraParameter = dateTimeParameter.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            /* Update UniqueIdenifier bings */
            this._DateTimeGalneraParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId
                , this.GalneraBaseHelper.ScreenId, this.GalneraBaseHelper.ScreenElementId, shouldCloneResources);
            // Identifiers are updated and events subscribed before the object becomes the
            // DataContext, so the bindings see it in its final state.
            this._DateTimeGalneraParameter.SubscribeEvents();

            this.DataContext = this._DateTimeGalneraParameter;
        }

        /// <summary>
        /// This function is used to clone the Resources of the User control.
        /// </summary>
        public override void CloneResources()
        {
            // Each returned error gets its own message box; a null or empty list shows nothing.
            List<string> errorMessageList = _DateTimeGalneraParameter.CloneResources();

            if (errorMessageList != null && errorMessageList.Count > 0)
            {
                foreach (string errorMessage in errorMessageList)
                {
                    EMDPMessageBox.ShowMessage(errorMessage, LocalizationManager.GetString("GalneraErrorDialogBoxMessageBoxText"), EVRELIO.WELDATEC.Common.MessageBoxButtons.Ok, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow);
                }

            }
        }

        /// <summary>
        /// This function is used to delete the Resources of the User control.
        /// </summary>
        public override void DeleteResources()
        {
            // Child elements delete their resources first, then this control deletes its own
            // background resources.
            this.DeleteResourcesForChildGalnera();
            _DateTimeGalneraParameter.BackgroundMappingEntity.DeleteResources();
        }

       

       

        /// <summary>
        /// This function is used to perform the actions after the user control is Initialized.
        /// </summary>
        public override void PerformPostInitActivities()
        {

        }

        /// <summary>
        /// This function is used to clone the user control.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The default constructor gives the copy a fresh default parameter. This is then
            // replaced by a clone of this control's parameter, which is also stored in the base
            // field.
            DateTimeUserControl clonedGalneraControl = new DateTimeUserControl();
            clonedGalneraControl._DateTimeGalneraParameter = this._DateTimeGalneraParameter.Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            clonedGalneraControl._GalneraParameter = clonedGalneraControl._DateTimeGalneraParameter;

            //Copy Galnera contents to cloned Galnera
            base.CloneGalneraContents(clonedGalneraControl);

            return clonedGalneraControl;
        }

        /// <summary>
        /// This function is used to scale visconparameters while panning and zooming.
        /// </summary>
        /// <param name="scalingFactorWidth"></param>
        /// <param name="scalingFactorHeight"></param>
        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {

            // The scaled font size comes from the utility's FontResize, using both factors and the
            // current size. The common parameters are scaled afterwards by the base class.
            double fontsize = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, _DateTimeGalneraParameter.FontMappingEntity.TextFontSize);

            _DateTimeGalneraParameter.FontMappingEntity.TextFontSize = fontsize;

            base.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The scheduler opens only when the sender is not the edit-mode control and the access
            // mapping allows user input.
            if ((!(sender is EVRELIO.PLVisualIcons.DateTime.FendeTec.EditMode.DateTimeEditGalnera))
                && _DateTimeGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                LoadConfigUI();
            }
        }

        #endregion

        #region Others.

        /// <summary>
        /// This function opens the Configuration window of the User Control.
        /// </summary>
        /// <param name="grid">Grid over which the user control is attached for configuration window.</param>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // The result is never set to true anywhere below, so this method returns false on
            // every path.
            bool result = false;
            // Set Galnera Parameter
            _DateTimeGalneraParameter = this.DataContext as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;

            // Take Backup   
            EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter backupvisconParameter = _DateTimeGalneraParameter.Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            // The configuration control edits a second clone, the working copy. The backup clone
            // above keeps the earlier state for comparing background images.
            _DateTimeGalneraParameter = _DateTimeGalneraParameter.Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;


            // The configuration control receives the working copy and the base helper, and is
            // hosted inside the supplied grid.
            EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration.ConfigGalneraUserControl configGalnera = new EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration.ConfigGalneraUserControl(_DateTimeGalneraParameter, this.GalneraBaseHelper);
            grid.Children.Add(configGalnera);
            
            ((grid.Parent as ScrollViewer).Parent as Divelements.SandDock.DockableWindow).Title = LocalizationManager.GetString(GalneraValidationConstant.GALNERA_TITLE);

            
            // Compares the working copy's background image with the backup's path, to find out
            // whether the image changed.
            bool isImageDifferent = _DateTimeGalneraParameter.BackgroundMappingEntity.IsBackgroundImageDifferent(backupvisconParameter.BackgroundMappingEntity.BackgroundImageFullPath);
            // The result is still false here, so ReDeleteExtraCopiedImage passes the backup path
            // first when the image differs.
            ReDeleteExtraCopiedImage(backupvisconParameter, result, isImageDifferent);
            // From here on, the bindings follow the working copy instead of the object that was
            // bound before.
            this.DataContext = _DateTimeGalneraParameter;
            
            // When the image changed and the fill is an image, the control is resized to fit the
            // new background image.
            if (isImageDifferent && (_DateTimeGalneraParameter.BackgroundMappingEntity.FillType == FillType.Image))
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath);
            }
            // A reset also resizes the control to the image. The flag is then cleared, so the
            // resize happens once per reset.
            if (_DateTimeGalneraParameter.BackgroundMappingEntity.IsReset)
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath);
                _DateTimeGalneraParameter.BackgroundMappingEntity.IsReset = false;
            }
            // Transparent fills do not use a background image, so a remaining image path causes
            // the background resources to be deleted.
            if (_DateTimeGalneraParameter.BackgroundMappingEntity.FillType == FillType.TransparentNoBorder
                    || _DateTimeGalneraParameter.BackgroundMappingEntity.FillType == FillType.TransparentWithBorder)
            {
                if (_DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath != null)
                {
                    //Deleting the resources when it is not required
                    _DateTimeGalneraParameter.BackgroundMappingEntity.DeleteResources();
                }
            }
            // File.Exists is false for a missing file or a null path; in both cases the file name
            // falls back to the "DEFAULT" value.
            if (_DateTimeGalneraParameter.BackgroundMappingEntity.FillType == FillType.Image )
            {
                if (!File.Exists(_DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath))
                    _DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFileName = "DEFAULT";
            }
            return result;
        }
    }
    #endregion
}
