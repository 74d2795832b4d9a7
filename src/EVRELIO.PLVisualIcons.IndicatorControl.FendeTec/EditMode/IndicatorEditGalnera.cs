/*
 * An indicator element for a designer's edit mode. It meets the IEditGalnera and IGalnera
 * contracts mostly by passing each call to its IndicatorUserControl base. Its own work is cloning
 * and turning its IndicatorControlParameter into two JSON strings: one for style and one for
 * variable mapping. The style string gives position and size as fractions of the project's pixel
 * dimensions rather than raw pixels. Cloning copies the parameter object so the copy can be edited
 * on its own.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.IndicatorControl.Common;
using EVRELIO.PLVisualIcons.IndicatorControl.FendeTec;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

namespace EVRELIO.PLVisualIcons.IndicatorControl.FendeTec.EditMode
{

    /// <summary>
    /// Edit-mode indicator that forwards most interface calls to the base control and holds its
    /// settings in the parameter object shared by _IndicatorControlParameter and _GalneraParameter.
    /// </summary>
    public class IndicatorEditGalnera : IndicatorUserControl, IEditGalnera, IGalnera
    {
        public IndicatorEditGalnera()
        {
            // The template is looked up by key in this control's Resources; the "as" cast leaves
            // Template null if that entry is not a ControlTemplate.
            Template = Resources["IndicatorEditGalnera"] as ControlTemplate;
        }

        public IEditGalnera CloneGalnera()
        {
            var val = new IndicatorEditGalnera();
            // The copy gets its own cloned parameter object, so later edits to either element do
            // not reach the other through shared parameters.
            val._IndicatorControlParameter = _IndicatorControlParameter.Clone() as IndicatorControlParameter;
            // Points the base-level parameter field at the same cloned object, so code in the base
            // class and in this class reads one set of settings for the copy.
            val._GalneraParameter = val._IndicatorControlParameter;
            CloneGalneraContents(val);
            return val;
        }

        public bool IsCut()
        {
            // Wraps the base member IsCut, which is read without a call, in the method form the
            // interface asks for.
            return base.IsCut;
        }

        public void MoveGalnera(IfPoint movement)
        {
            // Positive infinity is passed for both of the base overload's extra double arguments.
            base.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        public string GetCompiledStyleMapping()
        {
            // Border and font mappings start as null; the border is filled in below, and the font
            // stays null unless the fill-type check passes.
            var val = new IndicatorSerializableStyle();
            val.BorderMappingEntity = null;
            val.FontMappingEntity = null;
            // Geometry becomes a fraction of the project size, for example a Height of 120 on a
            // 600-pixel-high project gives 0.2, and a Left of 50 on a 1000-pixel-wide project
            // gives 0.05. Top and Height use the project height, while Left and Width use the
            // project width.
            val.IndicatorControlHeight = ((GalneraParameterBase)_IndicatorControlParameter).Height / base.GalneraBaseHelper.ProjectHeightInPixels;
            val.IndicatorControlWidth = ((GalneraParameterBase)_IndicatorControlParameter).Width / base.GalneraBaseHelper.ProjectWidthInPixels;
            val.IndicatorControlTop = ((GalneraParameterBase)_IndicatorControlParameter).Top / base.GalneraBaseHelper.ProjectHeightInPixels;
            val.IndicatorControlLeft = ((GalneraParameterBase)_IndicatorControlParameter).Left / base.GalneraBaseHelper.ProjectWidthInPixels;
            // Angle is copied as is, without scaling to the project size.
            val.IndicatorControlAngle = ((GalneraParameterBase)_IndicatorControlParameter).Angle;
            // The off-state background is copied field by field into the serializable shape.
            // Colors are taken as strings and the image as its compiled full path.
            val.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType;
            val.SwitchBackgroundEntities.OffStateBgSerializableEntities.Opacity = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity;
            val.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgColor = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundColorToString;
            val.SwitchBackgroundEntities.OffStateBgSerializableEntities.FontColor = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FontColorToString;
            val.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.CompiledBackgroundImageFullPath;
            // The on-state background is copied in the same way as the off state.
            val.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType;
            val.SwitchBackgroundEntities.OnStateBgSerializableEntities.Opacity = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity;
            val.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgColor = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundColorToString;
            val.SwitchBackgroundEntities.OnStateBgSerializableEntities.FontColor = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FontColorToString;
            val.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.CompiledBackgroundImageFullPath;
            // The cast to GalneraParamterEntityBase gives access to Clone, so the serialized
            // object holds a copy of the border mapping rather than the live one.
            val.BorderMappingEntity = ((GalneraParamterEntityBase)_IndicatorControlParameter.BorderMappingEntity).Clone() as BorderMappingEntity;
            // The font mapping is added only when both states have a fill type with numeric value
            // 2. If either state differs, FontMappingEntity stays null from the reset above.
            if ((int)val.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType == 2 && (int)val.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType == 2)
            {
                val.FontMappingEntity = ((GalneraParamterEntityBase)_IndicatorControlParameter.FontMappingEntity).Clone() as FontMappingEntity;
            }

            // Serializes the assembled style object with Json.NET's default settings.
            return JsonConvert.SerializeObject((object)val);
        }

        public string GetCompiledVariableMapping()
        {
            var val = new IndicatorSerializableVariable();
            // The variable is identified by its class type and index, both read from the
            // parameter's variable mapping.
            val.IndicatorSerializableVariableMapping.VarClassType = _IndicatorControlParameter.VariableMappingEntity.VariableClassType;
            val.IndicatorSerializableVariableMapping.VarIndex = _IndicatorControlParameter.VariableMappingEntity.Index;
            // A null caption is written as an empty string, so both caption fields in the JSON are
            // always strings and never null.
            if (_IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption != null)
            {
                val.OffCaption = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption;
            }
            else
            {
                val.OffCaption = string.Empty;
            }

            if (_IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Caption != null)
            {
                val.OnCaption = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Caption;
            }
            else
            {
                val.OnCaption = string.Empty;
            }

            return JsonConvert.SerializeObject((object)val);
        }

        /// <summary>
        /// These explicit interface implementations can be reached only through an IEditGalnera
        /// reference, and each one passes straight through to the base method of the same name.
        /// </summary>
        bool IEditGalnera.Compile(object variableProvider, bool useImplicitNames, bool translationMode)
        {
            return base.Compile(variableProvider, useImplicitNames, translationMode);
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

        /// <summary>
        /// Fully qualified form of the same pattern; it returns the base's current edit state
        /// unchanged.
        /// </summary>
        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera.GetGalneraEditState()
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

        /// <summary>
        /// Passes the latest screen, element and format IDs and the force flag to the base without
        /// changing them.
        /// </summary>
        void IEditGalnera.UpdateUniqueIdentifiers(long latestScreenID, long latestGalneraID, long latestFormatID, bool forceUpdate)
        {
            base.UpdateUniqueIdentifiers(latestScreenID, latestGalneraID, latestFormatID, forceUpdate);
        }

        long IEditGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        void IEditGalnera.SetGalneraPosition(IfPoint actualPoint)
        {
            base.SetGalneraPosition(actualPoint);
        }

        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            base.UpdateGalneraParametersAsString();
        }

        bool IEditGalnera.IsVisonSelected()
        {
            return base.IsVisonSelected();
        }

        /// <summary>
        /// Project height and width come from the base and may be the same pixel sizes used as
        /// divisors in GetCompiledStyleMapping.
        /// </summary>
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
