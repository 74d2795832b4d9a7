/*
 * Hosts a numeric label element in the screen editor. It keeps one NumericLabelParameter as the
 * DataContext, the typed field and the base class's _GalneraParameter, so bindings and base-class
 * logic work on the same object. Most methods re-read the parameter from DataContext before
 * working, because deserialization and the configuration window can replace it. Compile checks the
 * variable mapping and background validity, then either writes errors to IfFaceCompilationLog or
 * compiles each sub-entity and registers the mapped variable for the screen. The serialization
 * methods return parameter strings for saving, for themes and after restoring backups, while the
 * resource methods copy, mark or delete background image files.
 */
using EVRELIO.PLVisualIcons.NumericLabelControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using System.Windows.Controls.Primitives;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities;
using FillType = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.FillType;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.FendeTec
{
    /// <summary>
    ///Interaction logic for NumericLabelUserControl.xaml
    /// </summary>
    public partial class NumericLabelUserControl : GalneraControlIfFaceBase
    {

        /// <summary>
        /// Typed reference to the parameter object. Constructors, Clone and
        /// DeserializeAndUpdateParameters keep it in step with _GalneraParameter or DataContext,
        /// and several methods refresh it from DataContext before use.
        /// </summary>
        protected NumericLabelParameter _NumericLabelParameter;
        public string StyleMappingString;
        public string VariableMappingString;
        public string TriggerMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;
        /// <summary>
        /// Default constructor
        /// </summary>
        public NumericLabelUserControl()
            : base()
        {
            // A fresh parameter with default values; Clone uses this constructor and then
            // overwrites the parameter it creates here.
            _NumericLabelParameter = new NumericLabelParameter();
            // The base class holds the same instance, so changes made through either reference are
            // shared.
            _GalneraParameter = _NumericLabelParameter;
            // GalneraName is also copied into every compilation log entry this control writes.
            this.GalneraBaseHelper.GalneraName = "NumericLabel";
            // The XAML element tree is loaded before DataContext is set, so the bindings resolve
            // against the parameter assigned next.
            this.InitializeComponent();
            this.DataContext = _NumericLabelParameter;
            this.MinHeight = MinHeight;
            this.MinWidth = MinWidth; ;
        }

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="numericLabelParameter"></param>
        public NumericLabelUserControl(NumericLabelParameter numericLabelParameter)
            : base()
        {
            // The caller's parameter instance is used directly, not a copy, so later changes the
            // caller makes to it show in this control.
            _NumericLabelParameter = numericLabelParameter;
            // Keeps the base class pointing at the same instance as the typed field.
            _GalneraParameter = _NumericLabelParameter;
            this.GalneraBaseHelper.GalneraName = "NumericLabel";
            this.InitializeComponent();
            this.DataContext = _NumericLabelParameter;
            this.MinHeight = MinHeight;
            this.MinWidth = MinWidth; ;
        }

        /// <summary>
        /// Adds the NumericLabel common configuration panel to the grid
        /// </summary>
        /// <param name="grid">Element in which config panel is to be added</param>
        /// <returns>True if the background image is different</returns>        
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // Nothing in this method sets isUndo, so MarkResourceForDeletion runs its non-undo
            // branch and the method returns false.
            bool isUndo = false;
            // Re-read from DataContext so the panel works on the object that is currently bound.
            _NumericLabelParameter = this.DataContext as NumericLabelParameter;
            // The panel receives the live parameter and helper rather than copies.
            ConfigGalneraUserControl commonConfig = new ConfigGalneraUserControl(_NumericLabelParameter, this.GalneraBaseHelper);
            grid.Children.Add(commonConfig);
            ((grid.Parent as ScrollViewer).Parent as Divelements.SandDock.DockableWindow).Title = LocalizationManager.GetString("NumericLabelPropDialogCaption");

            // The result decides both whether a resource is marked for deletion and whether the
            // control is resized to the image below.
            var shouldMarkResourceForDeletion = _NumericLabelParameter.BackgroundEntities.IsBackgroundImageDifferent(_NumericLabelParameter.BackgroundEntities.BackgroundImageFullPath);

            //Mark for deletion only if the two configuration objects don't access the same resource
            //This case occurs because cancel does not delete the resource.
            this.MarkResourceForDeletion(_NumericLabelParameter, isUndo, shouldMarkResourceForDeletion);

            // Reassigned so the binding keeps pointing at the parameter that was handed to the
            // panel.
            this.DataContext = _NumericLabelParameter;
            // The control is resized only when the image changed and the fill type actually draws
            // an image.
            if (shouldMarkResourceForDeletion && (_NumericLabelParameter.BackgroundEntities.FillType == FillType.USEIMAGE))
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _NumericLabelParameter.BackgroundEntities.BackgroundImageFullPath);
            }

            //update the Galnera Dimensions according to image properties
            if (_NumericLabelParameter.BackgroundEntities.IsReset)
            {
                // A reset resizes the control to the background image regardless of fill type.
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _NumericLabelParameter.BackgroundEntities.BackgroundImageFullPath);
                // The flag is cleared after the resize so the same reset does not resize the
                // control again on the next call.
                _NumericLabelParameter.BackgroundEntities.IsReset = false;
            }
            return isUndo;
        }

        /// <summary>
        /// Method to mark the resource for deleted.
        /// </summary>
        /// <param name="originalParameter">Instance of GalneraParameter which got modified.</param>
        /// <param name="isUndo">Flag to identify whether Undo is triggered.</param>
        /// <param name="shouldMarkResourceForDeletion">Flag to for resource deletion.</param>
        private void MarkResourceForDeletion(NumericLabelParameter originalParameter, bool isUndo, bool shouldMarkResourceForDeletion)
        {
            // Both paths are read before any deletion, so DeleteUnusedResource receives the values
            // as they were on entry.
            string originalResourcePath = _NumericLabelParameter.BackgroundEntities.BackgroundImageFullPath;
            string resourcePath = originalParameter.BackgroundEntities.BackgroundImageFullPath;

            // Nothing is deleted unless the caller reports that the image differs.
            if (shouldMarkResourceForDeletion)
            {
                if (isUndo)
                {
                    // On undo the two paths are passed in the opposite order to the normal case
                    // below.
                    _NumericLabelParameter.BackgroundEntities.DeleteUnusedResource(originalResourcePath, resourcePath); //Delete the original paramter resource
                }
                else
                {
                    // Normal (non-undo) order: resourcePath first, originalResourcePath second.
                    _NumericLabelParameter.BackgroundEntities.DeleteUnusedResource(resourcePath, originalResourcePath);
                }
            }
        }

        /// <summary>
        /// Function to Get the Updated NumericLabel BusinessEntity
        /// </summary>
        /// <returns>Returns the Updated NumericLabel BusinessEntity</returns>
        public override string GetSerializedGalneraParameters()
        {
            // Serializes the bound DataContext rather than the _NumericLabelParameter field, which
            // can differ after the configuration window or deserialization.
            return ((IGalneraParameter)(this.DataContext as NumericLabelParameter)).Serialize();
        }

        /// <summary>
        /// Function to Get the Updated NumericLabel BusinessEntity
        /// </summary>
        /// <returns>Returns the Updated NumericLabel BusinessEntity</returns>
        public override string GetGalneraThemeParameters()
        {
            // A default parameter whose only role here is to supply a default
            // VariableMappingEntity for the theme output.
            NumericLabelParameter backUpNumericLabelParameter = new NumericLabelParameter();
            // Works on a clone, so the edit-state and variable-mapping changes below stay off the
            // bound parameter.
            NumericLabelParameter numericLabelParameter = (this.DataContext as NumericLabelParameter).Clone() as NumericLabelParameter;
            string themeResourcesDir = ThemeManager.Instance.GetCurrentThemeResourcesFolderPath();
            // Copies background resources into the current theme's folder; a non-empty return is
            // an error message to show.
            string resourceCopyError = numericLabelParameter.BackgroundEntities.CopyResourcesToCurrentTheme(themeResourcesDir);

            // A copy failure is shown to the user but does not stop the theme string from being
            // returned.
            if (!string.IsNullOrEmpty(resourceCopyError))
            {
                EMDPMessageBox.ShowMessage(resourceCopyError, LocalizationManager.GetString("ErrorMessage"), MessageBoxButtons.OK,
                    MessageBoxImage.Error, System.Windows.Application.Current.MainWindow);
            }
            // Theme output carries no edit state.
            numericLabelParameter.GalneraEditState = GalneraEditStates.NONE;
            // The variable binding is swapped for a default one, so the theme string keeps the
            // styling without this element's variable.
            numericLabelParameter.VariableMappingEntity = backUpNumericLabelParameter.VariableMappingEntity;
            return numericLabelParameter.Serialize();
        }


        /// <summary>
        /// Function to restore the background resource of the Galnera.
        /// </summary>
        /// <returns>Returns the Updated NumericLabel BusinessEntity</returns>
        public override string RestoreBackUpResourceParameters()
        {
            // The base class's restore for child elements runs before this control's own
            // background is handled.
            this.RestoreBackUpResourceParametersForChildGalnera();
            NumericLabelParameter numericLabelParameter = (this.DataContext as NumericLabelParameter);
            // The backup image is copied back only when the fill type uses an image.
            if (numericLabelParameter.BackgroundEntities.FillType == FillType.USEIMAGE)
            {
                numericLabelParameter.BackgroundEntities.CopyBackUpImageToResourceFolder();
            }
            // Serialized after the restore so the string reflects the restored background
            // settings.
            string returnGalneraSerializedString = numericLabelParameter.Serialize();
            numericLabelParameter = null;
            return returnGalneraSerializedString;
        }

        /// <summary>
        /// Returns Numeric Label Bussiness Parameters
        /// </summary>
        /// <returns></returns>
        public override IGalneraParameter GetGalneraParameters()
        {
            // Returns null if DataContext holds anything other than a NumericLabelParameter.
            return this.DataContext as NumericLabelParameter;
        }

        /// <summary>
        /// Compiles this instance.
        /// </summary>
        /// <returns>True, If Compilation is Success</returns>
        public override bool Compile(bool generateErrorLog)
        {
            // Refreshes the field because IsValid reads _NumericLabelParameter, not DataContext.
            _NumericLabelParameter = this.DataContext as NumericLabelParameter;
            bool isValid = IsValid();
            if (!isValid)
            {
                // The ERROR state is set whether or not a log is written.
                _NumericLabelParameter.GalneraEditState = GalneraEditStates.ERROR;
                if (generateErrorLog)
                {
                    // Each generator clears its error collection after logging, so a later
                    // Compile(true) logs only messages added since.
                    GenerateVariableMappingErrorLog();
                    GenerateBackGroungErrorLog();
                }

                return isValid;
            }
            else
            {
                // Sub-entities are compiled only after both validity checks have passed.
                _NumericLabelParameter.BackgroundEntities.Compile();
                _NumericLabelParameter.FontMappingEntity.Compile();
                _NumericLabelParameter.InputboxStyleMapping.Compile();
                _NumericLabelParameter.VariableMappingEntity.Compile();
                _NumericLabelParameter.GalneraEditState = GalneraEditStates.VALID;
                // A variable is registered only when the mapping has an index.
                if (_NumericLabelParameter.VariableMappingEntity.Index != null)
                {
                    // Register the variable used in the galnera with the validation utility
                    SerializableWELDATECVariable serilizedVariable = new SerializableWELDATECVariable();
                    serilizedVariable.WELDATECVariableClassType = _NumericLabelParameter.VariableMappingEntity.VariableClassType;
                    // Index is nullable; the null check above guarantees it has a value for this
                    // cast.
                    serilizedVariable.WELDATECVariableIndex = (int)_NumericLabelParameter.VariableMappingEntity.Index;
                    serilizedVariable.WELDATECUserDefinedName = _NumericLabelParameter.VariableMappingEntity.UDNIndex.Value;
                    // Registered as a plain usage, not as a data-log entry.
                    serilizedVariable.IsDataLog = false;

                    // Keyed by screen id, so the utility records the variable against the screen
                    // this element belongs to.
                    GalneraValidationUtilityEditMode.Instance.AddUsedVariable(this.GalneraBaseHelper.ScreenId, serilizedVariable);
                }
            }
            return isValid;
        }

        /// <summary>
        ///Function to Check the validity of NumericLabel
        /// </summary>
        /// <returns>Returns true, if NumericLabel is valid</returns>
        public override bool IsValid()
        {
            // The single & evaluates both IsValid getters even when the first is false, so the
            // background check always runs.
            return _NumericLabelParameter.VariableMappingEntity.IsValid & _NumericLabelParameter.BackgroundEntities.IsValid;
        }


        /// <summary>
        /// Function to deserialize and update the parameter of the Galnera (while loading or after Copy-Paste)
        /// </summary>
        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // The current DataContext is used only as the object to call DeSerialize on; the
            // returned instance replaces it.
            IGalneraParameter galneraParameter = this.DataContext as NumericLabelParameter;
            _NumericLabelParameter = galneraParameter.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as NumericLabelParameter;
            // Ties the new parameter to this project, screen and element ids; shouldCloneResources
            // is passed through for it to decide about copying resources.
            _NumericLabelParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId, this.GalneraBaseHelper.ScreenId, this.GalneraBaseHelper.ScreenElementId, shouldCloneResources);
            // Events are subscribed on the new instance before it is bound.
            _NumericLabelParameter.SubscribeEvents();
            // DataContext is set last, so the XAML rebinds only to the fully prepared parameter.
            this.DataContext = _NumericLabelParameter;
        }

        /// <summary>
        /// Copies the parameter's resources and shows each returned error message in its own
        /// message box, owned by the application's main window.
        /// </summary>
        public override void CloneResources()
        {
            List<string> errorMessages = _NumericLabelParameter.CloneResources();

            // A null list and an empty list both mean there is nothing to report.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                foreach (string item in errorMessages)
                {
                    EMDPMessageBox.ShowMessage(item, LocalizationManager.GetString("ErrorMessage"), MessageBoxButtons.OK,
                        MessageBoxImage.Error, System.Windows.Application.Current.MainWindow);
                }

            }
        }



        /// <summary>
        /// Function to delete the resources for Childviscon
        /// </summary>
        public override void DeleteResources()
        {
            // Child resources are deleted before this control's own background resources.
            this.DeleteResourcesForChildGalnera();
            _NumericLabelParameter.BackgroundEntities.DeleteResources();
        }

        /// <summary>
        /// Performs post initializations after galnera instance is created.
        /// </summary>
        public override void PerformPostInitActivities()
        {

        }


        /// <summary>
        /// Function to generate the error log for VariableMapping
        /// </summary>
        private void GenerateVariableMappingErrorLog()
        {
            // Messages are grouped in lists per key; each message becomes one log entry carrying
            // this element's screen, element and layer ids.
            foreach (List<string> messageCollection in _NumericLabelParameter.VariableMappingEntity.VarMappingErroCollection.Values)
            {
                foreach (string message in messageCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = message,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId = this.GalneraBaseHelper.LayerIndex
                    });
                }
            }
            // Cleared after logging so messages are not logged twice by the next compile.
            _NumericLabelParameter.VariableMappingEntity.VarMappingErroCollection.Clear();
        }

        /// <summary>
        /// Function to generate the error log for Background
        /// </summary>
        private void GenerateBackGroungErrorLog()
        {
            // Same flow as the variable mapping log, but reading the background's error
            // collection.
            foreach (List<string> messageCollection in _NumericLabelParameter.BackgroundEntities.BackgroundErroCollection.Values)
            {
                foreach (string message in messageCollection)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = this.GalneraBaseHelper.ScreenElementId,
                        Message = message,
                        GalneraName = this.GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = this.GalneraBaseHelper.ScreenId,
                        LayerId = this.GalneraBaseHelper.LayerIndex
                    });
                }
            }
            // Cleared after logging so the next compile starts with an empty collection.
            _NumericLabelParameter.BackgroundEntities.BackgroundErroCollection.Clear();
        }

        /// <summary>
        /// Handles the double click on the numeric label
        /// </summary>
        /// <param name="sender">Object raising this event</param>
        /// <param name="e">MouseButtonEventArgs object</param>
        private void Numeric_label_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        ///This function creates a new instance of this class
        /// </summary> 
        public override object Clone()
        {
            // The parameterless constructor builds a default parameter that is replaced on the
            // next lines.
            NumericLabelUserControl clone = new NumericLabelUserControl();
            // The clone gets its own parameter copy, so assigning top-level values on one element
            // does not change the other's.
            clone._NumericLabelParameter = _NumericLabelParameter.Clone() as NumericLabelParameter;
            // Keeps the clone's base reference in step with its typed field.
            clone._GalneraParameter = clone._NumericLabelParameter;
            // The rest of the copying is left to the base class's CloneGalneraContents.
            CloneGalneraContents(clone);
            return clone;
        }

        /// <summary>
        /// Method to update the variables in the galnera parameter
        /// </summary>
        /// <param name="scalingFactorWidth">Variable to indicate the scaling factor for width</param>
        /// <param name="scalingFactorHeight">Variable to indicate the scaling factor for height</param>
        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {

            // When IsFontChecked is set, the caption size drives all three text sizes; otherwise
            // only the text font size is scaled.
            if (_NumericLabelParameter.LayoutMapping.IsFontChecked)
            {
                // CaptionFontSize is nullable, and .Value requires it to hold a value in this
                // branch.
                double newCaptionSize = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, _NumericLabelParameter.LayoutMapping.CaptionFontSize.Value);
                _NumericLabelParameter.LayoutMapping.CaptionFontSize = newCaptionSize;
                // Unit and text sizes take the caption's new size, so after scaling all three
                // match even if they differed before.
                _NumericLabelParameter.LayoutMapping.UnitFontSize = newCaptionSize;
                _NumericLabelParameter.FontMappingEntity.TextFontSize = newCaptionSize;
            }
            else
            {
                // Only the text font size is resized here; caption and unit sizes keep their
                // values.
                double newFontSize = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth, scalingFactorHeight, _NumericLabelParameter.FontMappingEntity.TextFontSize);
                _NumericLabelParameter.FontMappingEntity.TextFontSize = newFontSize;
            }

            // Common parameters are scaled after the font sizes.
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }

}
