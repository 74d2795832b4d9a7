/*
 * Runs a saved on/off indicator on a live screen. Two JSON strings, one for the variable binding
 * and one for the style, are stored together with the screen size.
 * SetDeserializedParameterToRunGalnera then parses them, fills the shared
 * _IndicatorControlParameter with layout, captions, tooltip, border, font and both background
 * looks, makes it the DataContext and subscribes to the monitored variable. From then on every
 * value change copies one of the two saved background sets and a caption into the off-state
 * background entity, which all later updates write to. ApplyDefaultStyleToGalnera and
 * ApplyDefaultTextToGalnera re-apply style and caption from the current variable value on the UI
 * thread, and a handler on the executor UI controller keeps the tooltip flag and text current.
 */
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.PLVisualIcons.IndicatorControl.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ExecutorMediator;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.IndicatorBackgroundStateEntities;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using System.Windows.Threading;

namespace EVRELIO.PLVisualIcons.IndicatorControl.FendeTec.RunMode
{
    public class IndicatorRunGalnera : IndicatorUserControl, IRunGalnera
    {
        /// <summary>
        /// Both fields stay null until SetDeserializedParameterToRunGalnera parses the stored JSON.
        /// The value-change handler and both Perform methods read them without null checks, so none
        /// of those may run before loading.
        /// </summary>
        IndicatorSerializableStyle _indicatorSerializableStyle = null;
        IndicatorSerializableVariable _indicatorSerializableVariable = null;

        IndicatorBackgroundCommonEntity offStateIndicatorBackgroundCommonEntity = null;
        IndicatorBackgroundCommonEntity onStateIndicatorBackgroundCommonEntity = null;
        /// <summary>
        /// These two are captured at the end of SetvisualStyleEntitiesFromDeserializedParam.
        /// PerformBgStyleChanges puts them back on the parameter object before rewriting border and
        /// font values, which undoes any replacement of those entities made in between.
        /// </summary>
        BorderMappingEntity borderMapping = null;
        FontMappingEntity fontMapping = null;

        public IndicatorRunGalnera()
        {
            // The handler only touches VariableMappingEntity, whose class type and index are
            // filled during loading. A language change that arrives before loading builds the
            // tooltip from whatever values that entity holds at that moment.
            ExecutorUIController.Instance.SubscribeWhileLoaded(this, Instance_PropertyChanged);
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        protected void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only two property names are acted on; every other change from the controller is
            // ignored.
            switch (e.PropertyName)
            {
                case ExecutorConstants.ISTOOLTIPENABLE:
                    {
                        // The new flag is read back from the controller itself, since the event
                        // arguments carry only the property name.
                        var isToolTipEnable = ExecutorUIController.Instance.IsToolTipEnable;
                        _IndicatorControlParameter.VariableMappingEntity.IsToolTipEnable = isToolTipEnable;
                        break;
                    }
                case ExecutorConstants.MULTLINGUALCOMPONENT:
                    {
                        // The tooltip is rebuilt with the same call used at load time, from the
                        // class type and index as strings, so it follows the current language.
                        _IndicatorControlParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_IndicatorControlParameter.VariableMappingEntity.VariableClassType.ToString(), _IndicatorControlParameter.VariableMappingEntity.Index.ToString());
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            // Only stores the text; parsing waits for SetDeserializedParameterToRunGalnera, so both
            // setters must be called first.
            VariableMappingString = variableMappingParamStr;
        }

        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            StyleMappingString = styleMappingParamStr;
            // The screen size kept here is passed with the saved geometry when the layout is
            // applied during loading.
            ScreenHeightInUserControl = screenHeight;
            ScreenWidthInUserControl = screenWidth;
        }

        public void SetDeserializedParameterToRunGalnera()
        {
            // Malformed JSON makes the deserializer throw here, and the layout, styles,
            // DataContext and subscription that follow are then never set up.
            _indicatorSerializableVariable = (IndicatorSerializableVariable)JsonConvert.DeserializeObject(VariableMappingString, typeof(IndicatorSerializableVariable));
            _indicatorSerializableStyle = (IndicatorSerializableStyle)JsonConvert.DeserializeObject(StyleMappingString, typeof(IndicatorSerializableStyle));

            // Height, width, left, top and angle come from the saved style together with the
            // stored screen size. They are applied through the off-state entity, which also
            // receives the whole parameter object.
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.SetHeightWidthLeftTopAngleToGalnera(ScreenHeightInUserControl, ScreenWidthInUserControl,
                                        _indicatorSerializableStyle.IndicatorControlHeight, _indicatorSerializableStyle.IndicatorControlWidth,
                                        _indicatorSerializableStyle.IndicatorControlLeft, _indicatorSerializableStyle.IndicatorControlTop,
                                        _indicatorSerializableStyle.IndicatorControlAngle, _IndicatorControlParameter);

            _IndicatorControlParameter.GalneraEditState = GalneraEditStates.Others;            
            // The order matters: the class type and index must be set before
            // SyncVariableValueChange looks the variable up, and the styles must be in place
            // before the first value change applies one of them.
            SetModelConnEntityFromDeserializedParam();
            SetvisualStyleEntitiesFromDeserializedParam();
            DataContext = _IndicatorControlParameter;
            // Subscribing comes last, so a value change can only arrive once both parsed objects
            // and the DataContext exist.
            SyncVariableValueChange();
        }

        private void SyncVariableValueChange()
        {
            var varclass = _IndicatorControlParameter.VariableMappingEntity.VariableClassType.ToString();
            // A null index becomes 0 for the lookup, so an unset index binds to the variable at
            // index 0 of that class.
            var varIndex = _IndicatorControlParameter.VariableMappingEntity.Index.GetValueOrDefault();
            var variable = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(varclass, varIndex);
            // Each call adds one more subscription; calling SetDeserializedParameterToRunGalnera
            // twice makes the handler run twice for every change.
            variable?.SubscribeValueChangedEvent(Variable_PropertyChanged);
        }

        private void Variable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This is an exact, case-sensitive string comparison. A value equal to VARONSTRING
            // applies the off-state serialized look and OffCaption; any other value, including one
            // that matches neither constant, applies the on-state look and OnCaption.
            if ((sender as VariableMonitorInfo).Value == ExecutorConstants.VARONSTRING)
            {
                ApplyBgStyleServiceToGalnera(_indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OffCaption;
                return;
            }
            ApplyBgStyleServiceToGalnera(_indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OnCaption;
        }

        private void SetModelConnEntityFromDeserializedParam()
        {
            _IndicatorControlParameter.VariableMappingEntity.VariableClassType = _indicatorSerializableVariable.IndicatorSerializableVariableMapping.VarClassType;
            _IndicatorControlParameter.VariableMappingEntity.Index = _indicatorSerializableVariable.IndicatorSerializableVariableMapping.VarIndex;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OffCaption;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OnCaption;
            // Index.ToString() on an unset nullable index gives an empty string here, while the
            // variable lookup treats the same index as 0.
            _IndicatorControlParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_IndicatorControlParameter.VariableMappingEntity.VariableClassType.ToString(), _IndicatorControlParameter.VariableMappingEntity.Index.ToString());
        }

        private void SetvisualStyleEntitiesFromDeserializedParam()
        {
            //OffSwitch Background
            _IndicatorControlParameter.BorderMappingEntity.LineColor = _indicatorSerializableStyle.BorderMappingEntity.LineColor;
            _IndicatorControlParameter.BorderMappingEntity.LineWidth = _indicatorSerializableStyle.BorderMappingEntity.LineWidth;
            _IndicatorControlParameter.BorderMappingEntity.LineType = _indicatorSerializableStyle.BorderMappingEntity.LineType;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType = _indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = _indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.Opacity;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundColor = _indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FontColor = _indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FontColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(_indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath);

            // Only an opacity of exactly 0 is changed. It is raised to 0.01 and the whole canvas
            // stops taking hit tests; for example, 0.005 is left as it is. Nothing in this class
            // turns hit testing back on.
            if (_IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity == 0)
            {
                CanvasIndicatorControl.IsHitTestVisible = false;
                _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = 0.01;
            }

            //OnSwitch Background
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FillType = _indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity = _indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.Opacity;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundColor = _indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.FontColor = _indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FontColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(_indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath);

            // The on-state look gets the same treatment, so a zero opacity in either state
            // disables hit testing for the entire control.
            if (_IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity == 0)
            {
                CanvasIndicatorControl.IsHitTestVisible = false;
                _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Opacity = 0.01;
            }

            //Font
            _IndicatorControlParameter.FontMappingEntity.HAlignment = _indicatorSerializableStyle.FontMappingEntity.HAlignment;
            _IndicatorControlParameter.FontMappingEntity.VAlignment = _indicatorSerializableStyle.FontMappingEntity.VAlignment;
            _IndicatorControlParameter.FontMappingEntity.TextFontSize = _indicatorSerializableStyle.FontMappingEntity.TextFontSize;
            _IndicatorControlParameter.FontMappingEntity.TextFontStyle = _indicatorSerializableStyle.FontMappingEntity.TextFontStyle;
            _IndicatorControlParameter.FontMappingEntity.TextFontType = _indicatorSerializableStyle.FontMappingEntity.TextFontType;

            // The references are captured only after every value has been copied in, so they point
            // at the fully loaded entities.
            offStateIndicatorBackgroundCommonEntity = _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity;
            onStateIndicatorBackgroundCommonEntity = _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity;
            borderMapping = _IndicatorControlParameter.BorderMappingEntity;
            fontMapping = _IndicatorControlParameter.FontMappingEntity;

        }

        private object ConvertToType(string value, Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromString(value);
        }

        /// <Remark>
        /// This method will be executed in a new thread, so all the UIControl that need to be accessed must be in its own thread
        /// </Remark>
        public void ApplyDefaultStyleToGalnera()
        {
            // 在UI线程上设置BackGroundColor Property的值（需要使用Dispatcher来保证这点）
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(PerformBgStyleChanges));
        }

        /// <Remark>
        /// This method will be executed in a new thread, so all the UIControl that need to be accessed must be in its own thread
        /// </Remark>
        public void ApplyDefaultTextToGalnera()
        {
            // Dispatcher.Invoke blocks the calling thread until PerformDefaultTextChanges has
            // finished on the UI thread.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(PerformDefaultTextChanges));
        }

        /// <summary>
        /// Applies the bg style service to galnera.
        /// </summary>
        /// <param name="bgSerializableEntities">The indicator bg serializable entities.</param>
        private void ApplyBgStyleServiceToGalnera(IndicatorBgSerializableEntities bgSerializableEntities)
        {
            // Whichever saved set is passed in, the values are always written into the off-state
            // entity; the on-state entity keeps its loaded values and is not changed here.
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FillType = bgSerializableEntities.FillType;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = bgSerializableEntities.Opacity;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundColor = bgSerializableEntities.BgColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.FontColor = bgSerializableEntities.FontColor;
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(bgSerializableEntities.BgImageFullPath);
            
            // The same zero-opacity rule as at load time applies, so switching to a transparent
            // look during run time also disables hit testing on the canvas.
            if (_IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity == 0)
            {
                CanvasIndicatorControl.IsHitTestVisible = false;
                _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Opacity = 0.01;
            }
        }

        /// <summary>
        /// The explicit interface member simply forwards to the base class implementation.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        /// <summary>
        /// Performs the style changes.
        /// </summary>
        private void PerformBgStyleChanges()
        {
            _IndicatorControlParameter.BorderMappingEntity = borderMapping;
            _IndicatorControlParameter.FontMappingEntity = fontMapping;
            // The variable is looked up again on each call instead of reusing the subscription,
            // with a null index read as 0 as before.
            var variable = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_IndicatorControlParameter.VariableMappingEntity.VariableClassType.ToString(), _IndicatorControlParameter.VariableMappingEntity.Index.GetValueOrDefault());
            // If the variable is not found, the background is left as it was, but the border and
            // font are still reset below.
            if (variable != null)
            {
                // Here the test is against VAROFFSTRING: that value applies the on-state set, and
                // every other value, even one matching neither constant, applies the off-state
                // set.
                if (variable.Value == ExecutorConstants.VAROFFSTRING)
                {
                    ApplyBgStyleServiceToGalnera(_indicatorSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
                }
                else
                {
                    ApplyBgStyleServiceToGalnera(_indicatorSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                }
            }


            // Border and font values are copied again from the saved style into the entities
            // restored above, so any run-time changes to them are overwritten.
            _IndicatorControlParameter.BorderMappingEntity.LineColor = _indicatorSerializableStyle.BorderMappingEntity.LineColor;
            _IndicatorControlParameter.BorderMappingEntity.LineWidth = _indicatorSerializableStyle.BorderMappingEntity.LineWidth;
            _IndicatorControlParameter.BorderMappingEntity.LineType = _indicatorSerializableStyle.BorderMappingEntity.LineType;
            //Font
            _IndicatorControlParameter.FontMappingEntity.HAlignment = _indicatorSerializableStyle.FontMappingEntity.HAlignment;
            _IndicatorControlParameter.FontMappingEntity.VAlignment = _indicatorSerializableStyle.FontMappingEntity.VAlignment;
            _IndicatorControlParameter.FontMappingEntity.TextFontSize = _indicatorSerializableStyle.FontMappingEntity.TextFontSize;
            _IndicatorControlParameter.FontMappingEntity.TextFontStyle = _indicatorSerializableStyle.FontMappingEntity.TextFontStyle;
            _IndicatorControlParameter.FontMappingEntity.TextFontType = _indicatorSerializableStyle.FontMappingEntity.TextFontType;
            // The same parameter object is assigned again as the DataContext once all values have
            // been written.
            DataContext = _IndicatorControlParameter;
        }

        /// <summary>
        /// Performs the default text changes.
        /// </summary>
        private void PerformDefaultTextChanges()
        {
            var variable = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_IndicatorControlParameter.VariableMappingEntity.VariableClassType.ToString(), _IndicatorControlParameter.VariableMappingEntity.Index.GetValueOrDefault());
            // A variable that is not found leaves the caption unchanged, but the DataContext is
            // still assigned below.
            if (variable != null)
            {
                // The same rule as the value-change handler applies: VARONSTRING shows OffCaption,
                // and any other value shows OnCaption, always written to the off-state entity.
                if (variable.Value == ExecutorConstants.VARONSTRING)
                {
                    _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OffCaption;
                }
                else
                {
                    _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Caption = _indicatorSerializableVariable.OnCaption;
                }
            }
            DataContext = _IndicatorControlParameter;
        }
    }
}
