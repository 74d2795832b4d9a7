using System;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.PLVisualIcons.SwitchControl.Common;

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec.EditMode
{
    /// <summary>
    /// Class defenition for SwitchEditGalnera control
    /// </summary>
    public class SwitchEditGalnera : SwitchUserControl, IEditGalnera, IGalnera
    {
        #region Constructor 

        public SwitchEditGalnera()
        {
            ContentHost.Template = Resources["SwitchDefaultTemplate"] as ControlTemplate;
        }

        #endregion Constructor

        #region Custom IEditGalneraMethods

        /// <summary>
        /// Clone the galnera
        /// </summary>
        /// <returns></returns>
        public IEditGalnera CloneGalnera()
        {
            SwitchEditGalnera clonedGalnera = new SwitchEditGalnera();
            clonedGalnera._SwitchControlParameter = _SwitchControlParameter.Clone() as SwitchControlParameter;
            clonedGalnera._GalneraParameter = clonedGalnera._SwitchControlParameter;
            CloneGalneraContents(clonedGalnera);
            return clonedGalnera;
        }

        /// <summary>
        /// Returns if visonControl is cut or not
        /// </summary>
        /// <returns></returns>
        public bool IsCut()
        {
            return (base.IsCut);
        }

        /// <summary>
        /// Move the galnera
        /// </summary>
        /// <param name="movement"A IfPoint object with the movement value</param>
        public void MoveGalnera(IfPoint movement)
        {
            MoveGalnera(movement, Double.PositiveInfinity, Double.PositiveInfinity);
        }
        /// <summary>
        /// Sets the visconparameter from the string representation of it
        /// </summary>
        /// <param name="parameterString">the string rep of galnera parameter </param>
        public void SetGalneraParameterString(string parameterString)
        {
            base.SetGalneraParameterString(parameterString);
        }

        /// <summary>
        /// Return the compiled styleMapping as a string
        /// </summary>
        /// <returns></returns>
        public string GetCompiledStyleMapping()
        {
            SwitchControlSerializableStyle switchControlSerializableStyle = new SwitchControlSerializableStyle();

            switchControlSerializableStyle.BorderMappingEntity = null;
            switchControlSerializableStyle.FontMappingEntity = null;

            switchControlSerializableStyle.SwitchControlHeight = _SwitchControlParameter.Height / GalneraBaseHelper.ProjectHeightInPixels;
            switchControlSerializableStyle.SwitchControlWidth = _SwitchControlParameter.Width / GalneraBaseHelper.ProjectWidthInPixels;
            switchControlSerializableStyle.SwitchControlTop =  _SwitchControlParameter.Top / GalneraBaseHelper.ProjectHeightInPixels;
            switchControlSerializableStyle.SwitchControlLeft = _SwitchControlParameter.Left / GalneraBaseHelper.ProjectWidthInPixels;
            switchControlSerializableStyle.SwitchControlAngle = _SwitchControlParameter.Angle;

            //Off state info
            switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType =
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType;
            switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.Opacity =
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity;
            switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgColor =
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundColorToString;
            switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FontColor =
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FontColorToString;
            switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath =
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.CompiledBackgroundImageFullPath;

            //On state info
            switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType =
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FillType;
            switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.Opacity =
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Opacity;
            switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgColor =
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundColorToString;
            switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FontColor =
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FontColorToString;
            switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath =
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.CompiledBackgroundImageFullPath;

            switchControlSerializableStyle.BorderMappingEntity = _SwitchControlParameter.BorderMappingEntity.Clone() as BorderMappingEntity;

            if (switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType == FillType.SolidColor &&
                switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType == FillType.SolidColor)
            {
                switchControlSerializableStyle.FontMappingEntity = _SwitchControlParameter.FontMappingEntity.Clone() as FontMappingEntity;
            }

            string styleMap = Newtonsoft.Json.JsonConvert.SerializeObject(switchControlSerializableStyle);
            return styleMap;
        }

        /// <summary>
        /// Return the compiled VariableMapping as a string
        /// </summary>
        /// <returns></returns>
        public string GetCompiledVariableMapping()
        {
            SwitchControlSerializableVariable switchControlSerializableVariable = new SwitchControlSerializableVariable();

            //Variable mapping info.
            switchControlSerializableVariable.SwitchControlSerializableVariableMapping.VarClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType;
            switchControlSerializableVariable.SwitchControlSerializableVariableMapping.VarIndex = _SwitchControlParameter.VariableMappingEntity.Index;

            switchControlSerializableVariable.SwitchType = this._SwitchControlParameter.SwitchDefinitionMapping.SwitchType;

            //Off Caption Info
            if (_SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption != null)
            {
                switchControlSerializableVariable.OffCaption = _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption;
            }
            else
            {
                switchControlSerializableVariable.OffCaption = String.Empty;
            }

            //On Caption Info
            if (_SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption != null)
            {
                switchControlSerializableVariable.OnCaption = _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption;
            }
            else
            {
                switchControlSerializableVariable.OnCaption = String.Empty;
            }

            //Access Mapping Info.
            if (_SwitchControlParameter.AccessMappingEntity.IsAccessApplied)
            {
                switchControlSerializableVariable.SwitchControlSerializableAccess.AccessClassType =
                    _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType;
                switchControlSerializableVariable.SwitchControlSerializableAccess.AccessIndex =
                    _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.Index;
                switchControlSerializableVariable.SwitchControlSerializableAccess.AccessOnFlagType =
                    _SwitchControlParameter.AccessMappingEntity.AllowAccessFlagType;
            }

            //Backing Up VariableInfo
            switchControlSerializableVariable.ShouldBackUpVar = false;

            string varMap = Newtonsoft.Json.JsonConvert.SerializeObject(switchControlSerializableVariable);
            return varMap;
        }
        /// <summary>
        /// Performs the Compilation operation for the galnera
        /// </summary>
        /// <param name="galneraAdditionalRunTime">Additional information required for compilation</param>
        /// <param name="forCompilation">If the structures are being collected for Compilation</param>
        /// <param name="forEditorSave">If the structures are being collected for SAVE</param>
        /// <returns>Compilation success/failure status</returns>
        bool IEditGalnera.Compile(object galneraAdditionalRunTime, bool forCompilation, bool forEditorSave)
        {
            return Compile(galneraAdditionalRunTime, forCompilation, forEditorSave);
        }

        /// <summary>
        /// Cuts the galnera content 
        /// </summary>
        void IEditGalnera.CutGalnera()
        {
            CutGalnera();
        }

        /// <summary>
        /// Deselects the galnera when it is selected as the source of selection
        /// </summary>
        void IEditGalnera.DeselectAsSelectionReference()
        {
            DeselectAsSelectionReference();
        }

        /// <summary>
        /// De select this galnera
        /// </summary>
        void IEditGalnera.DeSelectGalnera()
        {
            DeSelectGalnera();
        }

        /// <summary>
        /// Gets the galnera edit state
        /// </summary>
        /// <returns>the current state of the galnera</returns>
        GalneraEditStates IEditGalnera.GetGalneraEditState()
        {
            return GetGalneraEditState();
        }

        /// <summary>
        /// Toggles back the cut state to enable the galnera
        /// </summary>
        void IEditGalnera.ResetCutGalnera()
        {
            ResetCutGalnera();
        }
        
        /// <summary>
        /// Selects the galnera
        /// </summary>
        void IEditGalnera.SelectGalnera()
        {
            SelectGalnera();
        }

        /// <summary>
        /// Marks the galnera as selected as the source of selection during copy
        /// </summary>
        void IEditGalnera.SetAsSelectionReference()
        {
            SetAsSelectionReference();
        }

        /// <summary>
        /// Sets whether the tabindex is to be shown as overlay on the galnera
        /// </summary>
        /// <param name="shouldShowTabIndex">Whether the tab index should be shown as overlay on the galnera</param>
        void IEditGalnera.SetShouldShowTabIndex(bool shouldShowTabIndex)
        {
            SetShouldShowTabIndex(shouldShowTabIndex);
        }

        /// <summary>
        /// Sets the tabindex for the galnera
        /// </summary>
        /// <param name="tabindex">The tabindex for the galnera</param>
        void IEditGalnera.SetGalneraTabIndex(int tabindex)
        {
            SetGalneraTabIndex(tabindex);
        }

        /// <summary>
        /// Toggles the galnera selection
        /// </summary>
        void IEditGalnera.ToggleSelection()
        {
            ToggleSelection();
        }

        /// <summary>
        /// Update the unique identifiers of galnera when duplicated within the same project
        /// </summary>
        /// <param name="screenID">the new screenID</param>
        /// <param name="uniqueIndex">the unique index corresponding to that screen</param>
        /// <param name="newGalneraID">the id of the galnera</param>
        /// <param name="shouldUpdate">should update the structures or not</param>
        void IEditGalnera.UpdateUniqueIdentifiers(long screenID, long uniqueIndex, long newGalneraID, bool shouldUpdate)
        {
            UpdateUniqueIdentifiers(screenID, uniqueIndex, newGalneraID, shouldUpdate);
        }

        /// <summary>
        /// Gets the screen id in which the object is placed
        /// </summary>
        /// <returns>Screen id of the screen in which the object is placed</returns>
        long IEditGalnera.GetScreenID()
        {
            return GetScreenID();
        }

        /// <summary>
        /// Sets the galnera position to that in the given point
        /// </summary>
        /// <param name="point">A Point object which contains the position to be set to</param>
        void IEditGalnera.SetGalneraPosition(IfPoint point)
        {
            SetGalneraPosition(point);
        }

        /// <summary>
        /// Updates the GalneraParameters as String 
        /// </summary>
        void IEditGalnera.UpdateGalneraParametersAsString()
        {
            UpdateGalneraParametersAsString();
        }
        
        /// <summary>
        /// Returns if the galnera control is selected or not
        /// </summary>
        /// <returns></returns>
        bool IEditGalnera.IsVisonSelected()
        {
            return IsVisonSelected();
        }

        /// <summary>
        /// A specific function that returns the Project Height
        /// </summary>
        /// <returns>Current Project Height</returns>
        double IEditGalnera.GetProjectHeight()
        {
            return GetProjectHeight();
        }

        /// <summary>
        /// Returns the project width at the time of creation of the galnera instance
        /// </summary>
        /// <returns></returns>
        double IEditGalnera.GetProjectWidth()
        {
            return GetProjectWidth();
        }
        
        /// <summary>
        /// Returns the tab index of the galnera
        /// </summary>
        /// <returns>Tab index of the galnera</returns>
        int IEditGalnera.GetGalneraTabIndex()
        {
            return GetGalneraTabIndex();
        }

        /// <summary>
        /// Returns if the tabindex is set for the galnera
        /// </summary>
        /// <returns>If the tabindex is set for the galnera</returns>
        bool IEditGalnera.ShouldTabStop()
        {
            return ShouldTabStop();
        }

        #endregion
    }
}
