/*
 * Run-mode date/time galnera that rebuilds its display parameters from compiled JSON strings. The
 * host first stores the style string with the screen size, and the variable string, through the
 * two setters. It then calls SetDeserializedParameterToRunGalnera, which deserializes both
 * strings, scales position and size to the screen, applies border, font and background, sets the
 * caption and wires access control. Access control ties user input to a monitored variable: the
 * control listens for that variable's changes and re-evaluates on the UI dispatcher whether input
 * is allowed. The ApplyDefault methods reapply the style or caption from the objects already
 * deserialized.
 */
using System;
using System.ComponentModel;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.PLVisualIcons.DateTime.Common;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using Newtonsoft.Json;

namespace EVRELIO.PLVisualIcons.DateTime.FendeTec.RunMode
{
    /// <summary>
    /// Run mode date/time galnera: reads back the compiled style and variable JSON.
    /// </summary>
    public class DateTimeRunGalnera : DateTimeUserControl, IRunGalnera, IGalnera
    {
        /// <summary>
        /// Filled only by SetDeserializedParameterToRunGalnera. ApplyStyle,
        /// ApplyDefaultStyleToGalnera and ApplyDefaultTextToGalnera read these objects, so they
        /// need that call first.
        /// </summary>
        private DateTimeSerializableStyle _DateTimeSerializableStyle;
        private DateTimeSerializableVariable _DateTimeSerializableVariable;

        /// <summary>
        /// The screen size is kept for SetDeserializedParameterToRunGalnera, which multiplies the
        /// stored fractions by it; nothing is parsed here.
        /// </summary>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }

        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            this.VariableMappingString = variableMappingParamStr;
        }

        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
            //No trigger mapping for this galnera.
        }

        public void SetDeserializedParameterToRunGalnera()
        {
            this._DateTimeSerializableStyle = JsonConvert.DeserializeObject<DateTimeSerializableStyle>(this.StyleMappingString);
            this._DateTimeSerializableVariable = JsonConvert.DeserializeObject<DateTimeSerializableVariable>(this.VariableMappingString);

            // Style values are fractions of the screen. Height and top scale by screen height, and
            // width and left by screen width; for example, DateTimeParamHeight 0.05 on a 1080-high
            // screen gives 54. Angle is used unscaled.
            this._DateTimeGalneraParameter.Height = this._DateTimeSerializableStyle.DateTimeParamHeight * this.ScreenHeightInUserControl;
            this._DateTimeGalneraParameter.Width = this._DateTimeSerializableStyle.DateTimeParamWidth * this.ScreenWidthInUserControl;
            this._DateTimeGalneraParameter.Top = this._DateTimeSerializableStyle.DateTimeParreamTop * this.ScreenHeightInUserControl;
            this._DateTimeGalneraParameter.Left = this._DateTimeSerializableStyle.DateTimeParamLeft * this.ScreenWidthInUserControl;
            this._DateTimeGalneraParameter.Angle = this._DateTimeSerializableStyle.DateTimeParamAngle;
            this._DateTimeGalneraParameter.GalneraEditState = GalneraEditStates.Edit;

            this.ApplyStyle();
            this._DateTimeGalneraParameter.DateTimeDefinitionMapping.Caption = this._DateTimeSerializableVariable.Caption;

            var access = this._DateTimeSerializableVariable.DateTimeSerializableAccess;
            // A null AccessOnFlagType means there is no access rule, so IsAccessApplied is false
            // and no variable is subscribed. Otherwise class type and index are read with .Value,
            // so they must be present whenever the flag is.
            this._DateTimeGalneraParameter.AccessMappingEntity.IsAccessApplied = access.AccessOnFlagType != null;
            if (access.AccessOnFlagType != null)
            {
                this._DateTimeGalneraParameter.AccessMappingEntity.AllowAccessFlagType = access.AccessOnFlagType.Value;
                this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType = access.AccessClassType.Value;
                this._DateTimeGalneraParameter.AccessMappingEntity.VariableMappingEntity.Index = access.AccessIndex.Value;
                // The variable is looked up by the class type's enum name and the index. If none
                // is found, the rule is recorded but CanUserProvideInputToGalnera is not set here.
                VariableMonitorInfo monitoringVarInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(access.AccessClassType.Value.ToString(), access.AccessIndex.Value);
                if (monitoringVarInfo != null)
                {
                    // Seeds the access state from the current value before subscribing, so input
                    // rights hold before the first change arrives.
                    this.UpdateAccess(monitoringVarInfo.Value);
                    monitoringVarInfo.SubscribeValueChangedEvent(new PropertyChangedEventHandler(this.AccessVariableValueChanged));
                }
            }

            this.DataContext = this._DateTimeGalneraParameter;
        }

        private void ApplyStyle()
        {
            this._DateTimeGalneraParameter.BorderMappingEntity = this._DateTimeSerializableStyle.BorderMappingEntity ?? this._DateTimeGalneraParameter.BorderMappingEntity;
            this._DateTimeGalneraParameter.FontMappingEntity = this._DateTimeSerializableStyle.FontMappingEntity ?? this._DateTimeGalneraParameter.FontMappingEntity;
            if (this._DateTimeSerializableStyle.BackgroundMappingEntity != null)
            {
                this._DateTimeGalneraParameter.BackgroundMappingEntity = this._DateTimeSerializableStyle.BackgroundMappingEntity;
                // The compiled image path stored in the style is turned into the path the executor
                // uses and written as BackgroundImageFullPath.
                this._DateTimeGalneraParameter.BackgroundMappingEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(this._DateTimeSerializableStyle.BackgroundMappingEntity.CompiledBackgroundImageFullPath);
            }
        }

        private void UpdateAccess(string value)
        {
            // Input is allowed only when the variable's value equals the flag name, ignoring case;
            // for example, flag On and value "on" gives true. A null value gives false.
            this._DateTimeGalneraParameter.AccessMappingEntity.CanUserProvideInputToGalnera =
                value != null && value.ToLower().Equals(this._DateTimeGalneraParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower());
        }

        private void AccessVariableValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // The value is read on the thread raising the event, then UpdateAccess is queued
            // asynchronously on the control's dispatcher, so the bound parameter is changed on the
            // UI thread.
            string value = (sender as VariableMonitorInfo)?.Value;
            base.Dispatcher.BeginInvoke((Action)(() => this.UpdateAccess(value)));
        }

        public void ApplyDefaultStyleToGalnera()
        {
            this.ApplyStyle();
            this.DataContext = this._DateTimeGalneraParameter;
        }

        public void ApplyDefaultTextToGalnera()
        {
            this._DateTimeGalneraParameter.DateTimeDefinitionMapping.Caption = this._DateTimeSerializableVariable.Caption;
            this.DataContext = this._DateTimeGalneraParameter;
        }

        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }
    }
}
