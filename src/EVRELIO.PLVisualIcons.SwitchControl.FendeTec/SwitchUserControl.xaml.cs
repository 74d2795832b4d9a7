/*
 * Edits and builds a two-state switch element for a screen editor, holding its settings in one
 * SwitchControlParameter that is at once the typed field, the base class's _GalneraParameter and
 * the DataContext that the XAML binds to. The base class calls the overrides here to validate and
 * compile the settings, serialize, deserialize and theme-export them, copy, restore or delete
 * background image resources, show the configuration panel, clone the element and rescale it.
 * Several methods re-read DataContext into the field before they work, because
 * DeserializeAndUpdateParameters swaps in a new instance. Compile runs IsValid first, and only
 * then do the logging helpers drain the entities' error collections into the compilation log.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using EVRELIO.PLVisualIcons.SwitchControl.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec
{
    /// <summary>
    /// Interaction logic for SwitchUserControl.xaml
    /// </summary>
    public partial class SwitchUserControl : GalneraControlIfFaceBase
    {
        #region Private Data

        #endregion

        #region Protected Data

        // The parameters required for Galnera functionality

        protected SwitchControlParameter _SwitchControlParameter = null;

        #endregion

        #region Public Data

        public string StyleMappingString = "StyleMapping";
        public string VariableMappingString = "VariableMapping";
        public string TriggerMappingString = "TriggerMapping";
        public double ScreenHeightInUserControl = 30;
        public double ScreenWidthInUserControl = 114;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SwitchUserControl()
        {
            // The field and the base class's _GalneraParameter point at the same object, so edits
            // made through either one are seen by the other.
            _SwitchControlParameter = new SwitchControlParameter();
            _GalneraParameter = _SwitchControlParameter;

            // The element name is set before the XAML loads, and the log entries written by the
            // helpers below carry it.
            this.GalneraBaseHelper.GalneraName = "EVRELIO.PLVisualIcons.SwitchControl.SNETFFace";
            InitializeComponent();

            // DataContext is set after InitializeComponent, so the loaded XAML bindings resolve
            // against this parameter instance.
            this.DataContext = _SwitchControlParameter;
            this.MinHeight = this.MinHeight;
            this.MinWidth = this.MinWidth;
        }

        /// <summary>
        /// The caller's parameter object is used as it is, not copied, so the caller and this
        /// control share one instance.
        /// </summary>
        public SwitchUserControl(SwitchControlParameter switchControlParameter)
        {
            _SwitchControlParameter = switchControlParameter;
            _GalneraParameter = _SwitchControlParameter;

            this.GalneraBaseHelper.GalneraName = "EVRELIO.PLVisualIcons.SwitchControl.SNETFFace";
            InitializeComponent();

            this.DataContext = _SwitchControlParameter;
            this.MinHeight = this.MinHeight;
            this.MinWidth = this.MinWidth;
        }

        #endregion

        #region Commands
        #endregion

        #region IBellaNorBase Implementation
        /// <summary>
        /// Clone Required Resources
        /// </summary>
        public override void CloneResources()
        {
            // Each returned message gets its own modal warning box, one after another; a null or
            // empty list shows nothing.
            List<string> errorlogs = _SwitchControlParameter.CloneResources();
            if (errorlogs != null && errorlogs.Count > 0)
            {
                foreach (string log in errorlogs)
                {
                    EMDPMessageBox.ShowMessage(log, LocalizationManager.GetString("WarningString"),
                          EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning,
                          Application.Current.MainWindow,
                          EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                }
            }
        }


        /// <summary>
        /// Compile and Save Properties/Settings to project directory
        /// </summary>
        /// <returns></returns>
        public override bool Compile(bool generateErrorLog)
        {
            // Reloads the field from DataContext, because deserialization may have replaced the
            // bound instance since the field was last set.
            _SwitchControlParameter = (this.DataContext as SwitchControlParameter);

            bool bCompileSuccess = this.IsValid();

            if (!bCompileSuccess)
            {
                // The error state is set even when generateErrorLog is false; only the logging is
                // optional.
                _SwitchControlParameter.GalneraEditState = GalneraEditStates.CompilationError;

                if (generateErrorLog)
                {
                    // Each helper writes its collection's messages to the compilation log and then
                    // clears that collection.
                    AddVariableMappingErrorToMessageLog();
                    AddOnStateSwitchBackgroundMappingErrorToMessageLog();
                    AddOffStateSwitchBackgroundMappingErrorToMessageLog();

                    // Security errors are logged only when access is applied, matching the extra
                    // check in IsValid.
                    if (_SwitchControlParameter.AccessMappingEntity.IsAccessApplied)
                    {
                        AddSecuritySwitchAccessMappingErrorToMessageLog();
                        // This returns the same false value the final return would give; it just
                        // skips the rest of the method.
                        return bCompileSuccess;
                    }
                }
            }
            else
            {
                // Sub-entities are compiled only on the valid path, so an invalid element keeps
                // its uncompiled entities and its CompilationError state.
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Compile();
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Compile();

                // Compile Font Mapping
                _SwitchControlParameter.FontMappingEntity.Compile();
                _SwitchControlParameter.VariableMappingEntity.Compile();

                _SwitchControlParameter.GalneraEditState = GalneraEditStates.Compiled;

                // Only a mapped variable, one with an index, is registered with the screen's
                // used-variable list; an unmapped switch adds nothing.
                if (_SwitchControlParameter.VariableMappingEntity.Index.HasValue)
                {
                    SerializableWELDATECVariable serializableWELDATECVariable = new SerializableWELDATECVariable();
                    serializableWELDATECVariable.WELDATECVariableClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType;
                    // HasValue was checked above, so GetValueOrDefault returns the real index here
                    // and never the default.
                    serializableWELDATECVariable.WELDATECVariableIndex = _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault();
                    serializableWELDATECVariable.WELDATECUserDefinedName = _SwitchControlParameter.VariableMappingEntity.UDNIndex.Value;
                    serializableWELDATECVariable.IsDataLog = false;
                    // The entry is keyed by this element's screen id, so each screen collects its
                    // own set of used variables.
                    GalneraValidationUtilityEditMode.Instance.AddUsedVariable(this.GalneraBaseHelper.ScreenId, serializableWELDATECVariable);
                }
            }

            return bCompileSuccess;
        }

        /// <summary>
        /// IsValid
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // Uses & rather than &&, so every IsValid property is read even after one returns
            // false; for example, if the variable mapping is false and both backgrounds are true,
            // the result stays false.
            bool bValid = _SwitchControlParameter.VariableMappingEntity.IsValid;
            bValid = bValid & _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.IsValid;
            bValid = bValid & _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.IsValid;

            // The security tab's variable mapping counts only when access is applied; otherwise
            // its state cannot fail the element.
            if (_SwitchControlParameter.AccessMappingEntity.IsAccessApplied)
            {
                bValid = bValid & _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.IsValid;
            }
            return bValid;
        }
        /// <summary>
        /// Logs each security-tab variable error as a compilation error, with the localized
        /// security tab text as its details so that the source tab can be told apart.
        /// </summary>
        private void AddSecuritySwitchAccessMappingErrorToMessageLog()
        {
            foreach (List<string> errorCollection in _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.VarMappingErroCollection.Values)
            {
                foreach (string error in errorCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = LocalizationManager.GetString("IfFaceSecurityTabErrorLog"),
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _SwitchControlParameter.AccessMappingEntity.DefinitionErroCollection.Clear();
        }

        /// <summary>
        /// Add Warn messages to the log
        /// </summary>
        private void AddVariableMappingErrorToMessageLog()
        {
            // Errors take precedence: warnings are logged only when there are no errors, and only
            // the collection that was logged gets cleared. For example, with 2 errors and 1
            // warning, 2 error entries are added and the warning stays for a later call.
            Dictionary<string, List<string>> errormessagecollection = _SwitchControlParameter.VariableMappingEntity.VarMappingErroCollection;
            Dictionary<string, List<string>> validitywarningstatus = _SwitchControlParameter.VariableMappingEntity.VarMappingWarningCollection;
            if (errormessagecollection.Count != 0)
            {
                // Each dictionary value is a list of messages, and every message becomes its own
                // log entry.
                foreach (List<string> ex in errormessagecollection.Values)
                {
                    foreach (string message in ex)
                    {
                        IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry
                        {
                            ScreenElementId = GalneraBaseHelper.ScreenElementId,
                            Message = message,
                            GalneraName = GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = GalneraBaseHelper.ScreenId,
                            LayerId = GalneraBaseHelper.LayerIndex
                        });
                    }
                }
                // Clearing after logging stops the same error messages from being added again by
                // the next compile.
                _SwitchControlParameter.VariableMappingEntity.VarMappingErroCollection.Clear();
            }
            else if (validitywarningstatus.Count != 0)
            {
                foreach (List<string> ex in validitywarningstatus.Values)
                {
                    foreach (string message in ex)
                    {
                        IfFaceCompilationLog.Instance.AddWarnings(new IfFaceCompilationLogEntry
                        {
                            ScreenElementId = GalneraBaseHelper.ScreenElementId,
                            Message = message,
                            GalneraName = GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = GalneraBaseHelper.ScreenId,
                            LayerId = GalneraBaseHelper.LayerIndex
                        });
                    }
                }
                // Warnings are cleared only on this branch, so when errors are present any
                // warnings survive untouched.
                _SwitchControlParameter.VariableMappingEntity.VarMappingWarningCollection.Clear();
            }
        }

        /// <summary>
        /// Logs every off-state background error as a compilation error with empty details, then
        /// empties the collection.
        /// </summary>
        private void AddOffStateSwitchBackgroundMappingErrorToMessageLog()
        {
            foreach (List<string> errorCollection in _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.SwitchBackgroundErrorCollection.Values)
            {
                foreach (string error in errorCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.SwitchBackgroundErrorCollection.Clear();
        }

        /// <summary>
        /// Does the same as the off-state helper but for the on-state background entity; Compile
        /// calls this one first.
        /// </summary>
        private void AddOnStateSwitchBackgroundMappingErrorToMessageLog()
        {
            foreach (List<string> errorCollection in _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.SwitchBackgroundErrorCollection.Values)
            {
                foreach (string error in errorCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.SwitchBackgroundErrorCollection.Clear();
        }

        /// <summary>
        /// Deserialize galnera parameter and cast it to required type and update existing parameter
        /// </summary>
        /// <param name="shouldCloneResources"></param>
        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // The current bound instance serves only to call DeSerialize on the stored parameter
            // string; the result replaces it.
            IGalneraParameter galnera = this.DataContext as SwitchControlParameter;

            _SwitchControlParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as SwitchControlParameter;
            // Identifiers are updated to this element's project, screen and element ids before
            // events are subscribed or bindings change; shouldCloneResources is passed through
            // unchanged.
            _SwitchControlParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                            this.GalneraBaseHelper.ScreenId,
                                                            this.GalneraBaseHelper.ScreenElementId,
                                                            shouldCloneResources);
            _SwitchControlParameter.SubscribeEvents();
            // DataContext is assigned last, so bindings switch to the new instance only once it is
            // fully set up.
            this.DataContext = _SwitchControlParameter;
        }

        /// <summary>
        /// Get Serialized Galnera Parameter for MDF and KDF
        /// </summary>
        /// <returns></returns>
        public override string GetSerializedGalneraParameters()
        {
            // Serializes the bound DataContext instance, not the field; the two are normally the
            // same object.
            return (this.DataContext as SwitchControlParameter).Serialize();
        }

        /// <summary>
        /// Get Serialized Galnera Parameter without resources for theme
        /// </summary>
        /// <returns></returns>
        public override string GetGalneraThemeParameters()
        {
            // A clone is exported, so resetting its state and variable mapping leaves the live
            // element untouched.
            SwitchControlParameter themeparameter = (this.DataContext as SwitchControlParameter).Clone() as SwitchControlParameter;

            // Theme data carries the New edit state, so anything built from it has to be compiled
            // again.
            themeparameter.GalneraEditState = GalneraEditStates.New;

            // The theme gets a fresh variable mapping that keeps only the variable class type, so
            // no variable binding goes into the theme.
            themeparameter.VariableMappingEntity = new VariableMappingEntity(LocalizationManager.GetString("VariableTabNameString"));
            themeparameter.VariableMappingEntity.VariableClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType;

            //Needs to copy image file
            string currentThemeFolder = ThemeManager.Instance.GetCurrentThemeResourcesFolderPath();
            // Background resources are copied into the current theme's resource folder; a
            // non-empty result is an error message.
            string errorLog = themeparameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.CopyResourcesToCurrentTheme(currentThemeFolder);
            if (!string.IsNullOrEmpty(errorLog))
            {
                // A copy failure is shown as a warning and serialization still goes ahead, so the
                // theme may refer to an image that was not copied.
                EMDPMessageBox.ShowMessage(errorLog, LocalizationManager.GetString("WarningString"),
                                           EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning,
                                           Application.Current.MainWindow,
                                           EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
            }

            // The on-state copy runs whether or not the off-state copy failed.
            errorLog = themeparameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.CopyResourcesToCurrentTheme(currentThemeFolder);
            if (!string.IsNullOrEmpty(errorLog))
            {
                EMDPMessageBox.ShowMessage(errorLog, LocalizationManager.GetString("WarningString"),
                                           EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning,
                                           Application.Current.MainWindow,
                                           EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
            }

            return themeparameter.Serialize();
        }

        /// <summary>
        /// Restore Back Up Resource Parameters
        /// Used when we want restore the deleted resource in "Apply Resource" or "Apply Theme"
        /// </summary>
        /// <returns></returns>
        public override string RestoreBackUpResourceParameters()
        {
            // Child elements are restored before this element's own background images.
            RestoreBackUpResourceParametersForChildGalnera();

            // Ensure Galnera's Parameter is assigned as DataContext

            SwitchControlParameter switchControlParameter = this.DataContext as SwitchControlParameter;
            // Only states whose fill type is Image have a backup image to copy back; other fill
            // types are left as they are.
            if (switchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType == FillType.Image)
            {
                switchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            }
            if (switchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FillType == FillType.Image)
            {
                switchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            }

            // The returned string is the serialized settings after the restore, for the caller to
            // apply.
            string serializedString = switchControlParameter.Serialize();
            switchControlParameter = null;

            return serializedString;
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            // Returns null when DataContext is not a SwitchControlParameter, because the as-cast
            // gives null there.
            return (this.DataContext as SwitchControlParameter);
        }

        /// <summary>
        /// The one time exection of ShowConfigurationWindow would show different type of tabs
        /// for different type of controls. There is a single dockable group
        /// that would show all tabs without any commonality going at init and
        /// then adds the tabs relevent to this event in he ShowConfigurationWindow.
        /// Once this event is complete it does a clean up so that the thread
        /// doesn't syncronize the tabs for other controls. As all activities are perforrmed
        /// in a single thread all these activities would be synchronized serially.
        /// </summary>
        /// <returns></returns>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // Nothing in this method changes this flag, so it is passed as false to both resource
            // helpers and is the value returned.
            bool isOkButtonClicked = false;

            // Reloads the field from DataContext so that the configuration panel edits the bound
            // instance.
            _SwitchControlParameter = this.DataContext as SwitchControlParameter;

            // The configuration control is built on the same parameter instance and added into the
            // caller's grid, so edits in it go straight to the bound settings.
            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_SwitchControlParameter, this.GalneraBaseHelper);
            grid.Children.Add(configGalneraUserControl);

            (((grid.Parent as ScrollViewer).Parent as Divelements.SandDock.DockableWindow)).Title = LocalizationManager.GetString("StyleTabNameString");


            // The on-state result is used only to choose resource clean-up; it never drives
            // resizing.
            bool oldBackgroundImageOn = _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.IsBackgroundImageDifferent(_SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
            UpdateBackgroundResource_On(_SwitchControlParameter, isOkButtonClicked, oldBackgroundImageOn);

            // The off-state result is used both for resource clean-up and for deciding below
            // whether to resize.
            bool oldBackgroundImageOff = _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.IsBackgroundImageDifferent(_SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
            UpdateBackgroundResource_Off(_SwitchControlParameter, isOkButtonClicked, oldBackgroundImageOff);

            // Only the off-state background drives the element's size, and only when it is an
            // image that has changed.
            if (oldBackgroundImageOff &&
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType == FillType.Image)
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
            }

            // After a reset the element is resized to the off-state background again, and then the
            // flag is cleared so that later calls do not repeat it.
            if (_SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.IsReset)
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath);
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.IsReset = false;
            }

            return isOkButtonClicked;
        }

        /// <summary>
        /// Deletes whichever of two on-state image paths is no longer needed; the argument order
        /// switches with isOkButtonClicked.
        /// </summary>
        private void UpdateBackgroundResource_On(SwitchControlParameter switchControlParameter, bool isOkButtonClicked, bool oldBackgroundImageOn)
        {
            // Both paths are read from the same entity, since the caller passes the field itself
            // as switchControlParameter.
            string oldFilePath = _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath;
            string newFilePath = switchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath;
            // Clean-up runs only when the image was reported as different; otherwise no file is
            // touched.
            if (oldBackgroundImageOn)
            {

                // With isOkButtonClicked true, oldFilePath is passed first; otherwise the two
                // paths swap places.
                if (isOkButtonClicked)
                {
                    _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.DeleteUnusedResource(oldFilePath, newFilePath);
                }
                else
                {
                    _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.DeleteUnusedResource(newFilePath, oldFilePath);
                }
            }
        }

        /// <summary>
        /// Works like UpdateBackgroundResource_On but for the off-state background entity.
        /// </summary>
        private void UpdateBackgroundResource_Off(SwitchControlParameter switchControlParameter, bool isOkButtonClicked, bool oldBackgroundImageOff)
        {
            string oldFilePath = _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath;
            string newFilePath = switchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath;
            // The clean-up is skipped entirely when the off-state image was not reported as
            // different.
            if (oldBackgroundImageOff)
            {

                // The argument order depends on isOkButtonClicked, just as in the on-state helper.
                if (isOkButtonClicked)
                {
                    _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.DeleteUnusedResource(oldFilePath, newFilePath);
                }
                else
                {
                    _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.DeleteUnusedResource(newFilePath, oldFilePath);
                }
            }
        }

        /// <summary>
        /// Delete image files used
        /// </summary>
        public override void DeleteResources()
        {
            // Child element resources are deleted first, then the off-state and on-state
            // background images.
            DeleteResourcesForChildGalnera();

            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.DeleteResources();
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.DeleteResources();
        }

        /// <summary>
        /// Perform post init activity
        /// </summary>
        public override void PerformPostInitActivities()
        {
        }

        /// <summary>
        /// Clone the Galnera
        /// </summary>
        /// <returns>Object clone</returns>
        public override object Clone()
        {
            // The parameterless constructor builds a fresh default parameter, which the next line
            // replaces with a clone of this element's settings.
            SwitchUserControl switchUserControl = new SwitchUserControl();
            switchUserControl._SwitchControlParameter = this._SwitchControlParameter.Clone() as SwitchControlParameter;
            // Both references are repointed at the cloned parameter so that the base class and
            // this class see the same object.
            switchUserControl._GalneraParameter = switchUserControl._SwitchControlParameter;
            // The base class's CloneGalneraContents copies the shared element contents into the
            // new control.
            this.CloneGalneraContents(switchUserControl);
            return switchUserControl;
        }

        /// <summary>
        /// Scale the Galnera depending upon the Galnera Editor resolution
        /// </summary>
        /// <param name="scalingFactorWidth">Scaling factor width</param>
        /// <param name="scalingFactorHeight">Scaling factor height</param>
        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            // The new font size comes from both scaling factors and the current size, worked out
            // by the shared validation utility.
            double fontscalefactor = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, this._SwitchControlParameter.FontMappingEntity.TextFontSize);
            this._SwitchControlParameter.FontMappingEntity.TextFontSize = fontscalefactor;

            // Common geometry is scaled after the font, through the base class.
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
        #endregion
    }
}
