/*
 * Edit-mode assign control that adapts its base user control to IEditGalnera, mostly by forwarding
 * each interface call to the inherited member of the same name. It also clones itself and turns
 * its assign parameter into two JSON strings. The style string carries geometry scaled to the
 * project size, the border, the on/off background settings and sometimes the font. The variable
 * string carries captions, left and right variable references, a direct value and optional access
 * data. Cloning and both serializers read _AssignParameter, so that field must be set before they
 * are called.
 */
using System;
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.WELDATEC.Common;
using Newtonsoft.Json;
namespace EVRELIO.PLVisualIcons.AssignControl.FendeTec.EditMode
{
    public class AssignEditGalnera : AssignUserControl, IEditGalnera, IGalnera
    {
        public AssignEditGalnera()
        {
            // Applies the "DesignerItemTemplate" resource as the content control's template; if
            // that entry is not a ControlTemplate, the `as` cast sets the template to null.
            contentControl.Template = Resources["DesignerItemTemplate"] as ControlTemplate;            
        }

        #region IEditGalnera Members

        /// <summary>
        /// Builds a fresh control and gives it a cloned copy of this control's assign parameter.
        /// CloneGalneraContents then copies the remaining contents, so the copy is a separate
        /// object rather than a view of this one.
        /// </summary>
        public IEditGalnera CloneGalnera()
        {
            AssignEditGalnera cloneGalneraParameter = new AssignEditGalnera();
            // The `as` cast leaves the copy's parameter null if Clone returns another type.
            cloneGalneraParameter._AssignParameter = this._AssignParameter.Clone() as EVRELIO.PLVisualIcons.AssignControl.Common.ConfigurationEntities.AssignParameter;
            // Both parameter fields of the copy point at one object, so a change made through
            // either field shows through the other.
            cloneGalneraParameter._GalneraParameter = cloneGalneraParameter._AssignParameter;

            // Runs after the parameters are assigned, so the copy already holds its own parameter
            // when the contents are copied.
            this.CloneGalneraContents(cloneGalneraParameter);
            return cloneGalneraParameter;
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IEditGalnera reference; it
        /// forwards to the inherited Compile with the same arguments, as the other explicit members
        /// below do for their own base calls.
        /// </summary>
        bool IEditGalnera.Compile(object screen, bool generateErrorLog, bool populateGalneraLookupTable)
        {
            return this.Compile(screen, generateErrorLog, populateGalneraLookupTable);
        }

        void IEditGalnera.CutGalnera()
        {
            this.CutGalnera();
        }

        void IEditGalnera.DeselectAsSelectionReference()
        {
            this.DeselectAsSelectionReference();
        }

        void IEditGalnera.DeSelectGalnera()
        {
            this.DeSelectGalnera();
        }

        /// <summary>
        /// Heights and tops are divided by the project height in pixels, widths and lefts by the
        /// project width, giving fractions of the project. For example, Height 120 on a 600-pixel
        /// project gives 0.2, and Left 80 on an 800-pixel project gives 0.1. The angle is copied
        /// unscaled.
        /// </summary>
        public string GetCompiledStyleMapping()
        {           
            AssignSerializableStyle assignSerializableStyle = new AssignSerializableStyle();

            // Both mappings start as null; the border is filled in below, and the font only in the
            // Image case.
            assignSerializableStyle.BorderMappingEntity = null;
            assignSerializableStyle.FontMappingEntity = null;

            assignSerializableStyle.AssignParamHeight = this._AssignParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels;
            assignSerializableStyle.AssignParamWidth = this._AssignParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels;
            assignSerializableStyle.AssignParamTop = this._AssignParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels;
            assignSerializableStyle.AssignParamLeft = this._AssignParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels;
            assignSerializableStyle.AssignParamAngle = this._AssignParameter.Angle;
            // The border mapping is cloned, so the object handed to the serializer is a separate
            // copy from the live parameter.
            assignSerializableStyle.BorderMappingEntity = this._AssignParameter.BorderMappingEntity.Clone() as
                EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;

            // Off-state background: fill type and opacity are copied directly, colors as their
            // string forms, and the compiled image path rather than any other form of the path.
            assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.FillType = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType;
            assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.Opacity = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity;
            assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.BgColor = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundColorToString;
            assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.FontColor = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FontColorToString;
            assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.CompiledBackgroundImageFullPath;

            // On-state background, copied field by field in the same way as the off state.
            assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.FillType = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType;
            assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.Opacity = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Opacity;
            assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.BgColor = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundColorToString;
            assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.FontColor = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FontColorToString;
            assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.CompiledBackgroundImageFullPath;

            // Font mapping is added only when both states use an Image fill. For example, off
            // Image with on set to any other fill type leaves FontMappingEntity null in the JSON.
            if (assignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.FillType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.FillType.Image
                && assignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.FillType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.FillType.Image)
            {
                assignSerializableStyle.FontMappingEntity = this._AssignParameter.FontMappingEntity.Clone() as
                    EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font.FontMappingEntity;
            }
            
            // Serialized with Newtonsoft's default settings, so the null mappings appear as JSON
            // nulls.
            return JsonConvert.SerializeObject(assignSerializableStyle);
        }

        /// <summary>
        /// Builds the variable-side JSON: captions, variable types, the left and right variable
        /// references, the direct value and optional access data.
        /// </summary>
        public string GetCompiledVariableMapping()
        {
            AssignSerializableBase assignSerializableBase = new AssignSerializableBase();
            // A null caption is written as an empty string, so the JSON never carries a null
            // caption for either state.
            if (this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption != null)
            {
                assignSerializableBase.OffCaption = this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption;
            }
            else
            {
                assignSerializableBase.OffCaption = string.Empty;
            }
            if (this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Caption != null)
            {
                assignSerializableBase.OnCaption = this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Caption;
            }
            else
            {
                assignSerializableBase.OnCaption = string.Empty;
            }

            // Variable types, the class type and index of both the left and right variables, and
            // the direct value are copied whatever the access setting is.
            assignSerializableBase.VariableTypes = this._AssignParameter.AssignMappingEntity.VarTypes;
            assignSerializableBase.AssignVarSerializable.AssignSerializableLeftVariableMapping.VarClassType = this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.VariableClassType;
            assignSerializableBase.AssignVarSerializable.AssignSerializableLeftVariableMapping.VarIndex = this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.Index;
            assignSerializableBase.AssignVarSerializable.AssignSerializableRightVariableMapping.VarClassType = this._AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassType;
            assignSerializableBase.AssignVarSerializable.AssignSerializableRightVariableMapping.VarIndex = this._AssignParameter.AssignMappingEntity.RightVariableMappingEntity.Index;
            assignSerializableBase.AssignVarSerializable.DirectValue = this._AssignParameter.AssignMappingEntity.DirectValue;

            // Access class type, index and flag type are filled in only when access is applied;
            // otherwise the access object keeps the values AssignSerializableBase gives it.
            if (this._AssignParameter.AccessMappingEntity.IsAccessApplied)
            {
                assignSerializableBase.AssignSerializableAccess.AccessClassType = this._AssignParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                assignSerializableBase.AssignSerializableAccess.AccessIndex = this._AssignParameter.AccessMappingEntity.VariableMappingEntity.Index;
                assignSerializableBase.AssignSerializableAccess.AccessOnFlagType = this._AssignParameter.AccessMappingEntity.AllowAccessFlagType;
            }
            // Returns the serialized variable mapping as a JSON string.
            return JsonConvert.SerializeObject(assignSerializableBase);
        }
        
        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return this.GetGalneraEditState();
        }

        void  IEditGalnera.ResetCutGalnera()
        {
            this.ResetCutGalnera();
        }

        void IEditGalnera.SelectGalnera()
        {
            this.SelectGalnera();
        }

        void IEditGalnera.SetAsSelectionReference()
        {
            this.SetAsSelectionReference();
        }

        void IEditGalnera.SetShouldShowTabIndex(bool showTabIndex)
        {
            this.SetShouldShowTabIndex(showTabIndex);
        }

        void IEditGalnera.SetGalneraTabIndex(int galneraTabIndex)
        {
            this.SetGalneraTabIndex(galneraTabIndex);
        }

        void  IEditGalnera.ToggleSelection()
        {
            this.ToggleSelection();
        }

        void IEditGalnera.UpdateUniqueIdentifiers(Int64 projectId, Int64 screenId, Int64 screenElementId, bool shouldCloneResources)
        {
            this.UpdateUniqueIdentifiers(projectId, screenId, screenElementId, shouldCloneResources);
        }

        Int64 IEditGalnera.GetScreenID()
        {
            return this.GetScreenID();
        }

        void IEditGalnera.SetGalneraPosition(IfPoint galneraDropPoint)
        {
            this.SetGalneraPosition(galneraDropPoint);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            this.UpdateGalneraParametersAsString();
        }

        /// <summary>
        /// Public move that passes positive infinity for both of the base method's two extra
        /// arguments.
        /// </summary>
        public void MoveGalnera(IfPoint movement)
        {
            base.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

        /// <summary>
        /// Exposes the inherited IsCut property as a method.
        /// </summary>
        public bool IsCut()
        {
            return base.IsCut;
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return this.IsVisonSelected();
        }

        double IEditGalnera.GetProjectHeight()
        {
            return this.GetProjectHeight();
        }

        double IEditGalnera.GetProjectWidth()
        {
            return this.GetProjectWidth();
        }

        /// <summary>
        /// Public pass-through that hands the parameter string straight to the base implementation.
        /// </summary>
        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        int IEditGalnera.GetGalneraTabIndex()
        {
            return this.GetGalneraTabIndex();
        }

        bool IEditGalnera.ShouldTabStop()
        {
            return this.ShouldTabStop();
        }

        #endregion
    }
}
