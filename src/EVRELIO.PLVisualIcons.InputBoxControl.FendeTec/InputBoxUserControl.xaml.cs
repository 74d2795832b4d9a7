/*
 * Hosts one input-box element of a screen editor and keeps its InputBoxParameter as the
 * DataContext that every other method reads, writes, serializes or rebinds. The configuration step
 * edits a clone of that parameter and then rebinds it, adjusting size and background image
 * resources along the way. Compile runs IsValid first: on failure it marks the parameter
 * CompilationError and can copy the collected errors into IfFaceCompilationLog; on success it
 * compiles each sub-mapping, marks it Compiled and registers used variables for the screen. Two
 * builder methods turn the parameter into flat JSON style and variable records, and the remaining
 * overrides handle theme export, backup restore, deserialization, resource copying and deletion,
 * cloning and scaling.
 */
using System;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using System.IO;
namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec
{
    using System.Windows;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.WELDATEC.Localization;
using Divelements.SandDock;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using System.Linq;
    public partial class InputBoxUserControl : GalneraControlIfFaceBase
    {

        /// <summary>
        /// Working parameter object that the base class also sees as _GalneraParameter.
        /// ShowGalneraConfigurationWindow, Compile and DeserializeAndUpdateParameters reassign it,
        /// but IsValid, the compiled-mapping builders, DeleteResources and ScaleGalneraParam use it
        /// as it stands, so it must already point at the current parameter when they run.
        /// </summary>
        protected InputBoxParameter _InputBoxParameter;

        public string StyleMappingString;
        public string VariableMappingString;
        public string TriggerMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="InputBoxUserControl"/> class.
        /// </summary>
        public InputBoxUserControl()
        {

            // Each new control starts with a default parameter. The same object is stored in both
            // fields so this class and the base class share it.
            this._InputBoxParameter = new InputBoxParameter();
            this._GalneraParameter = this._InputBoxParameter;
            // This name is copied into every compilation log entry as GalneraName.
            this.GalneraBaseHelper.GalneraName = "Inputbox";

            this.InitializeComponent();
            // The DataContext is bound only after InitializeComponent, so the XAML bindings
            // resolve against this parameter.
            this.DataContext = this._InputBoxParameter;
            this.MinHeight = MinHeight;
            this.MinWidth = MinWidth;
        }

        public InputBoxUserControl(InputBoxParameter inputBoxParameter)
        {
            // The caller's parameter object is stored and bound directly, so later edits made
            // through this control show up in the caller's object too.
            this._InputBoxParameter = inputBoxParameter;
            this._GalneraParameter = this._InputBoxParameter;
            this.GalneraBaseHelper.GalneraName = "Inputbox";

            this.InitializeComponent();
            this.DataContext = this._InputBoxParameter;
            this.MinHeight = MinHeight;
            this.MinWidth = MinWidth;
        }

        /// <summary>
        /// To Show the Inputbox Configuration Window 
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // Nothing below changes this value, so the method returns false and
            // DeleteUnUsedResourcesForGIF receives false.
            bool retVal = false;

            // The current DataContext is taken as the source, so edits from earlier configuration
            // passes carry over.
            this._InputBoxParameter = this.DataContext as InputBoxParameter;
            // Two separate clones are made. The first keeps the pre-edit state, including the
            // background image path, for the comparisons below; the second is the working copy
            // handed to the configuration control.
            var dataContextBackUpIndependent=this._InputBoxParameter.Clone() as InputBoxParameter;
            this._InputBoxParameter = this._InputBoxParameter.Clone() as InputBoxParameter;

            // The configuration control edits the working clone, so the object still bound as
            // DataContext is untouched until the rebinding below.
            ConfigGalneraUserControl configWindow = new ConfigGalneraUserControl(this._InputBoxParameter,this.GalneraBaseHelper);
           
            // This cast chain requires the grid to sit in a ScrollViewer whose parent is a
            // DockableWindow. With any other nesting an 'as' cast yields null and setting Title
            // throws a NullReferenceException.
            grid.Children.Add(configWindow);
            ((grid.Parent as ScrollViewer).Parent as DockableWindow).Title = LocalizationManager.GetString("Inputbox.Configurations");

            // Compares the working copy's background image with the path saved in the backup,
            // which gives the 'changed' flag used for both resource cleanup and resizing.
            bool IsBgImageChanged = this._InputBoxParameter.BackgroundEntities.IsBackgroundImageDifferent(dataContextBackUpIndependent.BackgroundEntities.BackgroundImageFullPath);

            // This runs before rebinding, while _InputBoxParameter is still the working clone, so
            // that clone's BackgroundEntities performs the deletion.
            DeleteUnUsedResourcesForGIF(dataContextBackUpIndependent, retVal, IsBgImageChanged);
  
            //Binding on closing
            this.DataContext = this._InputBoxParameter;

            // A changed image resizes the element to that image only when the fill type is
            // Background. A changed image under Image or None fill leaves the size alone.
            if (IsBgImageChanged)
            {
                if (this._InputBoxParameter.BackgroundEntities.FillType == FillType.Background)
                {
                    IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this,
                                              this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath);
                }
            }
            // A reset request also resizes the element to the current background image. The flag
            // is then cleared so the resize does not happen again on the next pass.
            if (this._InputBoxParameter.BackgroundEntities.IsReset == true)
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this,
                                       this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath);

                this._InputBoxParameter.BackgroundEntities.IsReset = false;
            }

            // Under Image or None fill no background image is shown, so any image path still
            // present has its resources deleted.
            if (this._InputBoxParameter.BackgroundEntities.FillType == FillType.Image || this._InputBoxParameter.BackgroundEntities.FillType == FillType.None)
            {
                if (this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath != null)
                {
                    this._InputBoxParameter.BackgroundEntities.DeleteResources();
                }
            }

            // If the fill type is Background but the file is missing, the default watermark
            // resource name is used instead, so the fill still has an image.
            if (this._InputBoxParameter.BackgroundEntities.FillType == FillType.Background && !File.Exists(this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath))
            {
                this._InputBoxParameter.BackgroundEntities.BackgroundImageFileName = Properties.Resources.DefaultWatermark_PNG;
            }

            return retVal;
        }

        /// <summary>
        /// To delete the Unused Resources for Gif 
        /// </summary>
        /// <param name="dataContext"></param>
        /// <param name="retVal"></param>
        /// <param name="IsBgImageChanged"></param>
        private void DeleteUnUsedResourcesForGIF(InputBoxParameter dataContext, bool retVal, bool IsBgImageChanged)
        {
            // The working copy's path and the backup's path are read before anything is deleted.
            // Which one is passed first depends on retVal.
            string oldBgResourceFullPath = this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath;
            string newBgResourceFullPath = dataContext.BackgroundEntities.BackgroundImageFullPath;

            // Resources are touched only when the background image differs from the backup.
            // Otherwise both paths name the same file.
            if (IsBgImageChanged)
            {
                if (retVal)
                {
                    // With retVal true, the working copy's path is passed first and the backup's
                    // path second.
                    this._InputBoxParameter.BackgroundEntities.DeleteUnusedResource(oldBgResourceFullPath, newBgResourceFullPath);
                }
                else
                {
                    // With retVal false, the order is swapped: the backup's path comes first and
                    // the working copy's path second.
                    this._InputBoxParameter.BackgroundEntities.DeleteUnusedResource(newBgResourceFullPath, oldBgResourceFullPath);
                }
            }
        }

        /// <summary>
        /// Gets the Visoncontrol parameters
        /// </summary>
        /// <returns></returns>
        public override string GetSerializedGalneraParameters()
        {
            // Serializes whatever parameter is bound now, so edits applied by
            // ShowGalneraConfigurationWindow are included once it has rebound the DataContext.
            return (this.DataContext as InputBoxParameter).Serialize();
        }
        /// <summary>
        /// Gets the IF Face galnera theme parameter which needs to be distributable 
        /// for different project or to generate default theme from that config
        /// </summary>
        /// <returns></returns>
        public override string GetGalneraThemeParameters()
        {
            // Fresh default parameter whose variable, definition, string and validation mappings
            // replace the clone's, so the theme carries only appearance and background settings
            // and no project-specific bindings.
            InputBoxParameter serializableParam = new InputBoxParameter();

            InputBoxParameter clonedParam = (this.DataContext as InputBoxParameter).Clone() as InputBoxParameter;

            // The clone is marked Modified so anything built from this theme string does not count
            // as already compiled.
            clonedParam.GalneraEditState = GalneraEditStates.Modified;
            clonedParam.VariableMappingEntity = serializableParam.VariableMappingEntity;
            clonedParam.DefinitionMapping = serializableParam.DefinitionMapping;
            clonedParam.StringCommonEntity = serializableParam.StringCommonEntity;
            clonedParam.ValidationEntity = serializableParam.ValidationEntity;

            // Get Theme folder path
            string FolderPath = ThemeManager.Instance.GetCurrentThemeResourcesFolderPath();

            //Copy the resources to Theme folder
            string errMsg = clonedParam.BackgroundEntities.CopyResourcesToCurrentTheme(FolderPath);
            // A failed resource copy only raises an error dialog. The theme string is still
            // serialized and returned.
            if (!string.IsNullOrEmpty(errMsg))
            {
                EMDPMessageBox.ShowMessage(errMsg, LocalizationManager.GetString("Common.Title.Error"), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
            }

            // Only the clone is serialized, so the bound parameter keeps its own mappings and edit
            // state.
            return clonedParam.Serialize();
        }

        /// <summary>
        /// To Restore the Backup Resource parameters for setting in IFFace 
        /// </summary>
        /// <returns></returns>
        public override string RestoreBackUpResourceParameters()
        {
            // Child elements are restored before this element's own background image is copied
            // back.
            this.RestoreBackUpResourceParametersForChildGalnera();

            InputBoxParameter inputBoxParam = this.DataContext as InputBoxParameter;
            // The backup image is copied back only for Background fill. Other fill types do not
            // use that image file.
            if (inputBoxParam.BackgroundEntities.FillType == FillType.Background)
            {
                inputBoxParam.BackgroundEntities.CopyBackUpImageToResourceFolder();
            }
            // Serializes after the image copy, so the returned string describes a state whose
            // resources have been restored.
            string galneraParamString = inputBoxParam.Serialize();
            inputBoxParam = null;
            return galneraParamString;
        }
        /// <summary>
        /// To get the  galnera Configuration Parameters 
        /// </summary>
        /// <returns></returns>

        public override IGalneraParameter GetGalneraParameters()
        {
            // Returns null when the DataContext is not an InputBoxParameter, because the 'as' cast
            // does not throw.
            return this.DataContext as InputBoxParameter;
        }

        /// <summary>
        /// For user validation
        /// </summary>
        /// <param name="generateErrorLog"></param>
        /// <returns></returns>
        public override bool Compile(bool generateErrorLog)
        {
            // Re-reads the parameter from the DataContext so both IsValid and the logging helpers
            // work on the bound object.
            this._InputBoxParameter = this.DataContext as InputBoxParameter;
            bool retval = this.IsValid();

            // Error logging happens only on a failed compile and only when the caller asks for it.
            // The edit state is set to CompilationError either way.
            if (!retval)
            {
                _InputBoxParameter.GalneraEditState = GalneraEditStates.CompilationError;

                if (generateErrorLog)
                {
                    // Each helper logs its collection into IfFaceCompilationLog and then clears
                    // that collection, so a later compile does not log the same messages twice.
                    DefinitionMapping_GenerateErrorsInErrorCollection();
                    InputBox_GenerateErrorsInWarningCollection();
                    // Only the validation mode in use is logged. Set-point errors come from
                    // ValidationEntity, range errors from the min and max range entities, and
                    // NoValidation logs neither.
                    if (_InputBoxParameter.ValidationEntity.ValidationType == ValidationType.SetPointValuesConfiguration)
                    {
                        InputBox_Validation_GenerateErrorsInErrorCollection();
                    }
                    else if (_InputBoxParameter.ValidationEntity.ValidationType == ValidationType.ValidateRangeOfValues)
                    {
                        ValidateRangeMappingWarningToCollection();
                        ValidateRangeMappingErrorsToCollection();
                    }

                    // Access-mapping errors are logged only when access control is applied, which
                    // matches the condition IsValid uses.
                    if (_InputBoxParameter.AccessMappingEntity.IsAccessApplied)
                    {
                        Access_GenerateErrorsInErrorCollection();
                    }

                    // Background errors are logged last and are logged regardless of the
                    // validation mode.
                    BackgroundMapping_GenerateErrorsInErrorCollection();
                }
            }
            else
            {
                // On success only definition-mapping warnings are logged here. Variable-mapping
                // warnings go through InputBox_GenerateErrorsInWarningCollection, which runs only
                // on the failure path.
                GenerateErrorsInWarningCollection();
                // Each sub-mapping is compiled before the state is set to Compiled.
                _InputBoxParameter.BackgroundEntities.Compile();
                _InputBoxParameter.InputboxStyleMapping.Compile();
                _InputBoxParameter.FontMappingEntity.Compile();
                _InputBoxParameter.LayoutMapping.Compile();
                _InputBoxParameter.VariableMappingEntity.Compile();

                _InputBoxParameter.GalneraEditState = GalneraEditStates.Compiled;

                // A variable counts as used only when an index is mapped. With a null index
                // nothing is added for this screen.
                if (_InputBoxParameter.VariableMappingEntity.Index != null)

                {
                    SerializableWELDATECVariable serializedVariable = new SerializableWELDATECVariable();
                    serializedVariable.WELDATECVariableClassType = _InputBoxParameter.VariableMappingEntity.VariableClassType;
                    // The '?? 0' fallback cannot apply here, because the surrounding check already
                    // guarantees a non-null Index.
                    serializedVariable.WELDATECVariableIndex = _InputBoxParameter.VariableMappingEntity.Index ?? 0;
                    serializedVariable.WELDATECUserDefinedName = _InputBoxParameter.VariableMappingEntity.UDNIndex.Value;
                    serializedVariable.IsDataLog = false;

                    GalneraValidationUtilityEditMode.Instance.AddUsedVariable(
                    this.GalneraBaseHelper.ScreenId,
                    serializedVariable);
                }
                // Min and max range limits are registered as used variables only when they are
                // bound to a variable rather than a direct value, and only when that variable has
                // an index.
                if (_InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.ValuesType == ValuesType.Variable)
                {
                    if (_InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.Index != null)
                    {
                        SerializableWELDATECVariable serializedVariable = new SerializableWELDATECVariable();
                        serializedVariable.WELDATECVariableClassType = _InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.VarClassType;
                        serializedVariable.WELDATECVariableIndex = _InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.Index ?? 0;
                        serializedVariable.WELDATECUserDefinedName = _InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.UDNIndex.Value;
                        serializedVariable.IsDataLog = false;
                        GalneraValidationUtilityEditMode.Instance.AddUsedVariable(
           this.GalneraBaseHelper.ScreenId,
           serializedVariable);
                    }
                }
                if (_InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.ValuesType == ValuesType.Variable)
                {
                    if (_InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.Index != null)
                    {
                        SerializableWELDATECVariable serializedVariable = new SerializableWELDATECVariable();
                        serializedVariable.WELDATECVariableClassType = _InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.VarClassType;
                        serializedVariable.WELDATECVariableIndex = _InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.Index ?? 0;
                        serializedVariable.WELDATECUserDefinedName = _InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.UDNIndex.Value;
                        serializedVariable.IsDataLog = false;
                        GalneraValidationUtilityEditMode.Instance.AddUsedVariable(this.GalneraBaseHelper.ScreenId,
                            serializedVariable);
                    }
                }
            }
            // Returns the IsValid result. The state changes and logging above are side effects of
            // calling this method.
            return retval;
        }

        /// <summary>
        /// End-user validation validation
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // Starts at true and is ANDed with each check, so a single failing part makes the
            // whole result false.
            bool retVal = true;

            // Background validity is checked whatever the fill type.
            retVal &= this._InputBoxParameter.BackgroundEntities.IsValid;

            // '&&' short-circuits here, so DefinitionMapping.IsValid is not read when the
            // variable-mapping check fails.
            retVal &= this.InputBoxVariableMappingValidation() && this._InputBoxParameter.DefinitionMapping.IsValid;

            // Access mapping counts only when access is applied. Otherwise its variable mapping is
            // ignored.
            if (this._InputBoxParameter.AccessMappingEntity.IsAccessApplied)
            {
                retVal &= this._InputBoxParameter.AccessMappingEntity.VariableMappingEntity.IsValid;
            }


            return retVal;
        }

        //To generate the Errors in the Error Collection to log files
        private void InputBox_Validation_GenerateErrorsInErrorCollection()
        {
            // Walks every list in the set-point validation error dictionary and logs each message
            // as a separate error entry with empty Details.
            foreach (List<string> errorList in this._InputBoxParameter.ValidationEntity.ValidationErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Clearing afterwards keeps messages from this compile out of the next one.
            _InputBoxParameter.ValidationEntity.ValidationErroCollection.Clear();
        }
        //To generate the Errors in the Error Collection to log files
        private void Access_GenerateErrorsInErrorCollection()
        {
            // Same logging pattern as the other helpers, but Details carries the localized
            // access-mapping label so these entries can be told apart in the log.
            foreach (List<string> errorList in this._InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VarMappingErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = LocalizationManager.GetString("Common.Label.AccessMapping"),
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Cleared after logging so repeated compiles do not repeat the messages.
            _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VarMappingErroCollection.Clear();
        }

        /// <summary>
        /// To check Variable Mapping 
        /// </summary>
        /// <returns></returns>
        private bool InputBoxVariableMappingValidation()
        {
            // Wraps the variable-mapping and validation checks into a single result for IsValid.
            bool retVal = true;

            // The non-short-circuit '&' evaluates both sides, so InputBoxValidation runs even when
            // the variable mapping is already invalid.
            if (!(this._InputBoxParameter.VariableMappingEntity.IsValid & InputBoxValidation()))
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// To check common Variable Mapping 
        /// </summary>
        /// <returns></returns>
        public bool InputBoxValidation()
        {
            // Defaults to valid, so NoValidation, or any other validation type, always passes this
            // check.
            bool isValid = true;
            // Range mode needs both the min and the max mapping to be valid. '&' evaluates both of
            // them even when the first fails.
            if (this._InputBoxParameter.ValidationEntity.ValidationType == ValidationType.ValidateRangeOfValues)
            {
                //Range validation
                if (!(this._InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.IsValid & this._InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.IsValid))
                {
                    // Set to false when the min mapping, the max mapping or both are invalid.
                    isValid = false;
                }
            }
            else if (this._InputBoxParameter.ValidationEntity.ValidationType == ValidationType.SetPointValuesConfiguration)
            {
                //set point validation
                if (!(this._InputBoxParameter.ValidationEntity.IsValid))
                {
                    // In set-point mode the validation entity's own validity decides the result.
                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// To generate min range mapping error
        /// </summary>
        /// <returns></returns>
        private void ValidateRangeMappingErrorsToCollection()
        {
            // Logs the min-range mapping's collection through AddErrors with empty Details.
            foreach (List<string> errorList in this._InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.CommonVarMappingErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Clears the min-range collection so later compiles start empty.
            _InputBoxParameter.ValidationEntity.MinRangeCommonVarMappingEntity.CommonVarMappingErroCollection.Clear();
        }

        /// <summary>
        /// To generate max range mapping error
        /// </summary>
        /// <returns></returns>
        private void ValidateRangeMappingWarningToCollection()
        {
            // Despite the method name, these messages come from the max-range mapping and are
            // logged through AddErrors, not AddWarnings.
            foreach (List<string> errorList in this._InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.CommonVarMappingErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Clears the max-range collection after logging.
            _InputBoxParameter.ValidationEntity.MaxRangeCommonVarMappingEntity.CommonVarMappingErroCollection.Clear();
        }


        //To generate the Warning in the Warning Collection to log files
        private void GenerateErrorsInWarningCollection()
        {
            // Only definition-mapping warnings are read here, and each is logged through
            // AddWarnings.
            var DefinitionWarningCollection = _InputBoxParameter.DefinitionMapping.DefinitionWarningCollection;
            // An empty dictionary means nothing is logged and nothing is cleared.
            if (DefinitionWarningCollection.Count != 0)
            {
                foreach (List<string> errorList in DefinitionWarningCollection.Values)
                {
                    foreach (string error in errorList)
                    {
                        IfFaceCompilationLog.Instance.AddWarnings(new IfFaceCompilationLogEntry()
                        {
                            ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                            Message = error,
                            GalneraName = this.GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = this.GalneraBaseHelper.ScreenId,
                            LayerId =this.GalneraBaseHelper.LayerIndex,
                        });
                    }
                }
                // Cleared only after its messages have been logged.
                _InputBoxParameter.DefinitionMapping.DefinitionWarningCollection.Clear();
            }
        }
        //To generate the Warning in the Warning Collection to log files
        private void InputBox_GenerateErrorsInWarningCollection()
        {
            // Errors take priority over warnings. Variable-mapping warnings are logged only when
            // the error collection is empty, and otherwise stay in their collection uncleared.
            var errCollection = _InputBoxParameter.VariableMappingEntity.VarMappingErroCollection;
            var warningCollection = _InputBoxParameter.VariableMappingEntity.VarMappingWarningCollection;
            // Each error message becomes its own AddErrors entry, and the error collection is
            // cleared afterwards.
            if (errCollection.Count != 0)
            {
                foreach (List<string> errorList in errCollection.Values)
                {
                    foreach (string error in errorList)
                    {
                        IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                        {
                            ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                            Message = error,
                            GalneraName = this.GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = this.GalneraBaseHelper.ScreenId,
                            LayerId =this.GalneraBaseHelper.LayerIndex,
                        });
                    }
                }
                _InputBoxParameter.VariableMappingEntity.VarMappingErroCollection.Clear();
            }
            else if (warningCollection.Count != 0)
            {
                // Reached only when there are no errors. The warnings are logged through
                // AddWarnings and then cleared.
                foreach (List<string> errorList in warningCollection.Values)
                {
                    foreach (string error in errorList)
                    {
                        IfFaceCompilationLog.Instance.AddWarnings(new IfFaceCompilationLogEntry()
                        {
                            ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                            Message = error,
                            GalneraName = this.GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = this.GalneraBaseHelper.ScreenId,
                            LayerId =this.GalneraBaseHelper.LayerIndex,
                        });
                    }
                }
                _InputBoxParameter.VariableMappingEntity.VarMappingWarningCollection.Clear();
            }
        }


        //To generate the Background Errors in the Error Collection to log files
        private void BackgroundMapping_GenerateErrorsInErrorCollection()
        {
            // Logs every background error message through AddErrors.
            foreach (List<string> errorList in this._InputBoxParameter.BackgroundEntities.BackgroundErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Cleared so later compiles start from an empty background error collection.
            this._InputBoxParameter.BackgroundEntities.BackgroundErroCollection.Clear();
        }

        //To generate the Definition Errors in the Error Collection to log files
        private void DefinitionMapping_GenerateErrorsInErrorCollection()
        {
            // Logs every definition-mapping error message through AddErrors.
            foreach (List<string> errorList in this._InputBoxParameter.DefinitionMapping.DefinitionErroCollection.Values)
            {
                foreach (string error in errorList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = error,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId =this.GalneraBaseHelper.LayerIndex,
                    });
                }
            }
            // Cleared after logging, like the other collections.
            this._InputBoxParameter.DefinitionMapping.DefinitionErroCollection.Clear();
        }

        /// <summary>
        /// To Get the compiled Theme Param
        /// </summary>
        /// <returns></returns>
        public string GetCompiledStyleMapping()
        {
            // Builds a flat style record out of separate sub-objects and serializes it with
            // Json.NET. Sub-objects that are never filled in are still attached with their default
            // values.
            var inputboxParamSerialize = new InputBoxSerializableStyle();
            var inputboxSerializableUnit = new InputboxSerializableUnit();
            var inputboxSerializableCaption = new InputboxSerializableCaption();
            var inputboxSerializableCellRatio = new InputboxSerializableCellRatio();
            var inputboxSerializableInnerBorder = new InputboxSerializableInnerBorder();
            var inputboxSerializableOuterBorder = new InputboxSerializableOuterBorder();
            // Position and size are stored as fractions of the project resolution. For example, a
            // height of 120 on a 600-pixel project gives 0.2, and a left of 200 on an 800-pixel
            // project gives 0.25.
            inputboxParamSerialize.InputboxParamHeight = this._InputBoxParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels;
            inputboxParamSerialize.InputboxParamWidth = this._InputBoxParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels;
            inputboxParamSerialize.InputboxParamTop = this._InputBoxParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels;
            inputboxParamSerialize.InputboxParamLeft = this._InputBoxParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels;
            inputboxParamSerialize.InputboxParamAngle = this._InputBoxParameter.Angle;
            
           // Unit and caption font settings are filled in only when the layout's own fonts are
           // enabled. Otherwise both objects keep their defaults, and IsFontChecked tells the
           // reader which case applies.
           if (this._InputBoxParameter.LayoutMapping.IsFontChecked)
           {
                // The font strings are cloned, so the record holds its own string references
                // rather than the layout mapping's.
                inputboxSerializableUnit.UnitFontColor =this._InputBoxParameter.LayoutMapping.UnitFontColorToString.Clone() as string;
                inputboxSerializableUnit.UnitFontType = this._InputBoxParameter.LayoutMapping.UnitFontTypeToString.Clone() as string;
                inputboxSerializableUnit.UnitFontStyle = this._InputBoxParameter.LayoutMapping.UnitFontStyleToString.Clone() as string;
                inputboxSerializableUnit.UnitFontSize = this._InputBoxParameter.LayoutMapping.UnitFontSize;
                inputboxSerializableUnit.UnitHorizontalAlignment = this._InputBoxParameter.LayoutMapping.UnitHorizontalAlignment;
                inputboxSerializableUnit.UnitVerticalAlignment =this._InputBoxParameter.LayoutMapping.UnitVerticalAlignment;

                inputboxSerializableCaption.CaptionFontColor =this._InputBoxParameter.LayoutMapping.CaptionFontColorToString.Clone() as string;
                inputboxSerializableCaption.CaptionFontType = this._InputBoxParameter.LayoutMapping.CaptionFontTypeToString.Clone() as string;
                inputboxSerializableCaption.CaptionFontStyle = this._InputBoxParameter.LayoutMapping.CaptionFontStyleToString.Clone() as string;
                inputboxSerializableCaption.CaptionFontSize = this._InputBoxParameter.LayoutMapping.CaptionFontSize;
                inputboxSerializableCaption.CaptionHorizontalAlignment = this._InputBoxParameter.LayoutMapping.CaptionHorizontalAlignment;
                inputboxSerializableCaption.CaptionVerticalAlignment = this._InputBoxParameter.LayoutMapping.CaptionVerticalAlignment;

            }
            // This step writes into the bound LayoutMapping, so building the style record changes
            // the parameter's column values as a side effect.
            this._InputBoxParameter.LayoutMapping.CaptionColVal = this._InputBoxParameter.LayoutMapping.CaptionColWidthSerializable;
            this._InputBoxParameter.LayoutMapping.InputColVal = this._InputBoxParameter.LayoutMapping.InputColWidthSerializable;
            this._InputBoxParameter.LayoutMapping.UnitColVal =  this._InputBoxParameter.LayoutMapping.UnitColWidthSerializable;
            // Runs after the three column values are loaded and before they are read back, so the
            // cell-ratio record gets whatever values this call leaves behind.
            this._InputBoxParameter.LayoutMapping.GetCellRatioSummedToOne();
            inputboxSerializableCellRatio.CaptionColWidth =this._InputBoxParameter.LayoutMapping.CaptionColVal;
            inputboxSerializableCellRatio.InputColWidth = this._InputBoxParameter.LayoutMapping.InputColVal;
            inputboxSerializableCellRatio.UnitColWidth = this._InputBoxParameter.LayoutMapping.UnitColVal;

            // Border color, width and type are taken in their string forms for both the inner and
            // outer lines.
            inputboxSerializableInnerBorder.InnerLineColor=this._InputBoxParameter.InputboxStyleMapping.InnerLineColorToString;
            inputboxSerializableInnerBorder.InnerLineWidth =this._InputBoxParameter.InputboxStyleMapping.InnerLineWidthToString;
            inputboxSerializableInnerBorder.InnerLineType = this._InputBoxParameter.InputboxStyleMapping.InnerLineTypeToString;
            inputboxSerializableOuterBorder.OuterLineColor=this._InputBoxParameter.InputboxStyleMapping.OuterLineColorToString;
            inputboxSerializableOuterBorder.OuterLineWidth =this._InputBoxParameter.InputboxStyleMapping.OuterLineWidthToString;
            inputboxSerializableOuterBorder.OuterLineType = this._InputBoxParameter.InputboxStyleMapping.OuterLineTypeToString;

            // The two properties are set to null and then immediately assigned clones below, so
            // the record never shares those entities with the bound parameter.
            inputboxParamSerialize.BackgroundEntities = null;
            inputboxParamSerialize.FontMappingEntity = null;

            // Clones keep later changes to the record's background or font entities from reaching
            // the parameter.
            inputboxParamSerialize.BackgroundEntities =this._InputBoxParameter.BackgroundEntities.Clone() as BackgroundMappingEntity;
            inputboxParamSerialize.FontMappingEntity = this._InputBoxParameter.FontMappingEntity.Clone() as FontMappingEntity;
            inputboxParamSerialize.InputboxSerializableUnit = inputboxSerializableUnit;
            inputboxParamSerialize.InputboxSerializableCaption = inputboxSerializableCaption;
            inputboxParamSerialize.InputboxSerializableCellRatio = inputboxSerializableCellRatio;
            inputboxParamSerialize.InputboxSerializableInnerBorder = inputboxSerializableInnerBorder;
            inputboxParamSerialize.InputboxSerializableOuterBorder = inputboxSerializableOuterBorder;
            // The font flag is copied so the reader knows whether the unit and caption values are
            // real settings or defaults.
            inputboxParamSerialize.IsFontChecked = this._InputBoxParameter.LayoutMapping.IsFontChecked;

            // Serialized with Json.NET default settings.
            return JsonConvert.SerializeObject(inputboxParamSerialize);
        }

        /// <summary>
        /// To get the compiled Variable Mapping 
        /// </summary>
        /// <returns></returns>
        public string GetCompiledVariableMapping()
        {
            // Builds the runtime variable and behavior record from the variable, validation,
            // string, definition and access mappings, then serializes it to JSON.
            var inputboxParamSerialize = new InputBoxSerializableVariable();
            var inputboxSerializableOption = new InputBoxSerializableOption();
            var inputboxSerializableAccess = new InputBoxSerializableAccess();
            var inputboxSerializableVariableMapping = new InputboxSerializableVariableMapping();
            var inputboxSerializableValidation = new InputboxSerializableValidation();
            var inputboxSerializableStringMapping = new InputboxSerializableStringMapping();
            // The string class type is copied whatever start and end options are chosen.
            inputboxSerializableStringMapping.StringClassType = this._InputBoxParameter.StringCommonEntity.StringClassType;

            // A null Index passes through unchanged as VarIndex.
            inputboxSerializableVariableMapping.VarClassType =this._InputBoxParameter.VariableMappingEntity.VariableClassType;
            inputboxSerializableVariableMapping.VarIndex =this._InputBoxParameter.VariableMappingEntity.Index;

            // Range mode records only its type here. The actual limits are not copied into this
            // record.
            if (this._InputBoxParameter.ValidationEntity.ValidationType == ValidationType.ValidateRangeOfValues)
            {
                inputboxSerializableValidation.VariableValidationType = ValidationType.ValidateRangeOfValues;
            }

            // Set-point values come from a comma-separated string. For example, "10,20.5,30"
            // becomes [10, 20.5, 30].
            if (this._InputBoxParameter.ValidationEntity.ValidationType == ValidationType.SetPointValuesConfiguration)
            {
                inputboxSerializableValidation.VariableValidationType = ValidationType.SetPointValuesConfiguration;
               // double.Parse uses the current culture and throws FormatException for an empty or
               // non-numeric item. An empty string also fails, because Split returns one empty
               // item.
               var doublearray = this._InputBoxParameter.ValidationEntity.ListOfInput.Split(',').Select(id => double.Parse(id)).ToArray();
                inputboxSerializableValidation.ListOfInput = doublearray;
            }
            else
            {
                // Every mode other than set points gets an empty array, so ListOfInput is never
                // null.
                inputboxSerializableValidation.ListOfInput = new double[0];
            }

            // NoValidation sets the NA flag and the type. Every other mode leaves the flag false,
            // and the type set above stays.
            if (this._InputBoxParameter.ValidationEntity.ValidationType == ValidationType.NoValidation)
            {
                inputboxSerializableValidation.ValidationNA = true;
                inputboxSerializableValidation.VariableValidationType = ValidationType.NoValidation;
            }
            else
            {
                inputboxSerializableValidation.ValidationNA = false;
            }

            // The start index is either a variable reference or a direct value. Only the chosen
            // one is filled in, and the other keeps its default.
            inputboxSerializableStringMapping.StartIndexOption =this._InputBoxParameter.StringCommonEntity.StartIndexOption;
            if (this._InputBoxParameter.StringCommonEntity.StartIndexOption == StartIndexOption.Variable)
            {
                inputboxSerializableStringMapping.StartStringVarMapping.VarClassType =this._InputBoxParameter.StringCommonEntity.StartVariableMapping.VariableClassType;
                inputboxSerializableStringMapping.StartStringVarMapping.VarIndex = this._InputBoxParameter.StringCommonEntity.StartVariableMapping.Index;
            }
            else
            {
                inputboxSerializableStringMapping.StartIndexDirectValue = this._InputBoxParameter.StringCommonEntity.StartIndexDirectValue;
            }

            // The end index type and the return-character-count variable are copied whatever end
            // mode is chosen.
            inputboxSerializableStringMapping.StringEndIndexType = this._InputBoxParameter.StringCommonEntity.EndIndexType;
            inputboxSerializableStringMapping.ReturnCharCountMapping.VarClassType = this._InputBoxParameter.StringCommonEntity.ReturnCharVariableMapping.VariableClassType;
            inputboxSerializableStringMapping.ReturnCharCountMapping.VarIndex = this._InputBoxParameter.StringCommonEntity.ReturnCharVariableMapping.Index;

            // Terminating characters are recorded only in that end mode, and only for the Skip or
            // Value character types. Any other type leaves both fields at their defaults.
            if (this._InputBoxParameter.StringCommonEntity.EndIndexType == StringEndIndexType.TerminatingCharacters)
            {
             inputboxSerializableStringMapping.StringEndIndexType = this._InputBoxParameter.StringCommonEntity.EndIndexType;

                if (this._InputBoxParameter.StringCommonEntity.TermCharType == TermCharacterType.Skip)
                {
                    inputboxSerializableStringMapping.TermCharacterType = TermCharacterType.Skip;
                    inputboxSerializableStringMapping.TermCharacterValue = this._InputBoxParameter.StringCommonEntity.TerminatingCharacters;
                }

                if (this._InputBoxParameter.StringCommonEntity.TermCharType == TermCharacterType.Value)
                {
                    inputboxSerializableStringMapping.TermCharacterType = TermCharacterType.Value;
                    inputboxSerializableStringMapping.TermCharacterValue = this._InputBoxParameter.StringCommonEntity.TerminatingCharacters;
                }
            }

            // Caption and unit text are copied straight from the definition mapping.
            inputboxSerializableOption.OptionCaption = this._InputBoxParameter.DefinitionMapping.Caption;
            inputboxSerializableOption.OptionUnit = this._InputBoxParameter.DefinitionMapping.Unit;


            // Without applied access, the access record stays at its defaults.
            if (this._InputBoxParameter.AccessMappingEntity.IsAccessApplied)
            {
                inputboxSerializableAccess.AccessClassType =this._InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                inputboxSerializableAccess.AccessIndex =this._InputBoxParameter.AccessMappingEntity.VariableMappingEntity.Index;

                inputboxSerializableAccess.AccessOnFlagType =this._InputBoxParameter.AccessMappingEntity.AllowAccessFlagType;
            }

            // This record always sets ShouldBackUpVar to false.
            inputboxParamSerialize.ShouldBackUpVar = false;

            inputboxParamSerialize.InputboxSerializableVariableMapping = inputboxSerializableVariableMapping;
            inputboxParamSerialize.InputboxSerializableOption = inputboxSerializableOption;
            inputboxParamSerialize.InputboxSerializableAccess = inputboxSerializableAccess;
            inputboxParamSerialize.InputboxSerializableValidation = inputboxSerializableValidation;
            inputboxParamSerialize.InputboxSerializableStringMapping = inputboxSerializableStringMapping;


            // Serialized with Json.NET default settings, like the style record.
            return JsonConvert.SerializeObject(inputboxParamSerialize);
        }

        /// <summary>
        /// To Set the Visconparameters Based on the IFFace
        /// </summary>
        /// <param name="shouldCloneResources"></param>
        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // The bound parameter is used only to reach its DeSerialize method. The result is a
            // separate object built from GalneraBaseHelper.GalneraParameterString.
            IGalneraParameter InputBoxParam = this.DataContext as InputBoxParameter;
            this._InputBoxParameter = InputBoxParam.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as InputBoxParameter;
            // Identifiers must be updated with the project, screen and element ids before events
            // are subscribed and before binding. shouldCloneResources is passed through to decide
            // whether resources are cloned.
            this._InputBoxParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId, this.GalneraBaseHelper.ScreenId, this.GalneraBaseHelper.ScreenElementId, shouldCloneResources);
            this._InputBoxParameter.SubscribeEvents();
            // Binding comes last so the view only ever sees a fully prepared parameter.
            this.DataContext = this._InputBoxParameter;
        }

        /// <summary>
        /// To clone all the resources
        /// </summary>
        public override void CloneResources()
        {
            // The parameter clones its own resources and returns error messages. A null list or an
            // empty list shows nothing.
            List<string> errMsg = this._InputBoxParameter.CloneResources();
            // Each message opens its own modal error dialog over the main window, so several
            // failures mean several dialogs in a row.
            if (errMsg != null)
            {
                if (errMsg.Count > 0)
                {
                    foreach (string msg in errMsg)
                    {
                        EMDPMessageBox.ShowMessage(msg, LocalizationManager.GetString("Common.Title.Error"), EVRELIO.WELDATEC.Common.MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Error, Application.Current.MainWindow, EVRELIO.WELDATEC.Common.DefaultMessageBoxButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        /// To Delete Resources before deleting the Galnera 
        /// </summary>
        public override void DeleteResources()
        {
            // Child elements' resources are deleted first, then this element's background
            // resources.
            this.DeleteResourcesForChildGalnera();
            this._InputBoxParameter.BackgroundEntities.DeleteResources();
        }

        /// <summary>
        /// To perform the activities before activating the Galnera
        /// </summary>
        public override void PerformPostInitActivities()
        {
        }

        /// <summary>
        /// To Clone the Galnera contents 
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The parameterless constructor builds and binds a default parameter. The two fields
            // are then pointed at a clone of this control's parameter.
            InputBoxUserControl InputBoxControl = new InputBoxUserControl();
            InputBoxControl._InputBoxParameter = this._InputBoxParameter.Clone() as InputBoxParameter;
            InputBoxControl._GalneraParameter = InputBoxControl._InputBoxParameter;
            // CloneGalneraContents copies the base-class state from this control onto the new one.
            this.CloneGalneraContents(InputBoxControl);
            return InputBoxControl;
        }

        /// <summary>
        /// scaling the galnera according to the Height and Width
        /// </summary>
        /// <param name="scalingFactorWidth"></param>
        /// <param name="scalingFactorHeight"></param>
        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            // With layout fonts enabled, a single scaled size is computed from the caption font
            // size and applied to caption, unit and text alike, so the three sizes stay equal
            // after scaling.
            if (_InputBoxParameter.LayoutMapping.IsFontChecked)
            {
                // FontResize takes both axis factors and the current size and returns the new
                // size, which is stored directly.
                var scalingFactor = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, (double)_InputBoxParameter.LayoutMapping.CaptionFontSize);
                _InputBoxParameter.LayoutMapping.CaptionFontSize = scalingFactor;
                _InputBoxParameter.LayoutMapping.UnitFontSize = scalingFactor;
                //updating fontsize for runtime                  
                _InputBoxParameter.FontMappingEntity.TextFontSize = scalingFactor;
            }
            else
            {
                // Without layout fonts, only the text font size is scaled.
                var FontFactor = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, _InputBoxParameter.FontMappingEntity.TextFontSize);
                _InputBoxParameter.FontMappingEntity.TextFontSize = FontFactor;
            }
            // The shared position and size scaling runs after the font sizes have been adjusted.
            base.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
