/*
 * Drives a run-mode control that, when clicked, writes a value into a mapped left-hand variable
 * and shows a pressed look until the button is released. Setup goes through the SetCompiled
 * methods, which store the style JSON, the variable JSON and the screen size.
 * SetDeserializedParameterToRunGalnera then deserializes them into _AssignParameter, the shared
 * model that every handler reads and that is bound as DataContext. When access is mapped, a
 * monitored variable decides whether input is allowed, and its changes update
 * CanUserProvideInputToGalnera and the control's opacity. The mouse handlers use that flag to pick
 * the cursor, send the update request and swap the displayed background between the serialized on
 * and off looks.
 */
using EVRELIO.EXECUTOR.PL.Controls;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.PLVisualIcons.AssignControl.Common.AssignSerializableEntities;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace EVRELIO.PLVisualIcons.AssignControl.FendeTec.RunMode
{
    /// <summary>
    /// Run mode assign galnera
    /// </summary>
    public class AssignRunGalnera : AssignUserControl, IRunGalnera, IGalnera
    {
        #region Declarations

        /// <summary>
        /// Serializable entity for style param mapping
        /// </summary>
        private AssignSerializableStyle _AssignSerializableStyle;

        /// <summary>
        /// Serializable entity for background param mapping
        /// </summary>
        private AssignSerializableBase _AssignSerializableBase;

        /// <summary>
        /// Border Mapping Entity
        /// </summary>
        private BorderMappingEntity _BorderMappingEntity;

        /// <summary>
        /// Font Mapping Entity
        /// </summary>
        private FontMappingEntity _FontMappingEntity;

        /// <summary>
        /// Hold L Button Flag
        /// </summary>
        private bool _IsLeftButtonDown = false;
        #endregion

        #region Constructor
        /// <summary>
        /// Wires the four mouse handlers on contentControl. Together they form a press/release
        /// cycle: button down writes the value and shows the on look, while button up, or leaving
        /// with the button held, restores the off look.
        /// </summary>
        public AssignRunGalnera()
        {
            this.contentControl.MouseLeftButtonDown += new MouseButtonEventHandler(this.contentControl_MouseLeftButtonDown);
            this.contentControl.MouseLeftButtonUp += new MouseButtonEventHandler(this.contentControl_MouseLeftButtonUp);
            this.contentControl.MouseLeave += new MouseEventHandler(this.contentControl_MouseLeave);
            this.contentControl.MouseEnter += new MouseEventHandler(this.contentControl_MouseEnter);
        }
         
        /// <summary>
        /// Mouse button enter event to set mouse pointer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cursor only reflects the access flag here; the actual blocking of input happens
            // in the button-down handler, which checks the same flag again.
            if (this._AssignParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                this.contentControl.Cursor = Cursors.Hand;
            }
            else
            {
                this.contentControl.Cursor = Cursors.No;
            }
        } 

        /// <summary>
        /// Mouse pointer leave event handler to set mouse pointer icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the off look only when a press began on this control (_IsLeftButtonDown)
            // and the button is still held. Leaving without a press, or after release, changes
            // nothing. The flag is not cleared here, so a later button up still runs the restore
            // and clears it.
            if (e.LeftButton == MouseButtonState.Pressed && _IsLeftButtonDown == true)
            {
                this.SetMousePointer();
            }
        }
        /// <summary>
        /// Mouse button up event to set mouse pointer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Restores the off look before clearing the press flag. This runs on every release
            // over the control, even when no value was written.
            this.SetMousePointer();
            this._IsLeftButtonDown = false;
        }

        /// <summary>
        /// To set mouse pointer
        /// </summary>
        private void SetMousePointer()
        {
            // When input is allowed, copies the serialized off-state background back into the
            // displayed off-state entity and puts back OffCaption. This undoes the swap to the on
            // look made on button down.
            if (this._AssignParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                this.SetOFFStateBackgroundEntity(_AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities);
                this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OffCaption;
            }
            else
            {
                // When input is not allowed, no swap happened on button down, so only the cursor
                // is reset.
                this.contentControl.Cursor = Cursors.No;
            }
            // Reassigns the same model as DataContext after its entity properties were changed in
            // place.
            DataContext = _AssignParameter;
        }

        /// <summary>
        /// Mouse button down event to update variable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // All value writing is gated by the access flag. When access is not mapped, the flag
            // keeps whatever value the model holds, because no access variable is ever read.
            if (this._AssignParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                this.contentControl.Cursor = Cursors.Hand;
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    string modifiedValue = string.Empty;
                    // Proceeds when the mapping is a direct value, or when the left and right
                    // class types are compatible according to CheckLeftAndRightVariableClassType.
                    // Otherwise a mismatch message is shown and nothing is written.
                    if ((this._AssignSerializableBase.VariableTypes == FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities.VariableTypes.DirectValue) || CheckLeftAndRightVariableClassType())
                    {
                        // For one-to-one mappings the value is the right variable's current value,
                        // read at click time. If the right variable is not found, modifiedValue
                        // stays empty. A missing index falls back to 0 through GetValueOrDefault.
                        if (this._AssignSerializableBase.VariableTypes == FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities.VariableTypes.OneToOneResToLocal || this._AssignSerializableBase.VariableTypes == FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities.VariableTypes.OneToOneLocalToLocal)
                        {
                            VariableMonitorInfo rightVariableInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(this._AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassType.ToString(), this._AssignParameter.AssignMappingEntity.RightVariableMappingEntity.Index.GetValueOrDefault());
                            if (rightVariableInfo != null)
                            {
                                modifiedValue = rightVariableInfo.Value;
                            }
                        }
                        else if (this._AssignSerializableBase.VariableTypes == FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities.VariableTypes.DirectValue)
                        {
                            // A direct value is the text stored in the mapping, taken from the
                            // deserialized variable JSON.
                            modifiedValue = this._AssignParameter.AssignMappingEntity.DirectValue;
                        }

                        // For a TP_INT target the text is parsed as a double and truncated toward
                        // zero. For example, "12.7" becomes "12" and "-3.9" becomes "-3". Text
                        // that does not parse, or whose truncated value does not fit an int, is
                        // sent unchanged.
                        if (this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.VariableClassType == ClassType.TP_INT)
                        {
                            int parsedIntValue = 0;
                            double parsedDoubleValue = 0;
                            if (double.TryParse(modifiedValue, out parsedDoubleValue) && int.TryParse(Math.Truncate(parsedDoubleValue * (1 / 1)).ToString(), out parsedIntValue))
                            {
                                modifiedValue = parsedIntValue.ToString();
                            }
                        }

                        // Sends the update for the left variable by class name and index, with 0
                        // for a missing index. Any other variable type that passes the class check
                        // sends an empty string, because neither branch above set a value.
                        this.RaiseVariableValueUpdateRequestEvent(this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.VariableClassType.ToString(), this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.Index.GetValueOrDefault(), modifiedValue, false);

                        // Shows the pressed look by writing the on-state background and OnCaption
                        // into the off-state entity, which is the one that is displayed.
                        // SetMousePointer reverses this on release or on leave.
                        this.SetOFFStateBackgroundEntity(_AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities);
                        this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OnCaption;
                    }
                    else
                    {
                        ExecutorMessageBox.ShowMessage(LocalizationManager.GetString("Msg_ClassType_Format_Mismatch"), LocalizationManager.GetString("Title_ClassType_Format_Mismatch"), MessageBoxButtons.OK, EXECUTOR.PL.Controls.MessageBoxImage.Information, Application.Current.MainWindow, DefaultMessageBoxButton.OK);
                    }
                }
            }
            else
            {
                this.contentControl.Cursor = Cursors.No;
            }
            // Set even when input was refused or a mismatch message was shown, so release and
            // leave still run SetMousePointer.
            this._IsLeftButtonDown = true;
            // Leaves the event unhandled so it keeps routing to other handlers.
            e.Handled = false;
        }
        #endregion
        /// <summary>
        /// Decides whether a right variable's class can feed the left variable's class. Boolean
        /// accepts Boolean or Digital. Integer and Real accept Integer, Real, DINT, REAL and
        /// DINT_REAL. String accepts String, Alpha, STRING, SIMATIC_STRING and SIMATIC_WSTRING. Any
        /// other left class, TP_INT included, falls to default and returns false. Such a class
        /// therefore only passes the caller's test through the DirectValue branch.
        /// </summary>
        private bool CheckLeftAndRightVariableClassType()
        {
            bool matchFound = false;
            var leftVariableClass = this._AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.VariableClassType;
            var rightVariableClass = this._AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassType;

            switch (leftVariableClass)
            {
                case ClassType.Boolean://For boolean
                    if (rightVariableClass == ClassType.Boolean || rightVariableClass == ClassType.Digital)
                    {
                        matchFound = true;
                    }
                    break;
                case ClassType.Integer://For Real and Interger
                case ClassType.Real:
                    if (rightVariableClass == ClassType.Integer || rightVariableClass == ClassType.Real || rightVariableClass == ClassType.DINT || rightVariableClass == ClassType.REAL || rightVariableClass == ClassType.DINT_REAL)
                    {
                        matchFound = true;
                    }
                    break;
                case ClassType.String://For String
                    if (rightVariableClass == ClassType.String || rightVariableClass == ClassType.Alpha || rightVariableClass == ClassType.STRING || rightVariableClass == ClassType.SIMATIC_STRING || rightVariableClass == ClassType.SIMATIC_WSTRING)
                    {
                        matchFound = true;
                    }
                    break;
                default:
                    matchFound = false;
                    break;
            }

            return matchFound;
        }
        /// <summary>
        /// Set trigger mapping parameter string a assignControl property
        /// </summary>
        /// <param name="triggerMappingParamStr"></param>
        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
            // Only stores the string. It is parsed later by SetDeserializedParameterToRunGalnera,
            // so this must be called first.
            this.TriggerMappingString = triggerMappingParamStr;
        }

        /// <summary>
        /// Set Variable mapping parameter string to assignControl property
        /// </summary>
        /// <param name="variableMappingParamStr"></param>
        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            // Stored for SetDeserializedParameterToRunGalnera, which deserializes it into
            // AssignSerializableBase. It must be set before that call.
            this.VariableMappingString = variableMappingParamStr;
        }

        /// <summary>
        /// Set style mapping parameter string to assignControl property
        /// </summary>
        /// <param name="styleMappingParamStr"></param>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            // Stores the style JSON together with the screen size that is used later to place and
            // scale the control during deserialization.
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }

        /// <summary>
        /// To Subscribe variable monitoring event for access variable
        /// </summary>
        public void SubscribeAccessVarValueChangedEvent()
        {
            // Reads the access variable once to set the input flag. The match ignores case and
            // compares the variable's text with the enum name of AllowAccessFlagType, so a value
            // "true" matches a flag named True. If the variable is not found, the flag is left as
            // it was and no change handler is attached.
            VariableMonitorInfo monitoringVarInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(this._AssignParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), this._AssignParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (monitoringVarInfo != null)
            {
                this._AssignParameter.AccessMappingEntity.CanUserProvideInputToGalnera = (monitoringVarInfo.Value.ToLower().Equals(this._AssignParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower()));
                monitoringVarInfo.SubscribeValueChangedEvent(new PropertyChangedEventHandler(AccessVariableValueChanged));
            }
            // Opacity comes from a second read of the access variable. If the variable is missing,
            // the control is dimmed to 0.5.
            if (EvaluateAccessCondition())
            {
                this.contentControl.Opacity = 1;
            }
            else
            {
                this.contentControl.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Recomputes the access condition from the variable's current value, using the same
        /// case-insensitive name comparison as above. It returns false when the variable cannot be
        /// found.
        /// </summary>
        private bool EvaluateAccessCondition()
        {
            bool flag = false;
            VariableMonitorInfo monitoringVarInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(this._AssignParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), this._AssignParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (monitoringVarInfo != null)
            {
                flag = (monitoringVarInfo.Value.ToLower().Equals(this._AssignParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower()));
            }
            return flag;
        }
        /// <summary>
        /// Mapped variable's value changed event
        /// Updates opacity of UI if access condition is mapped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccessVariableValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // The condition is evaluated on the notifying thread. Only the opacity and flag
            // updates are queued to the UI thread, without waiting for them.
            bool argResult = EvaluateAccessCondition();
            base.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (argResult)
                {
                    this.contentControl.Opacity = 1;
                }
                else
                {
                    this.contentControl.Opacity = 0.5;
                }
                // The flag is set inside the dispatcher callback, so the mouse handlers, which run
                // on the UI thread, see it change in order with the opacity.
                this._AssignParameter.AccessMappingEntity.CanUserProvideInputToGalnera = argResult;
            }));
        }

        /// <summary>
        /// To Set DeSerialized Parameter
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            // Deserialize the serialized style parameter
            this._AssignSerializableStyle = (AssignSerializableStyle)Newtonsoft.Json.JsonConvert.DeserializeObject(this.StyleMappingString, typeof(AssignSerializableStyle));
            // Both strings must already be set through SetCompiledStyleParamString and
            // SetCompiledVariableParamString. Every later step reads these two deserialized
            // objects, and the mouse handlers read them too.
            this._AssignSerializableBase = (AssignSerializableBase)Newtonsoft.Json.JsonConvert.DeserializeObject(this.VariableMappingString, typeof(AssignSerializableBase));

            //Set the height, width, left, top and the angle properties of the galnera to the galneraModel
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.SetHeightWidthLeftTopAngleToGalnera(this.ScreenHeightInUserControl, this.ScreenWidthInUserControl, this._AssignSerializableStyle.AssignParamHeight, this._AssignSerializableStyle.AssignParamWidth, this._AssignSerializableStyle.AssignParamLeft, this._AssignSerializableStyle.AssignParamTop,
                this._AssignSerializableStyle.AssignParamAngle, this._AssignParameter);
            // Position and size are derived from the stored screen size and the serialized
            // geometry before the mappings are filled in.
            this._AssignParameter.GalneraEditState = GalneraEditStates.Edit;

            // Must run before SubscribeMappedVariableValueChangedEvent, because it sets
            // IsAccessApplied and the access variable's class and index.
            this.InitVariableMapping();

            this.InitStyleMapping();

            //Set Data Context
            DataContext = this._AssignParameter;

            // Subscribes last, so the opacity and flag it sets land on a model that is already
            // fully initialized and bound.
            this.SubscribeMappedVariableValueChangedEvent();
        }

        private void SubscribeMappedVariableValueChangedEvent()
        {
            // Monitoring happens only when the variable JSON carried an access flag. Otherwise
            // CanUserProvideInputToGalnera is never set from a variable.
            if (this._AssignParameter.AccessMappingEntity.IsAccessApplied)//function level
            {
                this.SubscribeAccessVarValueChangedEvent();
            }
        }

        /// <summary>
        /// To initialize style parameters during loading of galnera in Run mode
        /// </summary>
        private void InitStyleMapping()
        {
            // Copies the serialized border, both background states, the font and both captions
            // into the bound model, field by field.
            this._AssignParameter.BorderMappingEntity.LineColor = this._AssignSerializableStyle.BorderMappingEntity.LineColor;
            this._AssignParameter.BorderMappingEntity.LineWidth = this._AssignSerializableStyle.BorderMappingEntity.LineWidth;
            this._AssignParameter.BorderMappingEntity.LineType = this._AssignSerializableStyle.BorderMappingEntity.LineType;

            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType = this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.FillType;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity = this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.Opacity;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundColor = this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.BgColor;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FontColor = this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.FontColor;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath);
            // A background opacity of exactly 0 is raised to 0.01, so the stored opacity is never
            // fully zero. The same rule is applied to the on state and in
            // SetOFFStateBackgroundEntity.
            if (this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity == 0.0)
            {
                this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity = 0.01;
            }

            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType = this._AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.FillType;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Opacity = this._AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.Opacity;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundColor = this._AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.BgColor;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FontColor = this._AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.FontColor;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(this._AssignSerializableStyle.AssignBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath);
            if (this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Opacity == 0.0)
            {
                this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Opacity = 0.01;
            }

            this._AssignParameter.FontMappingEntity.HAlignment = this._AssignSerializableStyle.FontMappingEntity.HAlignment;
            this._AssignParameter.FontMappingEntity.VAlignment = this._AssignSerializableStyle.FontMappingEntity.VAlignment;
            this._AssignParameter.FontMappingEntity.TextFontSize = this._AssignSerializableStyle.FontMappingEntity.TextFontSize;
            this._AssignParameter.FontMappingEntity.TextFontStyle = this._AssignSerializableStyle.FontMappingEntity.TextFontStyle;
            this._AssignParameter.FontMappingEntity.TextFontType = this._AssignSerializableStyle.FontMappingEntity.TextFontType;
            this._AssignParameter.FontMappingEntity.TextFontColor = this._AssignSerializableStyle.FontMappingEntity.TextFontColor;


            // Off and on captions are stored separately. The button-down handler later puts
            // OnCaption into the off-state caption while pressed.
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OffCaption;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OnCaption;

            // Keeps references to the model's font and border entities, not copies, so they follow
            // any later changes to those same objects.
            this._FontMappingEntity = this._AssignParameter.FontMappingEntity;
            this._BorderMappingEntity = this._AssignParameter.BorderMappingEntity;
        }

        /// <summary>
        /// Init Variable Mapping
        /// </summary>
        private void InitVariableMapping()
        {
            // Builds a fresh mapping that replaces the model's previous one, taking the left and
            // right variable index and class, and the direct value, from the deserialized JSON.
            AssignMappingEntity assingMappingEntity = new AssignMappingEntity();

            //Parse the string into the variable mapping object and set to the galneraModel
            assingMappingEntity.LeftVariableMappingEntity.Index = this._AssignSerializableBase.AssignVarSerializable.AssignSerializableLeftVariableMapping.VarIndex;
            assingMappingEntity.LeftVariableMappingEntity.VariableClassType = this._AssignSerializableBase.AssignVarSerializable.AssignSerializableLeftVariableMapping.VarClassType;

            assingMappingEntity.RightVariableMappingEntity.Index = this._AssignSerializableBase.AssignVarSerializable.AssignSerializableRightVariableMapping.VarIndex;
            assingMappingEntity.RightVariableMappingEntity.VariableClassType = this._AssignSerializableBase.AssignVarSerializable.AssignSerializableRightVariableMapping.VarClassType;

            assingMappingEntity.DirectValue = this._AssignSerializableBase.AssignVarSerializable.DirectValue;

            this._AssignParameter.AssignMappingEntity = assingMappingEntity;

            // A non-null AccessOnFlagType marks access as applied. The access class type and index
            // must then also be present, since reading .Value on an empty nullable throws
            // InvalidOperationException.
            if (this._AssignSerializableBase.AssignSerializableAccess.AccessOnFlagType != null)
            {
                this._AssignParameter.AccessMappingEntity.IsAccessApplied = true;
                this._AssignParameter.AccessMappingEntity.AllowAccessFlagType = this._AssignSerializableBase.AssignSerializableAccess.AccessOnFlagType.Value;
                this._AssignParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType = this._AssignSerializableBase.AssignSerializableAccess.AccessClassType.Value;
                this._AssignParameter.AccessMappingEntity.VariableMappingEntity.Index = this._AssignSerializableBase.AssignSerializableAccess.AccessIndex.Value;
            }
            else
            {
                this._AssignParameter.AccessMappingEntity.IsAccessApplied = false;
            }
        }
        /// <summary>
        /// To Convert String To Primitive Type 
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private object ConvertTypeFromString(string propertyName, Type type)
        {
            // Uses the TypeDescriptor converter registered for the target type. The text to
            // convert is passed in propertyName.
            object value = TypeDescriptor.GetConverter(type).ConvertFromString(propertyName);
            return value;
        }

        public void ApplyDefaultStyleToGalnera()
        {
            // Runs synchronously on the UI thread, so it can be called from another thread and
            // returns only after the model is updated. It resets the off-state background, the
            // border and the font, but leaves the captions and the on-state entity untouched.
            base.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate ()
            {
                SetOFFStateBackgroundEntity(this._AssignSerializableStyle.AssignBackgroundEntities.OffStateBgSerializableEntities);
                this._AssignParameter.BorderMappingEntity.LineColor = this._AssignSerializableStyle.BorderMappingEntity.LineColor;
                this._AssignParameter.BorderMappingEntity.LineWidth = this._AssignSerializableStyle.BorderMappingEntity.LineWidth;
                this._AssignParameter.BorderMappingEntity.LineType = this._AssignSerializableStyle.BorderMappingEntity.LineType;

                this._AssignParameter.FontMappingEntity.HAlignment = this._AssignSerializableStyle.FontMappingEntity.HAlignment;
                this._AssignParameter.FontMappingEntity.VAlignment = this._AssignSerializableStyle.FontMappingEntity.VAlignment;
                this._AssignParameter.FontMappingEntity.TextFontSize = this._AssignSerializableStyle.FontMappingEntity.TextFontSize;
                this._AssignParameter.FontMappingEntity.TextFontStyle = this._AssignSerializableStyle.FontMappingEntity.TextFontStyle;
                this._AssignParameter.FontMappingEntity.TextFontType = this._AssignSerializableStyle.FontMappingEntity.TextFontType;
                this._AssignParameter.FontMappingEntity.TextFontColor = this._AssignSerializableStyle.FontMappingEntity.TextFontColor;

                this.DataContext = this._AssignParameter;
            }));
        }

        public void ApplyDefaultTextToGalnera()
        {
            // Resets both captions from the deserialized variable JSON. There is no dispatcher
            // call here, so it runs on the caller's thread.
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OffCaption;
            this._AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Caption = this._AssignSerializableBase.OnCaption;
            DataContext = this._AssignParameter;
        }

        /// <summary>
        /// Writes any serialized background set into the off-state entity, which is the one
        /// displayed. Button down passes the on set, and release passes the off set. The image path
        /// is first mapped through GetCompiledScrPathForExecutor.
        /// </summary>
        private void SetOFFStateBackgroundEntity(AssignBgSerializableEntities assignBgSerializableEntities)
        {
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType = assignBgSerializableEntities.FillType;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity = assignBgSerializableEntities.Opacity;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundColor = assignBgSerializableEntities.BgColor;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FontColor = assignBgSerializableEntities.FontColor;
            this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(assignBgSerializableEntities.BgImageFullPath);
            if (this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity == 0.0)
            {
                this._AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Opacity = 0.01;
            }
        }

        /// <summary>
        /// Explicit IRunGalnera implementation that forwards to the base class's GetScreenID.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }
    }
}
