using System;
using EVRELIO.PLVisualIcons.DateTime.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.DateTime.FendeTec.EditMode
{
    /// <summary>
    /// Edit mode date/time galnera: compiles the designer parameter to the style and variable JSON.
    /// </summary>
    public class DateTimeEditGalnera : DateTimeUserControl, IEditGalnera, IGalnera
    {
        #region IEditGalnera Members

        public IEditGalnera CloneGalnera()
        {
            DateTimeEditGalnera cloneGalnera = new DateTimeEditGalnera();
            cloneGalnera._DateTimeGalneraParameter = this._DateTimeGalneraParameter.Clone() as EVRELIO.PLVisualIcons.DateTime.Common.ConfigurationEntities.DateTimeParameter;
            cloneGalnera._GalneraParameter = cloneGalnera._DateTimeGalneraParameter;
            cloneGalnera.DataContext = cloneGalnera._DateTimeGalneraParameter;

            this.CloneGalneraContents(cloneGalnera);
            return cloneGalnera;
        }

        public string GetCompiledStyleMapping()
        {
            DateTimeSerializableStyle dateTimeSerializableStyle = new DateTimeSerializableStyle();
            dateTimeSerializableStyle.DateTimeParamHeight = this._DateTimeGalneraParameter.Height / this.GalneraBaseHelper.ProjectHeightInPixels;
            dateTimeSerializableStyle.DateTimeParamWidth = this._DateTimeGalneraParameter.Width / this.GalneraBaseHelper.ProjectWidthInPixels;
            dateTimeSerializableStyle.DateTimeParreamTop = this._DateTimeGalneraParameter.Top / this.GalneraBaseHelper.ProjectHeightInPixels;
            dateTimeSerializableStyle.DateTimeParamLeft = this._DateTimeGalneraParameter.Left / this.GalneraBaseHelper.ProjectWidthInPixels;
            dateTimeSerializableStyle.DateTimeParamAngle = this._DateTimeGalneraParameter.Angle;
            dateTimeSerializableStyle.BorderMappingEntity = this._DateTimeGalneraParameter.BorderMappingEntity.Clone() as BorderMappingEntity;
            dateTimeSerializableStyle.BackgroundMappingEntity = this._DateTimeGalneraParameter.BackgroundMappingEntity.Clone() as BackgroundMappingEntity;
            dateTimeSerializableStyle.FontMappingEntity = this._DateTimeGalneraParameter.FontMappingEntity.Clone() as FontMappingEntity;
            return JsonConvert.SerializeObject(dateTimeSerializableStyle);
        }

        public string GetCompiledVariableMapping()
        {
            DateTimeSerializableVariable dateTimeSerializableVariable = new DateTimeSerializableVariable();
            dateTimeSerializableVariable.Caption = this._DateTimeGalneraParameter.DateTimeDefinitionMapping.Caption ?? string.Empty;
            if (this._DateTimeGalneraParameter.AccessMappingEntity.IsAccessApplied)
            {
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessClassType = this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessIndex = this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index;
                dateTimeSerializableVariable.DateTimeSerializableAccess.AccessOnFlagType = this._DateTimeGalneraParameter.AccessMappingEntity.AllowAccessFlagType;
            }
            return JsonConvert.SerializeObject(dateTimeSerializableVariable);
        }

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

        EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return this.GetGalneraEditState();
        }

        void IEditGalnera.ResetCutGalnera()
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

        void IEditGalnera.ToggleSelection()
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

        public void MoveGalnera(IfPoint movement)
        {
            base.MoveGalnera(movement, double.PositiveInfinity, double.PositiveInfinity);
        }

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
