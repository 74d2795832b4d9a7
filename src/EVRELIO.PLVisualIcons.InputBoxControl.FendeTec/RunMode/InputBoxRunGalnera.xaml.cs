/*
 * Hosts a run-mode input box that reads a variable from WELDATECVariableManager and writes user
 * input back to it. Callers hand in JSON variable and style mappings and the screen size through
 * the three SetCompiled setters. Then SetDeserializedParameterToRunGalnera deserializes them into
 * _InputBoxParameter, binds it as DataContext and subscribes to variable changes, so the setters
 * must run first. Keystrokes, typed text and pastes are filtered by the variable's class (int,
 * double or string). On focus loss the text is either sent through
 * RaiseVariableValueUpdateRequestEvent or reset to the variable's current value. An optional
 * access variable switches the box between editable at full opacity and read-only at half opacity.
 */
using Newtonsoft.Json;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ExecutorMediator;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ValidationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec.RunMode
{
    public partial class InputBoxRunGalnera : InputBoxUserControl, IRunGalnera, IGalnera
    {
        /// <summary>
        /// Style mapping deserialized from StyleMappingString; null until
        /// SetDeserializedParameterToRunGalnera runs, and read again by ApplyDefaultStyleToGalnera.
        /// </summary>
        private InputBoxSerializableStyle inputboxSerializableStyle;
        /// <summary>
        /// Variable mapping deserialized from VariableMappingString; TextApply reads its caption
        /// again later, so it must be set before ApplyDefaultTextToGalnera.
        /// </summary>
        private InputBoxSerializableVariable inputboxSerializableVariable;
        /// <summary>
        /// Sequence of key strings that CheatCodeCheck compares keystrokes against, one element per
        /// key; must be non-null before CheatCodeCheck or NumericCaseIsCheck runs.
        /// </summary>
        private string[] compiledTriggerExpStr;
        /// <summary>
        /// Position in compiledTriggerExpStr of the next expected key string; reset to 0 on a
        /// mismatch.
        /// </summary>
        private Int32 cheatCodeStrIndex = 0;
        /// <summary>
        /// Scratch grid length that SetRunModeGalneraStyleMappings fills once per column and passes
        /// to a new IfGridLength for each of the caption, input and unit columns.
        /// </summary>
        private IfGridLength captionWidth;

        public InputBoxRunGalnera()
        {
            // Keyboard, focus, mouse and selection handlers are attached here. They all read
            // _InputBoxParameter, which only holds the mapping after
            // SetDeserializedParameterToRunGalnera.
            InputTextBox.LostFocus += new RoutedEventHandler(TxtInput_LostFocus);
            InputTextBox.PreviewKeyDown += new KeyEventHandler(InputTxtInput_PreviewKeyDown);
            InputComboBox.SelectionChanged += new SelectionChangedEventHandler(DdlDropdown_SelectionChanged);
            InputTextBox.MouseLeave += this.TxtInput_MouseLeave;
            InputTextBox.MouseEnter += this.TxtInput_MouseEnter;
            InputTextBox.GotFocus += this.TxtInput_GotFocus;
            InputTextBox.PreviewTextInput += this.InputTxtInput_PreviewTextInput;
            // Pasted text does not raise PreviewTextInput, so OnPaste applies the same validation
            // to clipboard content.
            DataObject.AddPastingHandler(InputTextBox, OnPaste);
            captionWidth = new IfGridLength();
            // Keeps the tooltip enable flag and tooltip text in step with the global executor UI
            // settings.
            ExecutorUIController.Instance.SubscribeWhileLoaded(this, ExecutorUIContrll_PropertyChanged);
        }

        /// <summary>
        /// Builds the text the box would hold if this input were accepted and cancels the input
        /// when that candidate fails IsValidInput for the variable's class.
        /// </summary>
        private void InputTxtInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var typeOfValidation = _InputBoxParameter.VariableMappingEntity.VariableClassType.ToString();
            // Removing the selection and inserting at its start models the TextBox's own edit:
            // "1234" with "23" selected (start 1, length 2) and "9" typed gives "194".
            var newText = InputTextBox.Text.Remove(InputTextBox.SelectionStart, InputTextBox.SelectionLength).Insert(InputTextBox.SelectionStart, e.Text);
            e.Handled = !IsValidInput(typeOfValidation, newText);
        }

        /// <summary>
        /// Editing and navigation keys pass through untouched. Enter is turned into a focus move,
        /// and any other key is left for PreviewTextInput to judge by the text it produces.
        /// </summary>
        private void InputTxtInput_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Left || e.Key == Key.Right ||
                e.Key == Key.Tab || e.Key == Key.Home || e.Key == Key.End)
            {
                e.Handled = false;
                return;
            }
            if (e.Key == Key.Enter)
            {
                // Moving focus away raises TxtInput_LostFocus, which validates and sends the
                // value. Marking the key handled stops the TextBox from processing Enter itself.
                InputTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts a paste only when it carries string data and the resulting text passes the same
        /// check as typed input; any other clipboard format is cancelled.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string clipboard = e.DataObject.GetData(typeof(String)) as string;
                var typeOfValidation = _InputBoxParameter.VariableMappingEntity.VariableClassType.ToString();
                // Same candidate construction as PreviewTextInput: the selection is replaced by
                // the whole clipboard string.
                var newText = InputTextBox.Text.Remove(InputTextBox.SelectionStart, InputTextBox.SelectionLength).Insert(InputTextBox.SelectionStart, clipboard);
                if (!IsValidInput(typeOfValidation, newText))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }
        /// <summary>
        /// Decides whether a candidate text may stay in the box while typing, keyed on the variable
        /// class name. Int uses a fixed pattern. Double builds its pattern around the current
        /// culture's decimal separator and then range-checks the number. String limits length and
        /// characters. Any other class returns false.
        /// </summary>
        private bool IsValidInput(string variableType, string text)
        {
            if (variableType == FendeTecVarConstants.WeldatecIntVar)
            {
                return Regex.IsMatch(text, FendeTecVarConstants.IntegerRangePattern);
            }
            else if (variableType == FendeTecVarConstants.WeldatecDoubleVar)
            {
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                // The separator is escaped because "." is a regex metacharacter; a culture using
                // "," gets its comma inserted between the two pattern parts.
                string escapedSeparator = Regex.Escape(currentCulture.NumberFormat.NumberDecimalSeparator);
                string regexPattern = FendeTecVarConstants.DoubleRangePattern_Part1 + escapedSeparator +
                                      FendeTecVarConstants.DoubleRangePattern_Part2;
                if (!Regex.IsMatch(text, regexPattern))
                    return false;
                // NumberStyles.Number allows a sign, group separators and one decimal separator.
                // Typing a digit that turns "99999" into "999999" parses to 999999, which is out
                // of range, so that keystroke is refused.
                if (double.TryParse(text, NumberStyles.Number, currentCulture, out double result))
                {
                    return result >= -99999.99999 && result <= 99999.99999;
                }
                // Text that matches the pattern but does not parse is still accepted, so
                // intermediate entries allowed by the pattern are not blocked.
                return true;
            }
            else if (variableType == FendeTecVarConstants.WeldatecStringVar)
            {
                // Strings are capped at 50 characters; the 51st typed character is rejected before
                // it reaches the box.
                return text.Length <= 50 && Regex.IsMatch(text, FendeTecVarConstants.StringPattern);
            }

            // An unrecognised class name rejects every typed or pasted character.
            return false;
        }

        /// <summary>
        /// Follows the global executor UI controller: the tooltip flag is copied on change, and a
        /// locale change rebuilds the tooltip text from the variable class and index. Other
        /// properties are ignored.
        /// </summary>
        private void ExecutorUIContrll_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            if (propertyName == "IsToolTipEnable")
            {
                _InputBoxParameter.VariableMappingEntity.IsToolTipEnable = ExecutorUIController.Instance.IsToolTipEnable;
            }
            else if (propertyName == "SelectedLocale")
            {
                _InputBoxParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_InputBoxParameter.VariableMappingEntity.VariableClassType.ToString(),
                    _InputBoxParameter.VariableMappingEntity.Index.ToString());
            }
        }

        private void TxtInput_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckCursor();
        }

        private void TxtInput_MouseLeave(object sender, MouseEventArgs e)
        {
            CheckCursor();
        }

        /// <summary>
        /// Shows the "No" cursor over the text box while access is denied. It runs on both enter
        /// and leave, so the cursor follows the current access flag.
        /// </summary>
        private void CheckCursor()
        {
            if (_InputBoxParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                InputTextBox.Cursor = Cursors.Arrow;
            }
            else
            {
                InputTextBox.Cursor = Cursors.No;
            }
        }

        /// <summary>
        /// Sends the chosen item as the new variable value only when access is allowed. The null
        /// check skips the event raised when the selection is cleared.
        /// </summary>
        private void DdlDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_InputBoxParameter.AccessMappingEntity.CanUserProvideInputToGalnera && InputComboBox.SelectedItem != null)
            {
                var variableNameVar_Indexn = _InputBoxParameter.VariableMappingEntity.VariableClassType.ToString();
                // An unset index becomes 0 through GetValueOrDefault.
                var varIndex = _InputBoxParameter.VariableMappingEntity.Index.GetValueOrDefault();
                RaiseVariableValueUpdateRequestEvent(variableNameVar_Indexn, varIndex, InputComboBox.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Reports whether a key fits numeric entry. Any held Shift rejects. Minus or Subtract is
        /// allowed only in an empty box: "" plus "-" is true, "5" plus "-" is false. Digits,
        /// arrows, Home, End, Back, Delete, Tab and Enter are allowed, and everything else is
        /// rejected.
        /// </summary>
        bool CheckVaildKey_PreviewKeyDown(KeyEventArgs e)
        {
            bool isvalide = false;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                return isvalide;
            }
            else if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                if (InputTextBox.Text.Length == 0)
                {
                    isvalide = true;
                }
                else
                {
                    isvalide = false;
                }
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || (e.Key >= Key.D0 && e.Key <= Key.D9)
              || e.Key == Key.OemMinus || e.Key == Key.Subtract
              || e.Key == Key.Back || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down
              || e.Key == Key.Home || e.Key == Key.End || e.Key == Key.Delete || e.Key == Key.Tab || e.Key == Key.Enter)
            {
                isvalide = true;
            }
            else
            {
                isvalide = false;
            }
            return isvalide;
        }

        /// <summary>
        /// Once the whole trigger sequence has been matched (index equals its length), the next
        /// invalid key resets matching to the start.
        /// </summary>
        private void NumericCaseIsCheck(bool isValid)
        {
            if (!isValid && cheatCodeStrIndex == compiledTriggerExpStr.Length)
            {
                cheatCodeStrIndex = 0;
            }
        }

        /// <summary>
        /// Turns a key press into the string compared against compiledTriggerExpStr. D7 becomes "7"
        /// by dropping the "D". NumPad3 becomes "3" by dropping the six characters of "NumPad".
        /// Other keys use their key name, lowercased unless CapsLock or Shift is active. OEM and
        /// numpad operator keys go through ShiftKeyCase.
        /// </summary>
        private static string CheatDetectCheckString(KeyEventArgs e, string srr)
        {
            if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                srr = e.Key.ToString().Substring(1);
            }
            else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                srr = e.Key.ToString().Substring(6);
            }
            else
            {
                string keyValue = e.Key.ToString();
                // Letter key names are upper case, so without CapsLock or Shift Key.A yields "a",
                // and with either it stays "A".
                bool isCapsLock = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Capital);
                bool isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
                if (!isCapsLock && !isShift)
                {
                    keyValue = keyValue.ToLower();
                }
                srr = keyValue;
                if (e.Key == Key.Oem1 || e.Key == Key.Oem7 || e.Key == Key.Oem4 || e.Key == Key.Oem6
                || e.Key == Key.Oem5 || e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Oem2 || e.Key == Key.OemMinus || e.Key == Key.OemPlus
                || e.Key == Key.Oem3 || e.Key == Key.Decimal || e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.Multiply || e.Key == Key.Divide)
                {
                    srr = ShiftKeyCase(srr);
                }
            }
            // A physically held Shift replaces the result with the raw key name, undoing the
            // lowercasing: Shift+A gives "A", and Shift+D5 gives ShiftKeyCase("D5").
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                srr = e.Key.ToString();

                if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.OemMinus || e.Key == Key.OemPlus || e.Key == Key.Oem4 || e.Key == Key.Oem6
                    || e.Key == Key.Oem3 || e.Key == Key.Oem5 || e.Key == Key.Oem1 || e.Key == Key.Oem7
                    || e.Key == Key.Oem2 || e.Key == Key.OemComma || e.Key == Key.OemPeriod)
                {
                    srr = ShiftKeyCase(e.Key.ToString());
                }
            }
            return srr;
        }

        /// <summary>
        /// Steps through compiledTriggerExpStr one key string at a time: a match advances
        /// cheatCodeStrIndex and a mismatch resets it to 0. For a one-element sequence, a match
        /// sets the index to 1 and returns false, and a mismatch returns true. Longer sequences
        /// always return false. With ["a","b"], "a" then "b" leave the index at 2.
        /// </summary>
        private bool CheatCodeCheck(string Srr)
        {
            bool isWorked = false;
            if (compiledTriggerExpStr.Length == 1)//for only one Character for trigger
            {
                if (Srr == compiledTriggerExpStr[0])
                {
                    isWorked = false;
                    cheatCodeStrIndex = 1;
                }
                else
                {
                    isWorked = true;
                }
            }
            else if (Srr == compiledTriggerExpStr[cheatCodeStrIndex])
            {
                cheatCodeStrIndex++;
            }
            else
            {
                cheatCodeStrIndex = 0;
            }
            return isWorked;
        }
        /// <summary>
        /// Stores the raw trigger mapping text.
        /// </summary>
        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
            this.TriggerMappingString = triggerMappingParamStr;
        }
        /// <summary>
        /// Stores the raw variable mapping JSON that SetDeserializedParameterToRunGalnera
        /// deserializes.
        /// </summary>
        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            this.VariableMappingString = variableMappingParamStr;
        }
        /// <summary>
        /// Stores the raw style mapping JSON and the screen size; both are passed with the stored
        /// geometry to SetHeightWidthLeftTopAngleToGalnera during deserialization.
        /// </summary>
        public void SetCompiledStyleParamString(string styleMappingParamStr, Double screenHeight, Double screenWidth)
        {
            this.StyleMappingString = styleMappingParamStr;
            this.ScreenHeightInUserControl = screenHeight;
            this.ScreenWidthInUserControl = screenWidth;
        }

        /// <summary>
        /// Looks up the access variable by class and index and sets the access flag. The flag is
        /// true when the variable's value equals AllowAccessFlagType's name, ignoring case (a flag
        /// type On and a value "ON" both become "on"). It then applies read-only state on the UI
        /// thread, subscribes to later value changes and sets opacity. If the variable is missing,
        /// the flag keeps its earlier value and opacity drops to 0.5.
        /// </summary>
        public void SubscribeAccessVarValueChangedEvent()
        {
            var BaseVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(),
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (BaseVar != null)
            {
                _InputBoxParameter.AccessMappingEntity.CanUserProvideInputToGalnera =
                    BaseVar.Value.ToLower()
                    .Equals(_InputBoxParameter.AccessMappingEntity.AllowAccessFlagType
                                                .ToString()
                                                .ToLower());
                // Any exception from the dispatched update is caught and dropped, so the change
                // subscription below is still made.
                try
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        ApplyAccessStateToInput();
                    }));
                }
                catch (Exception)
                {
                }
                BaseVar.SubscribeValueChangedEvent(new PropertyChangedEventHandler(AccessMonitorEntityInfo_PropertyChanged));
            }
            // The access variable is read a second time here; full opacity means input is allowed
            // and half opacity means it is locked.
            if (CheckAndSetCanUserProvideInputToGalneraVar())
            {
                ContentRoot.Opacity = 1.0;
            }
            else
            {
                ContentRoot.Opacity = .50;
            }
        }

        /// <summary>
        /// Only computes the access flag without storing it; the caller assigns it. A missing
        /// access variable yields false.
        /// </summary>
        private bool CheckAndSetCanUserProvideInputToGalneraVar()
        {
            bool CanUserProvideInputToGalnera = false;
            var BaseVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(),
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());
            if (BaseVar != null)
            {
                CanUserProvideInputToGalnera =
                    BaseVar.Value.ToLower()
                    .Equals(_InputBoxParameter.AccessMappingEntity.AllowAccessFlagType
                                                .ToString()
                                                .ToLower());
            }
            return CanUserProvideInputToGalnera;
        }

        /// <summary>
        /// The text box is made read-only rather than disabled, while the combo box is disabled.
        /// The method touches controls, so it must run on the UI thread.
        /// </summary>
        private void ApplyAccessStateToInput()
        {
            if (_InputBoxParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                InputTextBox.IsReadOnly = false;
                InputComboBox.IsEnabled = true;
            }
            else
            {
                InputTextBox.IsReadOnly = true;
                InputComboBox.IsEnabled = false;
            }
        }

        /// <summary>
        /// Recomputes the flag on the thread that raised the change. BeginInvoke then queues the
        /// flag, the read-only state and the opacity update on the UI thread without blocking the
        /// caller.
        /// </summary>
        private void AccessMonitorEntityInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var flag = CheckAndSetCanUserProvideInputToGalneraVar();
            this.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    _InputBoxParameter.AccessMappingEntity.CanUserProvideInputToGalnera = flag;
                    ApplyAccessStateToInput();
                    if (flag)
                    {
                        ContentRoot.Opacity = 1.0;
                    }
                    else
                    {
                        ContentRoot.Opacity = .50;
                    }
                }));
        }

        /// <summary>
        /// Order matters here. Both JSON mappings are deserialized before geometry and mappings use
        /// them. Column widths in SetRunModeGalneraStyleMappings read _InputBoxParameter.Width
        /// after the geometry call. SetTextInRunMode relies on IsAccessApplied and the variable
        /// mapping set by SetRunModeGalneraVariables.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            this.inputboxSerializableVariable = (InputBoxSerializableVariable)JsonConvert.DeserializeObject(this.VariableMappingString, typeof(InputBoxSerializableVariable));
            this.inputboxSerializableStyle = (InputBoxSerializableStyle)JsonConvert.DeserializeObject(this.StyleMappingString, typeof(InputBoxSerializableStyle));
            _InputBoxParameter.BackgroundEntities.SetHeightWidthLeftTopAngleToGalnera(ScreenHeightInUserControl,
                                                                                    ScreenWidthInUserControl,
                                                                                    inputboxSerializableStyle.InputboxParamHeight,
                                                                                    inputboxSerializableStyle.InputboxParamWidth,
                                                                                    inputboxSerializableStyle.InputboxParamLeft,
                                                                                    inputboxSerializableStyle.InputboxParamTop,
                                                                                    inputboxSerializableStyle.InputboxParamAngle,
                                                                                    this._InputBoxParameter);
            this._InputBoxParameter.GalneraEditState = GalneraEditStates.Edited;
            SetRunModeGalneraVariables();
            SetRunModeGalneraStyleMappings();
            this.DataContext = _InputBoxParameter;
            SetTextInRunMode();
        } 
        
        /// <summary>
        /// Subscribes to the access variable only when an access mapping was configured. It always
        /// tries to subscribe to the displayed variable; if that variable is not found, no
        /// subscription is made.
        /// </summary>
        private void SetTextInRunMode()
        {
            if (_InputBoxParameter.AccessMappingEntity.IsAccessApplied)
            {
                this.SubscribeAccessVarValueChangedEvent();
            }
            string variableNameVar_Indexn = _InputBoxParameter.VariableMappingEntity.VariableClassType
                                                              .ToString();
            int varIndex = _InputBoxParameter.VariableMappingEntity.Index.GetValueOrDefault();
            var BaseVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(variableNameVar_Indexn, varIndex);
            BaseVar?.SubscribeValueChangedEvent(new PropertyChangedEventHandler(VaribleMonitorEntityInfo_PropertyChanged));
        }

        /// <summary>
        /// Copies each new value of the mapped variable into DefinitionMapping.DummyInput; the
        /// sender is expected to be a VariableMonitorInfo.
        /// </summary>
        private void VaribleMonitorEntityInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var BaseVar = sender as VariableMonitorInfo;
            _InputBoxParameter.DefinitionMapping.DummyInput = BaseVar.Value;
        }

        /// <summary>
        /// Copies caption, unit, access mapping, variable mapping and dropdown items from the
        /// deserialized variable mapping into _InputBoxParameter and builds the tooltip.
        /// </summary>
        private void SetRunModeGalneraVariables()
        {
            this._InputBoxParameter.DefinitionMapping.Caption = this.inputboxSerializableVariable.InputboxSerializableOption.OptionCaption;
            this._InputBoxParameter.DefinitionMapping.Unit = this.inputboxSerializableVariable.InputboxSerializableOption.OptionUnit;

            // Access control is configured only when AccessOnFlagType has a value. AccessClassType
            // and AccessIndex are then read with .Value, so they must be present too, or
            // InvalidOperationException is thrown.
            if (this.inputboxSerializableVariable.InputboxSerializableAccess.AccessOnFlagType != null)
            {
                this._InputBoxParameter.AccessMappingEntity.IsAccessApplied = true;
                _InputBoxParameter.AccessMappingEntity.AllowAccessFlagType = this.inputboxSerializableVariable.InputboxSerializableAccess.AccessOnFlagType.Value;
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType = this.inputboxSerializableVariable.InputboxSerializableAccess.AccessClassType.Value;
                _InputBoxParameter.AccessMappingEntity.VariableMappingEntity.Index = this.inputboxSerializableVariable.InputboxSerializableAccess.AccessIndex.Value;
            }
            else
            {
                this._InputBoxParameter.AccessMappingEntity.IsAccessApplied = false;
            }
            _InputBoxParameter.VariableMappingEntity.VariableClassType = this.inputboxSerializableVariable.InputboxSerializableVariableMapping.VarClassType;
            _InputBoxParameter.VariableMappingEntity.Index = this.inputboxSerializableVariable.InputboxSerializableVariableMapping.VarIndex;
            // DummyInput starts at the default string constant and is only replaced when the
            // variable's value-changed event fires.
            _InputBoxParameter.DefinitionMapping.DummyInput = FendeTecVarConstants.WeldatecStrVarDefaultValue;
            _InputBoxParameter.ValidationEntity.ValidationType = this.inputboxSerializableVariable.InputboxSerializableValidation.VariableValidationType;
            // The combined condition holds only for Dropdown validation, so the item list is
            // filled only in that case.
            if (_InputBoxParameter.ValidationEntity.ValidationType != ValidationType.None && _InputBoxParameter.ValidationEntity.ValidationType != ValidationType.Range && _InputBoxParameter.ValidationEntity.ValidationType == ValidationType.Dropdown)
            {
                for (int i = 0; i < this.inputboxSerializableVariable.InputboxSerializableValidation.ListOfInput.Length; i++)
                {
                    _InputBoxParameter.ValidationEntity.ArrayOfListOfInput.Add(this.inputboxSerializableVariable.InputboxSerializableValidation.ListOfInput[i]);
                }
            }
            _InputBoxParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_InputBoxParameter.VariableMappingEntity.VariableClassType.ToString(),
                _InputBoxParameter.VariableMappingEntity.Index.ToString());
        }

        /// <summary>
        /// Applies the deserialized style to _InputBoxParameter: border enums from their names,
        /// background settings, caption and unit fonts (only when IsFontChecked), column widths
        /// scaled from the control width, and text font settings. ApplyDefaultStyleToGalnera calls
        /// it again to restore these values.
        /// </summary>
        private void SetRunModeGalneraStyleMappings()
        {
            _InputBoxParameter.InputboxStyleMapping.InnerLineColor = this.inputboxSerializableStyle.InputboxSerializableInnerBorder.InnerLineColor;
            // Border width and type arrive as enum names; a name not in the enum makes the type
            // converter throw.
            _InputBoxParameter.InputboxStyleMapping.InnerLineWidth = (BorderWidthSizeType)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableInnerBorder.InnerLineWidth, typeof(BorderWidthSizeType));
            _InputBoxParameter.InputboxStyleMapping.InnerLineType = (BorderStyle)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableInnerBorder.InnerLineType, typeof(BorderStyle));
            _InputBoxParameter.InputboxStyleMapping.OuterLineColor = this.inputboxSerializableStyle.InputboxSerializableOuterBorder.OuterLineColor;
            _InputBoxParameter.InputboxStyleMapping.OuterLineWidth = (BorderWidthSizeType)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableOuterBorder.OuterLineWidth, typeof(BorderWidthSizeType));
            _InputBoxParameter.InputboxStyleMapping.OuterLineType = (BorderStyle)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableOuterBorder.OuterLineType, typeof(BorderStyle));

            this._InputBoxParameter.BackgroundEntities.FillType = this.inputboxSerializableStyle.BackgroundEntities.FillType;
            this._InputBoxParameter.BackgroundEntities.ImageSizeType = this.inputboxSerializableStyle.BackgroundEntities.ImageSizeType;
            this._InputBoxParameter.BackgroundEntities.BackgroundColor = this.inputboxSerializableStyle.BackgroundEntities.BackgroundColor;
            this._InputBoxParameter.BackgroundEntities.ThumbType = this.inputboxSerializableStyle.BackgroundEntities.ThumbType;
            this._InputBoxParameter.BackgroundEntities.Opacity = this.inputboxSerializableStyle.BackgroundEntities.Opacity;

            // A stored opacity of exactly 0 is replaced by 0.01; null and other values pass
            // through unchanged.
            if (this._InputBoxParameter.BackgroundEntities.Opacity == 0d && this._InputBoxParameter.BackgroundEntities.Opacity.HasValue)
            {
                this._InputBoxParameter.BackgroundEntities.Opacity = 0.01d;
            }
            this._InputBoxParameter.BackgroundEntities.BackgroundImageFullPath = this.inputboxSerializableStyle.BackgroundEntities.CompiledBackgroundImageFullPath
                                                                                 .GetCompiledScrPathForExecutor();
            this._InputBoxParameter.BackgroundEntities.ImageAngle = this.inputboxSerializableStyle.BackgroundEntities.ImageAngle;

            this._InputBoxParameter.LayoutMapping.IsFontChecked = this.inputboxSerializableStyle.IsFontChecked;

            // When IsFontChecked is false, caption and unit font settings keep whatever values
            // they already had. When it is true, the alignment fields must be present because they
            // are read with .Value.
            if (inputboxSerializableStyle.IsFontChecked)
            {
                this._InputBoxParameter.LayoutMapping.UnitFontColor = this.inputboxSerializableStyle.InputboxSerializableUnit.UnitFontColor;
                this._InputBoxParameter.LayoutMapping.UnitFontType = new IfFontFamily { FamilyName = this.inputboxSerializableStyle.InputboxSerializableUnit.UnitFontType };
                this._InputBoxParameter.LayoutMapping.UnitFontStyle = (GalneraFontStyleEnum)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableUnit.UnitFontStyle, typeof(GalneraFontStyleEnum));
                this._InputBoxParameter.LayoutMapping.UnitFontSize = this.inputboxSerializableStyle.InputboxSerializableUnit.UnitFontSize;
                this._InputBoxParameter.LayoutMapping.UnitHorizontalAlignment = this.inputboxSerializableStyle.InputboxSerializableUnit.UnitHorizontalAlignment.Value;
                this._InputBoxParameter.LayoutMapping.UnitVerticalAlignment = this.inputboxSerializableStyle.InputboxSerializableUnit.UnitVerticalAlignment.Value;

                this._InputBoxParameter.LayoutMapping.CaptionFontColor = this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionFontColor;
                this._InputBoxParameter.LayoutMapping.CaptionFontType = new IfFontFamily { FamilyName = this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionFontType };
                this._InputBoxParameter.LayoutMapping.CaptionFontStyle = (GalneraFontStyleEnum)EnumConvertHelper(this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionFontStyle, typeof(GalneraFontStyleEnum));
                this._InputBoxParameter.LayoutMapping.CaptionFontSize = this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionFontSize;
                this._InputBoxParameter.LayoutMapping.CaptionHorizontalAlignment = this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionHorizontalAlignment.Value;
                this._InputBoxParameter.LayoutMapping.CaptionVerticalAlignment = this.inputboxSerializableStyle.InputboxSerializableCaption.CaptionVerticalAlignment.Value;
            }

            // Each column width is its ratio times the control width: a caption ratio of 0.3 and a
            // width of 200 give a 60-pixel caption column.
            this.captionWidth.Pixels = this.inputboxSerializableStyle.InputboxSerializableCellRatio.CaptionColWidth * this._InputBoxParameter.Width;
            this.captionWidth.GridUnitType = IfGridUnitType.Pixel;
            this._InputBoxParameter.LayoutMapping.CaptionColWidth = new IfGridLength(this.captionWidth);
            this.captionWidth.Pixels = this.inputboxSerializableStyle.InputboxSerializableCellRatio.InputColWidth * this._InputBoxParameter.Width;
            this.captionWidth.GridUnitType = IfGridUnitType.Pixel;
            this._InputBoxParameter.LayoutMapping.InputColWidth = new IfGridLength(this.captionWidth);
            this.captionWidth.Pixels = this.inputboxSerializableStyle.InputboxSerializableCellRatio.UnitColWidth * this._InputBoxParameter.Width;
            this.captionWidth.GridUnitType = IfGridUnitType.Pixel;
            this._InputBoxParameter.LayoutMapping.UnitColWidth = new IfGridLength(this.captionWidth);

            _InputBoxParameter.FontMappingEntity.HAlignment = this.inputboxSerializableStyle.FontMappingEntity.HAlignment;
            _InputBoxParameter.FontMappingEntity.VAlignment = this.inputboxSerializableStyle.FontMappingEntity.VAlignment;
            _InputBoxParameter.FontMappingEntity.TextFontSize = this.inputboxSerializableStyle.FontMappingEntity.TextFontSize;
            _InputBoxParameter.FontMappingEntity.TextFontStyle = this.inputboxSerializableStyle.FontMappingEntity.TextFontStyle;
            _InputBoxParameter.FontMappingEntity.TextFontType = this.inputboxSerializableStyle.FontMappingEntity.TextFontType;
            _InputBoxParameter.FontMappingEntity.TextFontColor = this.inputboxSerializableStyle.FontMappingEntity.TextFontColor;
        }

        /// <summary>
        /// On focus it gets the window handle and shows a localized toast when
        /// ImeModeDetector.IsImeFullMode returns 1.
        /// </summary>
        private void TxtInput_GotFocus(object sender, RoutedEventArgs e)
        {
            var intPtr = new WindowInteropHelper(Window.GetWindow(InputTextBox)).Handle;
            if (ImeModeDetector.IsImeFullMode(intPtr) == 1)
            {
                var screenStringToast = new PopupToastMessageControl(LocalizationManager.GetString(FendeTecVarConstants.InputImeModeInValid));
                screenStringToast.Show();
            }
        }

        /// <summary>
        /// Commits the text when focus leaves. A valid entry is written back in normalized form and
        /// sent as an update request. An invalid or empty entry is replaced by the variable's
        /// current value. For an int variable, "007" becomes "7".
        /// </summary>
        private void TxtInput_LostFocus(object sender, RoutedEventArgs e)
        {
            var InputString = InputTextBox.Text;
            var variableNameVar_Indexn = _InputBoxParameter.VariableMappingEntity.VariableClassType.ToString();
            int varIndex = _InputBoxParameter.VariableMappingEntity.Index.GetValueOrDefault();
            if (ValidatedValueForFendeTec(InputString, variableNameVar_Indexn, out var finalval))
            {
                InputTextBox.Text = finalval;
                RaiseVariableValueUpdateRequestEvent(variableNameVar_Indexn, varIndex, finalval);
            }
            else
            {
                var BaseVar = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(variableNameVar_Indexn, varIndex);
                InputTextBox.Text = BaseVar.Value;
            }
            e.Handled = false;
        }

        /// <summary>
        /// Final check before a value is sent, returning the text to send in ValidatedValue. Blank
        /// input fails. Int accepts any parsed value up to 99999. Double accepts parsed values
        /// within plus or minus 99999.99999 and reformats them with DecimalFormat in the current
        /// culture. String keeps the 50-character and pattern rule. Any other class fails.
        /// </summary>
        private bool ValidatedValueForFendeTec(string enteredValue, string variableClassType, out string ValidatedValue)
        {
            ValidatedValue = null;
            if (string.IsNullOrWhiteSpace(enteredValue))
            {
                return false;
            }
            if (variableClassType == FendeTecVarConstants.WeldatecIntVar)
            {
                if (int.TryParse(enteredValue, out int val) && val <= 99999)
                {
                    ValidatedValue = val.ToString();
                    return true;
                }
            }
            else if (variableClassType == FendeTecVarConstants.WeldatecDoubleVar)
            {
                // This TryParse overload uses the current culture, matching the separator used by
                // IsValidInput while typing.
                if (double.TryParse(enteredValue, out double val) && val >= -99999.99999 && val <= 99999.99999)
                {
                    ValidatedValue = val.ToString(FendeTecVarConstants.DecimalFormat, CultureInfo.CurrentCulture);
                    return true;
                }
            }
            else if (variableClassType == FendeTecVarConstants.WeldatecStringVar)
            {
                if (enteredValue.Length <= 50 && Regex.IsMatch(enteredValue, FendeTecVarConstants.StringPattern))
                {
                    ValidatedValue = enteredValue;
                    return true;
                }
            }

            return false;
        }

        private double TriggerMeasurementValueIsNull_double(CommonVarMappingEntity entitymapped)
        {
            double trigerParaInDoubleFormat = 0.0;
            if (entitymapped.ValuesType == ValuesType.Variable)
            {
                string triggerExpOneValue = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex
                                             (entitymapped.VarClassType.ToString(), entitymapped.Index.GetValueOrDefault()).Value;
                trigerParaInDoubleFormat = System.Convert.ToDouble(triggerExpOneValue);
            }
            else
            {
                trigerParaInDoubleFormat = entitymapped.DirectValue.GetValueOrDefault();
            }
            return trigerParaInDoubleFormat;
        }

        /// <summary>
        /// Converts an enum name to a boxed enum value through the type's TypeDescriptor converter;
        /// the caller casts the result to the expected enum.
        /// </summary>
        private object EnumConvertHelper(string parameterEnumName, Type serializedType)
        {
            return TypeDescriptor.GetConverter(serializedType).ConvertFromString(parameterEnumName);
        }

        /// <summary>
        /// Re-applies the cached style mapping and rebinds on the UI thread, blocking until done;
        /// inputboxSerializableStyle must already be deserialized.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                SetRunModeGalneraStyleMappings();
                this.DataContext = _InputBoxParameter;
            }));
        }

        /// <summary>
        /// Runs TextApply synchronously on the UI thread.
        /// </summary>
        public void ApplyDefaultTextToGalnera()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(TextApply));
        }

        /// <summary>
        /// Restores the caption from the cached variable mapping and rebinds;
        /// SetDeserializedParameterToRunGalnera must have run first.
        /// </summary>
        private void TextApply()
        {
            this._InputBoxParameter.DefinitionMapping.Caption = this.inputboxSerializableVariable.InputboxSerializableOption.OptionCaption;
            this.DataContext = _InputBoxParameter;
        }

        /// <summary>
        /// Explicit IRunGalnera implementation that forwards to the base control's screen ID.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        /// <summary>
        /// Builds a new Regex from NumericRegexPattern on each call and reports whether it matches
        /// the text.
        /// </summary>
        private bool IsNumericRegexCheck(string text)
        {
            Regex regex = new Regex(FendeTecVarConstants.NumericRegexPattern);
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Same check with NumericInputRegexPattern. It also rejects typing the decimal separator a
        /// second time when the existing text already contains it.
        /// </summary>
        private bool IsNumericRegexCheck(string text, string existingText)
        {
            Regex regex = new Regex(FendeTecVarConstants.NumericInputRegexPattern);
            return regex.IsMatch(text)
                    && !(text == FendeTecVarConstants.DecimalSeparator && existingText.Contains(FendeTecVarConstants.DecimalSeparator));
        }

        /// <summary>
        /// Builds a new Regex from NumericDecimalPattern on each call and reports whether it
        /// matches.
        /// </summary>
        private bool IsNumericStrCheck(string text)
        {
            Regex regex = new Regex(FendeTecVarConstants.NumericDecimalPattern);
            return regex.IsMatch(text);
        }

        /// <summary>
        /// Key-level filter by variable class. Int allows digit keys only. Double allows digit
        /// keys, plus a decimal key while the text has no separator yet. String allows letters and
        /// digits. Anything else returns false.
        /// </summary>
        private bool CheckValidKeys(KeyEventArgs e, string variableType)
        {
            Key key = e.Key;

            if (variableType == FendeTecVarConstants.WeldatecIntVar)
            {
                return IsNumericKey(key);
            }
            else if (variableType == FendeTecVarConstants.WeldatecDoubleVar)
            {
                if (IsNumericKey(key))
                {
                    return true;
                }
                if (key == Key.Decimal || key == Key.OemPeriod)
                {
                    if (!InputTextBox.Text.Contains(FendeTecVarConstants.DecimalSeparator))
                    {
                        return true;
                    }
                }
            }
            else if (variableType == FendeTecVarConstants.WeldatecStringVar)
            {
                return IsAlphaNumericAndDelKey(key);
            }
            return false;
        }

        /// <summary>
        /// Top-row D0 to D9 and numpad digit keys.
        /// </summary>
        private bool IsNumericKey(Key key)
        {
            return (key >= Key.D0 && key <= Key.D9) ||
                   (key >= Key.NumPad0 && key <= Key.NumPad9);
        }

        /// <summary>
        /// Letter keys A to Z or any digit key.
        /// </summary>
        private bool IsAlphaNumericAndDelKey(Key key)
        {
            return (key >= Key.A && key <= Key.Z) || (key >= Key.A && key <= Key.Z)
                   || IsNumericKey(key);
        }

        /// <summary>
        /// Editing, navigation and modifier keys: Back, Delete, Tab, arrows, Home, End, CapsLock,
        /// both Shifts and Escape.
        /// </summary>
        private bool final_check_StringKeys_down(KeyEventArgs e)
        {
            return e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Tab
                   || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Home || e.Key == Key.End
                   || e.Key == Key.Capital || e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.Escape;
        }
    }
}
