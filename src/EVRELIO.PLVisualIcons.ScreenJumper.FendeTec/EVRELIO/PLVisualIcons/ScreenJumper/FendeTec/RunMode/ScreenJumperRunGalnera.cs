/*
 * Runs a screen-jumper icon at execution time. The host first hands over compiled variable and
 * style strings, which SetDeserializedParameterToRunGalnera parses as JSON into the shared
 * _ScreenJumperGalneraParameter. That object then becomes the DataContext, and a left click brings
 * another screen into focus. A static jumper always targets a fixed screen id, while a dynamic one
 * reads a monitored variable and uses its numeric value as the id. When access is configured, a
 * second monitored variable decides whether clicks are honored, and its changes drive the access
 * flag, the cursor and the icon's opacity.
 */
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.PLVisualIcons.ScreenJumper.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using ScreenJumperType = EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities.ScreenJumperType;

namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec.RunMode
{
    /// <summary>
    /// Run-mode variant of ScreenJumperUserControl; all state it edits lives in the inherited
    /// _ScreenJumperGalneraParameter, filled here from the deserialized settings.
    /// </summary>
    public class ScreenJumperRunGalnera : ScreenJumperUserControl, IRunGalnera, IGalnera
    {
        /// <summary>
        /// Style settings parsed in SetDeserializedParameterToRunGalnera;
        /// ApplyDefaultStyleToGalnera reapplies them later, so it stays null until that parse has
        /// run.
        /// </summary>
        private ScreenJumperSerializableStyle screenJumperSerializableStyle;
        /// <summary>
        /// Variable settings parsed in SetDeserializedParameterToRunGalnera;
        /// ApplyDefaultTextToGalnera reads its Caption again, so it must be populated before that
        /// call.
        /// </summary>
        private ScreenJumperSerializableVariable screenJumperSerializableVariable;

        /// <summary>
        /// Wires mouse handlers for clicks and cursor changes, and follows property changes of the
        /// executor UI controller so the tooltip flag tracks the global setting.
        /// </summary>
        public ScreenJumperRunGalnera()
        {
            this.PreviewMouseLeftButtonUp += this.ScreenJumperRunGalnera_PreviewMouseLeftButtonUp;
            this.MouseLeave += this.ScreenJumperRunGalnera_MouseLeave;
            this.MouseEnter += this.ScreenJumperRunGalnera_MouseEnter;
            ExecutorUIController.Instance.SubscribeWhileLoaded(this, Instance_PropertyChanged);
        }

        /// <summary>
        /// Only the "IsToolTipEnable" property is acted on; it copies the controller's current
        /// value into the jump variable mapping, and every other property name is ignored.
        /// </summary>
        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsToolTipEnable")
            {
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.IsToolTipEnable = ExecutorUIController.Instance.IsToolTipEnable;
            }
        }

        private void ScreenJumperRunGalnera_MouseLeave(object sender, MouseEventArgs e)
        {
            ChangeCursorOfGalnera();
        }

        private void ScreenJumperRunGalnera_MouseEnter(object sender, MouseEventArgs e)
        {
            ChangeCursorOfGalnera();
        }

        /// <summary>
        /// Entering and leaving both re-evaluate the cursor, so a change of access rights shows on
        /// the next hover: Hand when input is allowed, No otherwise.
        /// </summary>
        private void ChangeCursorOfGalnera()
        {
            if (_ScreenJumperGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.No;
            }
        }

        /// <summary>
        /// Clicks do nothing unless CanUserProvideInputToGalnera is set, and a type other than
        /// Static or Dynamic also does nothing.
        /// </summary>
        private void ScreenJumperRunGalnera_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_ScreenJumperGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {

                if (_ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType == ScreenJumperType.Static)
                {
                    long staticScreenIDForJump = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.JumpToScreenId;
                    ExecutorUIController.Instance.BringScreenToFocus(staticScreenIDForJump);
                }
                else if (_ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType == ScreenJumperType.Dynamic)
                {
                    // The variable is looked up by its class type name and index; a null index
                    // becomes 0 through GetValueOrDefault.
                    string variableClassTypeToString = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VariableClassType.ToString();
                    int variableIndex = _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.Index.GetValueOrDefault();
                    VariableMonitorInfo var = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(variableClassTypeToString, variableIndex);
                    double jumpValue;
                    // A missing variable or a value that does not parse as a double silently skips
                    // the jump.
                    if (var != null && double.TryParse(var.Value, out jumpValue))
                    {
                        // The cast truncates toward zero, so "3.7" jumps to screen 3, while "0",
                        // "0.9" or "-2" give an id of 0 or less and no jump happens.
                        int jumpToScreenId = (int)jumpValue;
                        if (jumpToScreenId > 0)
                        {
                            ExecutorUIController.Instance.BringScreenToFocus(jumpToScreenId);
                        }
                    }
                }

            }

        }
        #region "IRunGalnera Implementation"
        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {

        }
        /// <summary>
        /// Stores the compiled variable string; it is only parsed later in
        /// SetDeserializedParameterToRunGalnera, so this call must come first.
        /// </summary>
        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            this.VariableMappingString = variableMappingParamStr;
        }

        /// <summary>
        /// Stores the style string together with the screen size, which
        /// SetDeserializedParameterToRunGalnera passes on when it places and sizes the icon.
        /// </summary>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }
        #endregion

        #region "IGalnera Implementation"
        /// <summary>
        /// Reads the access variable once to set the initial access flag and opacity, then
        /// subscribes so later value changes are handled by GalneRaVariable_ValueChanged.
        /// </summary>
        public void SubscribeAccessVarValueChangedEvent()
        {
            VariableMonitorInfo monitorVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (monitorVar != null)
            {
                // The comparison ignores case, so a variable value of "true" matches a flag type
                // whose name is "True".
                _ScreenJumperGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera = string.Equals(monitorVar.Value.ToLower(), _ScreenJumperGalneraParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower());
                monitorVar.SubscribeValueChangedEvent(GalneRaVariable_ValueChanged);
            }

            // This lookup and comparison repeat the ones above; if the variable is not found,
            // access is treated as denied and the icon is drawn at half opacity.
            if (IsUserAllowToBringScreenIntoFocus())
            {
                this.Opacity = 1;
            }
            else
            {
                this.Opacity = 0.50;
            }
        }

        /// <summary>
        /// Returns true only when the access variable exists and its value equals the allowed flag
        /// type's name, ignoring case; otherwise it returns false.
        /// </summary>
        private bool IsUserAllowToBringScreenIntoFocus()
        {
            bool returnValue = false;
            VariableMonitorInfo monitorVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (monitorVar != null)
            {
                returnValue = string.Equals(monitorVar.Value.ToLower(), _ScreenJumperGalneraParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower());
            }

            return returnValue;
        }

        /// <summary>
        /// The access flag is computed on whatever thread raises the change, then the flag and
        /// opacity are set through BeginInvoke, because WPF objects may only be touched on their
        /// dispatcher thread.
        /// </summary>
        private void GalneRaVariable_ValueChanged(object sender, PropertyChangedEventArgs e)
        {
            bool accessFlag = IsUserAllowToBringScreenIntoFocus();
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                _ScreenJumperGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera = accessFlag;
                if (accessFlag)
                {
                    this.Opacity = 1;
                }
                else
                {
                    this.Opacity = 0.50;
                }
            }));
        }


        /// <summary>
        /// Parses both stored strings, then applies geometry, variable mapping and style mapping,
        /// binds the parameter, and only then checks access. OnLoadGalnera must follow
        /// ApplyVariableMapping, because it reads IsAccessApplied and the access variable that the
        /// mapping fills in.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            screenJumperSerializableVariable = (ScreenJumperSerializableVariable)Newtonsoft.Json.JsonConvert.DeserializeObject(VariableMappingString, typeof(ScreenJumperSerializableVariable));
            screenJumperSerializableStyle = (ScreenJumperSerializableStyle)Newtonsoft.Json.JsonConvert.DeserializeObject(StyleMappingString, typeof(ScreenJumperSerializableStyle));

            #region " Apply Deserialized values to Running Icon "

            _ScreenJumperGalneraParameter.BackgroundMappingEntity.SetHeightWidthLeftTopAngleToGalnera(ScreenHeightInUserControl, ScreenWidthInUserControl,
                screenJumperSerializableStyle.ScreenJumperParamHeight, screenJumperSerializableStyle.ScreenJumperParamWidth, screenJumperSerializableStyle.ScreenJumperParamLeft,
                screenJumperSerializableStyle.ScreenJumperParreamTop, screenJumperSerializableStyle.ScreenJumperParamAngle, _ScreenJumperGalneraParameter);
            _ScreenJumperGalneraParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Configured;
            ApplyVariableMapping();
            ApplyStyleMapping();
            this.DataContext = _ScreenJumperGalneraParameter;
            OnLoadGalnera();
            #endregion

        }

        /// <summary>
        /// Copies the border, background and font settings from the parsed style into the live
        /// parameter; the background image path is converted with GetCompiledScrPathForExecutor
        /// rather than copied directly.
        /// </summary>
        private void ApplyStyleMapping()
        {
            _ScreenJumperGalneraParameter.BorderMappingEntity.LineColor = screenJumperSerializableStyle.BorderMappingEntity.LineColor;
            _ScreenJumperGalneraParameter.BorderMappingEntity.LineWidth = screenJumperSerializableStyle.BorderMappingEntity.LineWidth;
            _ScreenJumperGalneraParameter.BorderMappingEntity.LineType = screenJumperSerializableStyle.BorderMappingEntity.LineType;

            _ScreenJumperGalneraParameter.BackgroundMappingEntity.FillType = screenJumperSerializableStyle.BackgroundMappingEntity.FillType;
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.ImageSizeType = screenJumperSerializableStyle.BackgroundMappingEntity.ImageSizeType;
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.BackgroundColor = screenJumperSerializableStyle.BackgroundMappingEntity.BackgroundColor;
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.ThumbType = screenJumperSerializableStyle.BackgroundMappingEntity.ThumbType;
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.Opacity = screenJumperSerializableStyle.BackgroundMappingEntity.Opacity;
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(screenJumperSerializableStyle.BackgroundMappingEntity.CompiledBackgroundImageFullPath);
            _ScreenJumperGalneraParameter.BackgroundMappingEntity.ImageAngle = screenJumperSerializableStyle.BackgroundMappingEntity.ImageAngle;

            // A stored opacity of exactly 0.0 is raised to 0.01 so the background never becomes
            // fully transparent; any other value is kept as it is.
            if (_ScreenJumperGalneraParameter.BackgroundMappingEntity.Opacity == 0.0d) { _ScreenJumperGalneraParameter.BackgroundMappingEntity.Opacity = 0.01d; }

            _ScreenJumperGalneraParameter.FontMappingEntity.HAlignment = screenJumperSerializableStyle.FontMappingEntity.HAlignment;
            _ScreenJumperGalneraParameter.FontMappingEntity.VAlignment = screenJumperSerializableStyle.FontMappingEntity.VAlignment;
            _ScreenJumperGalneraParameter.FontMappingEntity.TextFontSize = screenJumperSerializableStyle.FontMappingEntity.TextFontSize;
            _ScreenJumperGalneraParameter.FontMappingEntity.TextFontStyle = screenJumperSerializableStyle.FontMappingEntity.TextFontStyle;
            _ScreenJumperGalneraParameter.FontMappingEntity.TextFontType = screenJumperSerializableStyle.FontMappingEntity.TextFontType;
            _ScreenJumperGalneraParameter.FontMappingEntity.TextFontColor = screenJumperSerializableStyle.FontMappingEntity.TextFontColor;
        }

        /// <summary>
        /// Copies the jump type, the jump target (a fixed screen id, or a variable class and index)
        /// and the caption into the live parameter.
        /// </summary>
        private void ApplyVariableMapping()
        {
            _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType = screenJumperSerializableVariable.ScreenJumperDefinitionMapping.ScreenJumperType;
            if (screenJumperSerializableVariable.ScreenJumperType == ScreenJumperType.Static)
            {
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType = screenJumperSerializableVariable.ScreenJumperDefinitionMapping.ScreenJumperType;
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.JumpToScreenId = (long)screenJumperSerializableVariable.ScreenId;
            }
            else if (screenJumperSerializableVariable.ScreenJumperType == ScreenJumperType.Dynamic)
            {
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScreenJumperType = screenJumperSerializableVariable.ScreenJumperDefinitionMapping.ScreenJumperType;
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VariableClassType = screenJumperSerializableVariable.ScreenJumperVarMapping.VarClassType.Value;
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.Index = screenJumperSerializableVariable.ScreenJumperVarMapping.VarIndex;
            }

            _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.Caption = screenJumperSerializableVariable.Caption;
            // Access control is on only when a flag type was stored; in that case the access class
            // type and index are read as well, with the index cast to int.
            if (screenJumperSerializableVariable.ScreenJumperSerializableAccess.AccessOnFlagType != null)
            {
                _ScreenJumperGalneraParameter.AccessMappingEntity.IsAccessApplied = true;
                _ScreenJumperGalneraParameter.AccessMappingEntity.AllowAccessFlagType = screenJumperSerializableVariable.ScreenJumperSerializableAccess.AccessOnFlagType.Value;
                _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType = screenJumperSerializableVariable.ScreenJumperSerializableAccess.AccessClassType.Value;
                _ScreenJumperGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index = new int?((int)screenJumperSerializableVariable.ScreenJumperSerializableAccess.AccessIndex);
            }
            else
            {
                _ScreenJumperGalneraParameter.AccessMappingEntity.IsAccessApplied = false;
            }
        }

        /// <summary>
        /// Without access mapping, CanUserProvideInputToGalnera is left as it already was on the
        /// parameter, because no subscription is made.
        /// </summary>
        private void OnLoadGalnera()
        {
            if (_ScreenJumperGalneraParameter.AccessMappingEntity.IsAccessApplied)
            {
                SubscribeAccessVarValueChangedEvent();
            }
        }
        #endregion

        #region " IRunGalnera"
        /// <summary>
        /// Dispatcher.Invoke runs synchronously on the UI thread, so the style is applied before
        /// this method returns, whichever thread calls it.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                this.ApplyStyleMapping();
                this.DataContext = _ScreenJumperGalneraParameter;
            }));
        }

        /// <summary>
        /// Restores the caption from the parsed variable settings and rebinds, so the variable
        /// settings must already have been deserialized.
        /// </summary>
        public void ApplyDefaultTextToGalnera()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.Caption = screenJumperSerializableVariable.Caption;
                this.DataContext = _ScreenJumperGalneraParameter;
            }));
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the base class GetScreenID.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }
        #endregion
    }
}
