/*
 * Wraps the screen jumper user control as an editable item for the designer, exposing it through
 * IEditGalnera and IGalnera. Most interface members forward straight to the base control, so
 * selection, cutting, positioning, tab order and compiling all happen there. CloneGalnera and the
 * two compile methods carry their own logic. CloneGalnera deep-copies the parameter object into a
 * fresh instance, and the compile methods read that same parameter object and turn it into JSON
 * strings. GetCompiledStyleMapping scales the geometry against the project size and copies the
 * style entities, while GetCompiledVariableMapping records the jump target and any access rule.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.PLVisualIcons.ScreenJumper.FendeTec;
using EVRELIO.PLVisualIcons.ScreenJumper.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using Newtonsoft.Json;

using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.EditMode
{
    /// <summary>
    /// The base class supplies both _ScreenJumperGalneraParameter and _GalneraParameter; the
    /// methods here read the screen-jumper-typed field, and CloneGalnera points both fields at one
    /// object.
    /// </summary>
    public class ScreenJumperEditGalnera : ScreenJumperUserControl, IEditGalnera, IGalnera
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScreenJumperEditGalnera()
            : base()
        {
            // The key joins to "galneraControl"; because of the as-cast, a missing key or a
            // resource of another type leaves Template null rather than throwing.
            this.Template = this.Resources["galnera" + "Control"] as ControlTemplate;
        }

        #region IEditGalnera Members

        /// <summary>
        /// This method gets called when the visonEditArea is saved.The designer control reacts back by returning the new instance of galnera which will be set to galneraCollection of visonEditArea.
        /// </summary>
        public EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera CloneGalnera()
        {
            // The clone comes from the default constructor, so it gets the same template lookup as
            // any new instance.
            ScreenJumperEditGalnera clonedInstance = new ScreenJumperEditGalnera();
            // The cast uses as, so if Clone returns something other than a ScreenJumperParameter,
            // the clone's parameter is null.
            clonedInstance._ScreenJumperGalneraParameter = this._ScreenJumperGalneraParameter.Clone()
                    as EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities.ScreenJumperParameter;
            // Both parameter fields on the clone now refer to the same copied object, so edits
            // through either field stay in step and never reach the original.
            clonedInstance._GalneraParameter = clonedInstance._ScreenJumperGalneraParameter;
            // This runs only after both parameter fields on the clone are set.
            CloneGalneraContents(clonedInstance);
            return clonedInstance;
        }
       
        /// <summary>
        /// Exposes the base IsCut property as a method, as the interface needs.
        /// </summary>
        public bool IsCut()
        {
            return base.IsCut;
        }

        public void MoveGalnera(IfPoint movement)
        {
            // Positive infinity goes in for both limits, so this call gives no finite bound on how
            // far the item can move.
            double maxValue = double.PositiveInfinity;
            base.MoveGalnera(movement, maxValue, maxValue);
        }

        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        /// <summary>
        /// Function to prepare the Style compiled string for the galnera
        /// </summary>
        /// <returns></returns>
        public string GetCompiledStyleMapping()
        {
            // Geometry is stored as fractions of the project size rather than as pixels.
            ScreenJumperSerializableStyle cPStyle = new ScreenJumperSerializableStyle();
            
            cPStyle.BorderMappingEntity = null;
            cPStyle.BackgroundMappingEntity = null;        
            cPStyle.FontMappingEntity = null;

            // Example: Height 120 with ProjectHeightInPixels 600 gives 0.2. Top is also divided by
            // the height and Left by the width, so each value is scaled along its own axis.
            cPStyle.ScreenJumperParamHeight = (_ScreenJumperGalneraParameter.Height / GalneraBaseHelper.ProjectHeightInPixels);
            cPStyle.ScreenJumperParamWidth = (_ScreenJumperGalneraParameter.Width / GalneraBaseHelper.ProjectWidthInPixels);
            cPStyle.ScreenJumperParreamTop = (_ScreenJumperGalneraParameter.Top / GalneraBaseHelper.ProjectHeightInPixels);
            cPStyle.ScreenJumperParamLeft = (_ScreenJumperGalneraParameter.Left / GalneraBaseHelper.ProjectWidthInPixels);
            // The angle is copied as it is, with no scaling.
            cPStyle.ScreenJumperParamAngle = _ScreenJumperGalneraParameter.Angle;

            
            if (_ScreenJumperGalneraParameter.BorderMappingEntity.ISBorderChecked)
            {
                cPStyle.BorderMappingEntity = _ScreenJumperGalneraParameter.BorderMappingEntity.Clone() as
                EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;
            }
            else
            {
                cPStyle.BorderMappingEntity = null;
            }
            cPStyle.BorderMappingEntity = _ScreenJumperGalneraParameter.BorderMappingEntity.Clone()
                        as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders.BorderMappingEntity;

            // The style entities are cloned, so the serialized snapshot shares no objects with the
            // live parameter.
            cPStyle.BackgroundMappingEntity = _ScreenJumperGalneraParameter.BackgroundMappingEntity.Clone()
                    as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background.BackgroundMappingEntity;

            cPStyle.FontMappingEntity = _ScreenJumperGalneraParameter.FontMappingEntity.Clone()
                    as EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font.FontMappingEntity;

            // Json.NET's default settings include null properties, so any entity left null still
            // appears in the string.
            return JsonConvert.SerializeObject(cPStyle);
        }

        public string GetCompiledVariableMapping()
        {

            // Only the caption is copied in every case; which jump fields are filled depends on
            // the definition type.
            ScreenJumperSerializableVariable cPVar = new ScreenJumperSerializableVariable();
            cPVar.Caption = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.Caption;
            // A ScreenID jump records the fixed target screen id.
            if (_ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType.ScreenID)
            {
                cPVar.ScreenJumperDefinitionMapping.ScreenJumperType = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType;
                cPVar.ScreenId = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.JumpToScreenId;
            }
            else if (_ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType == EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType.ScreenVariable)
            {
                // A ScreenVariable jump records the variable class type and index instead of a
                // fixed id. Any other type leaves all of these fields at the defaults of the new
                // object.
                cPVar.ScreenJumperType = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType;
                cPVar.ScreenJumperDefinitionMapping.ScreenJumperType = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType;
                cPVar.ScreenJumperVarMapping.VarClassType = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VariableClassType;
                cPVar.ScreenJumperVarMapping.VarIndex = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.Index;
            }
           
            // Access details are written only when an access rule is applied; otherwise the
            // defaults of the new object are serialized.
            if (_ScreenJumperGalneraParameter.AccessMappingEntity.IsAccessApplied)
            {
                cPVar.ScreenJumperSerializableAccess.AccessClassType = _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                cPVar.ScreenJumperSerializableAccess.AccessIndex = _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index;
                cPVar.ScreenJumperSerializableAccess.AccessOnFlagType = _ScreenJumperGalneraParameter.AccessMappingEntity.AllowAccessFlagType;
            }
            return JsonConvert.SerializeObject(cPVar);
        }

        /// <summary>
        /// The explicit implementations below can be reached only through an IEditGalnera
        /// reference, and each forwards its call unchanged to the base control.
        /// </summary>
        bool IEditGalnera.Compile(object editGalnera, bool isProjectCompileMode, bool forceCompile)
        {
            return base.Compile(editGalnera, isProjectCompileMode, forceCompile);
        }

        void IEditGalnera.CutGalnera()
        {
            base.CutGalnera();
        }

        void IEditGalnera.DeselectAsSelectionReference()
        {
            base.DeselectAsSelectionReference();
        }

        void IEditGalnera.DeSelectGalnera()
        {
            base.DeSelectGalnera();
        }

        GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return base.GetGalneraEditState();
        }

        void IEditGalnera.ResetCutGalnera()
        {
            base.ResetCutGalnera();
        }

        void IEditGalnera.SelectGalnera()
        {
            base.SelectGalnera();
        }

        void IEditGalnera.SetAsSelectionReference()
        {
            base.SetAsSelectionReference();
        }

        void IEditGalnera.SetShouldShowTabIndex(bool shouldShow)
        {
            base.SetShouldShowTabIndex(shouldShow);
        }

        void IEditGalnera.SetGalneraTabIndex(int tabIndex)
        {
            base.SetGalneraTabIndex(tabIndex);
        }

        void IEditGalnera.ToggleSelection()
        {
            base.ToggleSelection();
        }

        void IEditGalnera.UpdateUniqueIdentifiers(long dataSourceUID, long noControlFunctionUID, long accessUID, bool isAccessFilter)
        {
            base.UpdateUniqueIdentifiers(dataSourceUID, noControlFunctionUID, accessUID, isAccessFilter);
        }
        #endregion

        long IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        void IEditGalnera.SetGalneraPosition(EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures.IfPoint delta)
        {
            base.SetGalneraPosition(delta);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

        double IEditGalnera.GetProjectHeight()
        {
            return base.GetProjectHeight();
        }

        double IEditGalnera.GetProjectWidth()
        {
            return base.GetProjectWidth();
        }

        int IEditGalnera.GetGalneraTabIndex()
        {
            return base.GetGalneraTabIndex();
        }

        bool IEditGalnera.ShouldTabStop()
        {
            return base.ShouldTabStop();
        }
    }
    
}
