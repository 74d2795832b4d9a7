/*
 * Run-mode switch control bound to one variable, found in WELDATECVariableManager by class type
 * and index. The two SetCompiled methods store the variable and style JSON strings.
 * SetDeserializedParameterToRunGalnera then deserializes them, fills the shared
 * _SwitchControlParameter that becomes the DataContext, and subscribes to value changes of the
 * mapped variable and, when configured, of an access variable. The look comes from the variable's
 * value, overridden by any matching entry in
 * CommonExecutorHelper.ChildGalneraVariableValueUpdates: "1" selects the off-state style and
 * OffCaption, anything else the on-state style and OnCaption, both written into the off-state
 * background entity. For TypeOne a left press writes the toggled value, and release or leaving
 * writes the earlier value back; TypeTwo only redraws on double-click, and the access variable
 * gates input, cursor and opacity.
 */
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.PLVisualIcons.SwitchControl.Common;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ExecutorMediator;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.Framework.PL.Controller;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace EVRELIO.PLVisualIcons.SwitchControl.FendeTec.RunMode
{
    /// <summary>
    /// Run mode switch galnera.
    /// </summary>
    public class SwitchRunGalnera : SwitchUserControl, IRunGalnera
    {
        #region Private variables
        /// <summary>
        /// Deserialized style from StyleMappingString, holding the on/off backgrounds, border, font
        /// and geometry; every background refresh reads it, so SetDeserializedParameterToRunGalnera
        /// must have run before any handler fires.
        /// </summary>
        private SwitchControlSerializableStyle _switchControlSerializableStyle;
        /// <summary>
        /// Deserialized variable settings: on/off captions, switch type, the mapped variable and
        /// the optional access variable.
        /// </summary>
        private SwitchControlSerializableVariable _switchControlSerializableVariable;
        /// <summary>
        /// Reference to the parameter's on-state background entity, stored at the end of
        /// ApplyStyleToSwitchInstanceRunMode.
        /// </summary>
        private SwitchBackgroundCommonEntity _OnStateBGCommonEnt;
        /// <summary>
        /// Reference to the parameter's off-state background entity, stored at the end of
        /// ApplyStyleToSwitchInstanceRunMode.
        /// </summary>
        private SwitchBackgroundCommonEntity _OffStateBGCommonEnt;
        /// <summary>
        /// Reference to the parameter's font entity, stored at the end of
        /// ApplyStyleToSwitchInstanceRunMode.
        /// </summary>
        private FontMappingEntity _fontMappingEntity;
        /// <summary>
        /// Reference to the parameter's border entity, stored at the end of
        /// ApplyStyleToSwitchInstanceRunMode.
        /// </summary>
        private BorderMappingEntity _borderMappingEntity;
        /// <summary>
        /// Boolean form of the last value handled: true for "1" in the change event, true for
        /// anything other than "0" on press or release.
        /// </summary>
        private bool _VariableMonitorInfoValue;
        
        /// <summary>
        /// True only between a TypeOne press that wrote the toggled value and the release or mouse
        /// leave that writes the old value back; both paths check it and clear it, so the restore
        /// is sent once per press.
        /// </summary>
        private bool _IsBackgroundChanged = false;
        /// <summary>
        /// Value the variable held when the TypeOne press began, before toggling; release and leave
        /// send it back.
        /// </summary>
        private string _LastWeldatecInstructionValue;



        #endregion Private variables

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchRunGalnera"/> class.
        /// </summary>
        public SwitchRunGalnera()
        {
            // All four handlers are attached to ContentHost, so only that area reacts to the
            // mouse.
            ContentHost.MouseLeftButtonDown += Switchbtn_MouseLeftButtonDown;
            ContentHost.MouseLeftButtonUp += SwitchbtnRun_MouseLeftButtonUp;
            // MouseLeave uses MouseEventHandler, so the compiler binds the MouseEventArgs overload
            // here (the leave logic), not the button-down overload with the same name.
            ContentHost.MouseLeave += Switchbtn_MouseLeftButtonDown;
            // MouseEnter likewise binds the MouseEventArgs overload of
            // SwitchbtnRun_MouseLeftButtonUp, which only sets the cursor.
            ContentHost.MouseEnter += SwitchbtnRun_MouseLeftButtonUp;
            // Controller property changes reach Instance_PropertyChanged while the control is
            // loaded.
            ExecutorUIController.Instance.SubscribeWhileLoaded(this, Instance_PropertyChanged);
        }

       
        /// <summary>
        /// Reacts to the two controller properties below; any other property name is ignored.
        /// </summary>
        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Copies the controller's global tooltip switch onto this control's variable
                // mapping.
                case ("IsToolTipEnable"):
                    _SwitchControlParameter.VariableMappingEntity.IsToolTipEnable = ExecutorUIController.Instance.IsToolTipEnable;
                    break;

                // Rebuilds the tooltip text from the mapped class type and index, the same call
                // SetDefaultStyle makes at setup.
                case ("ToolTipAnyChangeHandlingPropertyAccessed"):
                    _SwitchControlParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.ToString());
                    break;
                        
            }
        }


        #region Mouse Events
        /// <summary>
        /// Handles the MouseEnter event of the SwitchbtnRun_MouseLeftButtonUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        void SwitchbtnRun_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {

            // Mouse-enter handler: the cursor shows whether input is currently allowed by the
            // access state.
            if (_SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                ContentHost.Cursor = Cursors.Hand;
            }
            else
            {
                ContentHost.Cursor = Cursors.No;
            }

        }
        /// <summary>
        /// Handles the MouseLeave event of the Switchbtn_MouseLeftButtonDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        void Switchbtn_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {            
            // Mouse-leave handler: it acts only for TypeOne while a press is outstanding, aborting
            // the push instead of waiting for a release that will not reach this control.
            if (_SwitchControlParameter.SwitchType == SwitchType.TypeOne )
            {
                if (_IsBackgroundChanged)
                {
                    // Sends the pre-press value back. Example: value "0", press wrote "1", leaving
                    // now requests "0".
                    RaiseVariableValueUpdateRequestEvent(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault(), _LastWeldatecInstructionValue, false);
                    // Redraws synchronously through the dispatcher; the lines below then repeat
                    // the same lookup and style choice directly.
                    RollBackCurrstate();
                    // The manager's stored value is the starting point; it may not yet include the
                    // write just requested.
                    VariableMonitorInfo ivarableInformation = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault());


                    // Overlay of pending child updates: the first entry whose class string (Item1)
                    // and index (Item2) match supplies the value (Item3), so a write not yet
                    // reflected by the manager still decides the look.
                    if (CommonExecutorHelper.ChildGalneraVariableValueUpdates != null && (CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable().Count > 0))
                    {

                        foreach (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.DataStructures.Quadruple<string, int, string, bool> item in CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable())
                        {
                            if ((item.Item1 == ivarableInformation.ClassType.ToString()) && (item.Item2 == ivarableInformation.Index))
                            {
                                ivarableInformation = new VariableMonitorInfo { ClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType, Index = ivarableInformation.Index, Value = item.Item3 };
                                break;
                            }
                        }

                    }

                    // "1" selects the off-state style and OffCaption; any other value, including
                    // "0", selects the on-state style and OnCaption.
                    if (ivarableInformation.Value == "1")
                    {
                        // ChangeSwitchBackground always writes into the off-state entity, which is
                        // why the caption also goes onto that entity.
                        ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                        _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OffCaption;

                    }
                    else
                    {
                        ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
                        _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OnCaption;


                    }
                // Cleared so a later release over the control does not send the restore a second
                // time.
                _IsBackgroundChanged = false;
            }
            }
            
            }
        /// <summary>
        /// Handles the MouseLeftButtonUp event of the SwitchbtnRun_MouseLeftButtonUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        void SwitchbtnRun_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Release handler: without input access it only shows the No cursor.
            if (_SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                // Acts only after a TypeOne press on this control that has not yet been undone by
                // leaving.
                if (_SwitchControlParameter.SwitchType == SwitchType.TypeOne && _IsBackgroundChanged)
                {
                    // Holds the pressed value for a further 500 ms before restoring it; the
                    // handler runs on the UI thread, so the control does not respond during the
                    // wait.
                    Thread.Sleep(500);
                    // Writing back the pre-press value makes TypeOne behave as a momentary push:
                    // "0" becomes "1" while held and returns to "0" on release.
                    string strState = _LastWeldatecInstructionValue;
                    // "0" maps to false; any other stored value maps to true.
                    if (strState == "0")
                    {
                        _VariableMonitorInfoValue = false;
                    }
                    else
                    {
                        _VariableMonitorInfoValue = true;
                    }

                    // Requests the restore for the mapped class type and index; a null index is
                    // sent as 0 through GetValueOrDefault.
                    RaiseVariableValueUpdateRequestEvent(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault(), strState, false);
                    // Redraw uses the manager value or a matching pending child update, so the
                    // look follows the restored request once it appears there.
                    ChangeBackgroundColorByVariable();
                    // Ends the press cycle so the leave handler will not send the restore again.
                    _IsBackgroundChanged = false;
                }
            }
            else
            {
                // Without access the No cursor is set again, matching the enter handler.
                ContentHost.Cursor = Cursors.No;
            }
        }
        /// <summary>
        /// Handles the MouseLeftButtonDown event of the Switchbtn_MouseLeftButtonDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        void Switchbtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Press handler: every branch requires input access; otherwise the cursor is set to No
            // and nothing is written.
            if (_SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera)
            {
                // TypeTwo reacts only to a double-click and sends no write; it just redraws from
                // the current value.
                if (_SwitchControlParameter.SwitchType == SwitchType.TypeTwo)
                {
                    if (e.ClickCount == 2)
                    {
                        
                        // Both calls look up the same value and pick the same style; the first
                        // runs through a synchronous dispatcher invoke.
                        RollBackCurrstate();
                        ChangeBackgroundColorByVariable();


                    }
                }
                else if (_SwitchControlParameter.SwitchType == SwitchType.TypeOne)
                {
                    // TypeOne press: the value is flipped immediately and flipped back on release
                    // or leave.
                    if (e.LeftButton == MouseButtonState.Pressed)
                    {
                        // Chained assignment stores the manager's current value (without the
                        // child-update overlay) both as the restore value and as the starting
                        // point for toggling.
                        string strState= _LastWeldatecInstructionValue=GetValueFromVariable();
                       // Toggle rule: exactly "0" becomes "1"; anything else, including "1", an
                       // empty string or another number, becomes "0". Example: stored "5" is
                       // written as "0", and release later writes "5" back.
                       if(strState=="0")
                        {
                            strState = "1";
                            _VariableMonitorInfoValue = true;
                        }
                        else
                        {
                            strState = "0";
                            _VariableMonitorInfoValue = false;
                        }
                        
                        // Sends the toggled value for the mapped class type and index; a null
                        // index is sent as 0.
                        RaiseVariableValueUpdateRequestEvent(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault(), strState, false);
                        ChangeBackgroundColorByVariable();
                        // Marks the press as outstanding so release or leave restores
                        // _LastWeldatecInstructionValue.
                        _IsBackgroundChanged = true;
                    }
                }
            }
            else
            {
                ContentHost.Cursor = Cursors.No;
            }
        }

        /// <summary>
        /// Changes the display background of switch control based on variable value.
        /// </summary>
        private void RollBackCurrstate()
        {
            
            // Any exception reaching this try is logged, not thrown to the caller.
            try
            {
                // Invoke is synchronous, so the caller continues only after the restyle has run on
                // the UI thread.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    
                    // Current value of the mapped variable; a null index is looked up as 0.
                    VariableMonitorInfo ivarableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault());

                    // Same pending-update overlay as in ChangeBackgroundColorByVariable: a
                    // matching class/index entry replaces the manager value.
                    if (CommonExecutorHelper.ChildGalneraVariableValueUpdates != null && (CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable().Count > 0))
                    {

                        foreach (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.DataStructures.Quadruple<string, int, string, bool> item in CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable())
                        {
                            if ((item.Item1 == ivarableMonitorInfo.ClassType.ToString()) && (item.Item2 == ivarableMonitorInfo.Index))
                            {
                                ivarableMonitorInfo = new VariableMonitorInfo { ClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType, Index = ivarableMonitorInfo.Index, Value = item.Item3 };
                                break;
                            }
                        }

                    }

                    // Lowercasing has no effect on the digit comparison; "1" picks the off-state
                    // look, anything else the on-state look.
                    if (ivarableMonitorInfo.Value.ToLower() == "1")
                    {
                        ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                        _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OffCaption;

                    }
                    else
                    {
                        ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
                        _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OnCaption;


                    }

                }));
            }
            catch (Exception exp)
            {
                // Logs the namespace of the declaring type with the exception message and stack
                // trace.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, exp.Message, exp.StackTrace);
            }
        }

     
        #endregion Mouse Events


        /// <summary>
        /// Gets the string representation of the variable value from WELDATECVariableManager
        /// </summary>
        /// <returns>
        /// The string representation of the variable value from WELDATECVariableManager.
        /// </returns>
        private string GetValueFromVariable()
        {
            // Returns the manager's stored value only, without the child-update overlay the redraw
            // methods apply.
            VariableMonitorInfo ivarableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault());
            return ivarableMonitorInfo.Value;
        }

       

        #region      Common Run Mode Methods

        /// <summary>
        /// Sets the compiled variable parameter value to galnera parameter object.
        /// </summary>
        /// <param name="variableMappingParamStr">The variable mapping param string.</param>
        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {
            // Stored only; SetDeserializedParameterToRunGalnera parses it, so this must be called
            // first.
            VariableMappingString = variableMappingParamStr;
        }

        /// <summary>
        /// Sets the compiled style parameter value to galnera parameter object.
        /// </summary>
        /// <param name="styleMappingParamStr">The style mapping param string.</param>
        /// <param name="screenHeight">The screen height.</param>
        /// <param name="screenWidth">The screen width.</param>
        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            // Screen size is kept for SetHeightWidthLeftTopAngleToGalnera, which scales the stored
            // geometry when deserializing.
            StyleMappingString = styleMappingParamStr;
            ScreenHeightInUserControl = screenHeight;
            ScreenWidthInUserControl = screenWidth;
        }


      



        /// <summary>
        /// Subscribes the access var changed event.
        /// </summary>
        public void SubscribeAccessVarValueChangedEvent()
        {
            // Looks up the access variable, which is separate from the switched variable.
            VariableMonitorInfo ivarableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());

            if (ivarableMonitorInfo != null)
            {
                // Input is allowed when the variable's value matches the name of
                // AllowAccessFlagType ignoring letter case; when the variable is missing the flag
                // keeps its previous value.
                _SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera = string.Equals(ivarableMonitorInfo.Value.ToLower(), _SwitchControlParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower());
                // Later changes of the access variable go to Vs_PropertyChanged, which recomputes
                // access and opacity.
                ivarableMonitorInfo.SubscribeValueChangedEvent(this.Vs_PropertyChanged);
            }

            // Reads the access variable again; a missing variable gives false, so the control is
            // dimmed to 0.5 opacity.
            if (CheckAndChangeOpacityOfSwitchControl())
            {
                ContentHost.Opacity = 1;
               
            }
            else
            {
                ContentHost.Opacity = 0.5;              
             
            }
        }


        /// <summary>
        /// Checks whether the access variable allows user input.
        /// </summary>
        /// <returns></returns>
        private bool CheckAndChangeOpacityOfSwitchControl()
        {

            // Defaults to no access, covering a missing access variable.
            bool accessOk = false;
            VariableMonitorInfo ivarableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.Index.GetValueOrDefault());

            if (ivarableMonitorInfo != null)
            {

                // Same case-insensitive comparison of value and flag-type name as in
                // SubscribeAccessVarValueChangedEvent.
                accessOk = string.Equals(ivarableMonitorInfo.Value.ToLower(), _SwitchControlParameter.AccessMappingEntity.AllowAccessFlagType.ToString().ToLower());
            }
            return accessOk;

        }


        /// <summary>
        /// Handles the PropertyChanged event of the Vs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Vs_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Access is computed on the thread that raised the change.
            bool accessAllowed = CheckAndChangeOpacityOfSwitchControl();
            


            // BeginInvoke queues the flag and opacity update on the UI thread and returns
            // immediately, so the new access state takes effect slightly later.
            Dispatcher.BeginInvoke(new Action(delegate
            {
                _SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera = accessAllowed;
                if (_SwitchControlParameter.AccessMappingEntity.CanUserProvideInputToGalnera == true)
                    ContentHost.Opacity = 1;
                else
                    ContentHost.Opacity = 0.5;
               
            }));
        }



        /// <summary>
        /// Set deserialized parameter to run galnera.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            // Parses the string stored by SetCompiledVariableParamString into captions, switch
            // type and variable/access mapping.
            _switchControlSerializableVariable = (SwitchControlSerializableVariable)JsonConvert.DeserializeObject(VariableMappingString, typeof(SwitchControlSerializableVariable));

            // Parses the string stored by SetCompiledStyleParamString.
            _switchControlSerializableStyle = (SwitchControlSerializableStyle)JsonConvert.DeserializeObject(StyleMappingString, typeof(SwitchControlSerializableStyle));

            // Applies the stored height, width, left, top and angle, scaled against the screen
            // size given earlier, to the parameter object.
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.SetHeightWidthLeftTopAngleToGalnera(ScreenHeightInUserControl, ScreenWidthInUserControl, _switchControlSerializableStyle.SwitchControlHeight, _switchControlSerializableStyle.SwitchControlWidth, _switchControlSerializableStyle.SwitchControlLeft, _switchControlSerializableStyle.SwitchControlTop, _switchControlSerializableStyle.SwitchControlAngle,_SwitchControlParameter);
            // Marks the parameter as being in the scaled run state.
            _SwitchControlParameter.GalneraEditState = GalneraEditStates.ScaleRun;
            // Must precede the subscriptions below because it copies the variable and access
            // mappings they look up.
            SetDefaultStyle();
            // Copies border, background and font settings after the captions and mappings are set.
            ApplyStyleToSwitchInstanceRunMode();
            // Bindings see the fully filled parameter object only once it is assigned here.
            DataContext = _SwitchControlParameter;
            // Subscribes last, so change events arrive only once style and mappings exist.
            VariableMonitorPropertyChangedConsiderAccessLevel();
        }
        /// <summary>
        /// Variables the monitor property changed consider access level.
        /// </summary>
        private void VariableMonitorPropertyChangedConsiderAccessLevel()
        {
            // The access variable is subscribed only when SetDefaultStyle found an access flag in
            // the deserialized settings.
            if (_SwitchControlParameter.AccessMappingEntity.IsAccessApplied)
            {
                SubscribeAccessVarValueChangedEvent();
            }

            // The null-conditional means that if the mapped variable is not found, no change
            // subscription is made and the look only updates through mouse actions or the
            // default-style calls.
            WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault())?.SubscribeValueChangedEvent(VariablesMonitorDataBase_PropertyChanged);

        }
        /// <summary>
        /// Switch control background based on Variables the monitor data base_ property changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        void VariablesMonitorDataBase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is expected to be the VariableMonitorInfo that raised the change.
            VariableMonitorInfo TempvarabletMonitorInfo = sender as VariableMonitorInfo;


            // Only the exact string "1" counts as true.
            _VariableMonitorInfoValue = TempvarabletMonitorInfo.Value == "1" ? true : false;



            // Redraws from the manager or pending updates, not from the sender's value directly.
            ChangeBackgroundColorByVariable();
        }
        /// <summary>
        /// Changes the background color by variable.
        /// </summary>
        private void ChangeBackgroundColorByVariable()
        {
            int index;
            VariableMonitorInfo ivarableMonitorInfo;
            // Class type as a string, used both for the manager lookup and for matching pending
            // child updates.
            string tem = _SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString();
            // A null index is treated as 0 for lookup and matching.
            index = _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault();
            ivarableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(tem, index);

            // When a pending child update matches class and index, its value (Item3) replaces the
            // manager's, and the search stops at the first match.
            if (CommonExecutorHelper.ChildGalneraVariableValueUpdates != null && (CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable().Count > 0))
            {

                foreach (EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.DataStructures.Quadruple<string, int, string, bool> item in CommonExecutorHelper.ChildGalneraVariableValueUpdates.GetAllUpdatedVariable())
                {
                    if ((item.Item1 == tem) && (item.Item2 == index))
                    {
                        ivarableMonitorInfo = new VariableMonitorInfo { ClassType = _SwitchControlParameter.VariableMappingEntity.VariableClassType, Index = index, Value = item.Item3 };
                        break;
                    }
                }

            }

            // Example: manager has "0" but a pending entry for the same class and index holds "1",
            // so the off-state style and OffCaption are shown.
            if (ivarableMonitorInfo.Value == "1")
            {
                ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OffCaption;

            }
            else
            {
                // Any value other than "1" falls here, so on-state style and OnCaption also cover
                // empty or unexpected values.
                ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OnCaption;


            }
        }


     
        #endregion Common Run Mode Methods
        /// <summary>
        /// Applies the serialized styles to the switch parameter in run mode.
        /// </summary>
        private void ApplyStyleToSwitchInstanceRunMode()
        {

            // Border settings are copied field by field into the bound parameter object.
            _SwitchControlParameter.BorderMappingEntity.LineColor = _switchControlSerializableStyle.BorderMappingEntity.LineColor;
            _SwitchControlParameter.BorderMappingEntity.LineWidth = _switchControlSerializableStyle.BorderMappingEntity.LineWidth;
            _SwitchControlParameter.BorderMappingEntity.LineType = _switchControlSerializableStyle.BorderMappingEntity.LineType;

            //set Offbackground specific properties
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType = _switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity = _switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.Opacity;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundColor = _switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgColor;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FontColor = _switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FontColor;
            // The stored image path is converted through GetCompiledScrPathForExecutor before use.
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.BgImageFullPath);

            // An opacity of exactly 0 is stored as 0.01, so the saved off-state opacity is never
            // zero.
            if (_SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity == 0)
            {
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity = 0.01;
            }
            //set Onbackground specific properties
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FillType = _switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FillType;
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Opacity = _switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.Opacity;
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundColor = _switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgColor;
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.FontColor = _switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.FontColor;
            // On-state image path is converted the same way as the off-state path.
            _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(_switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities.BgImageFullPath);
            // Same clamp: opacity exactly 0 becomes 0.01.
            if (_SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Opacity == 0)
            {
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Opacity = 0.01;
            }


            //set Font Parameters specific to run and common to edit and run
            _SwitchControlParameter.FontMappingEntity.HAlignment = _switchControlSerializableStyle.FontMappingEntity.HAlignment;
            // Font alignment, size, style and type are copied from the deserialized style.
            _SwitchControlParameter.FontMappingEntity.VAlignment = _switchControlSerializableStyle.FontMappingEntity.VAlignment;
            _SwitchControlParameter.FontMappingEntity.TextFontSize = _switchControlSerializableStyle.FontMappingEntity.TextFontSize;
            _SwitchControlParameter.FontMappingEntity.TextFontStyle = _switchControlSerializableStyle.FontMappingEntity.TextFontStyle;
            _SwitchControlParameter.FontMappingEntity.TextFontType = _switchControlSerializableStyle.FontMappingEntity.TextFontType;


            // The private fields end up referencing the parameter's own entities, not copies of
            // them.
            _borderMappingEntity = _SwitchControlParameter.BorderMappingEntity;
            _fontMappingEntity = _SwitchControlParameter.FontMappingEntity;
            _OffStateBGCommonEnt = _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity;
            _OnStateBGCommonEnt = _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity;
        }



        /// <summary>
        /// Sets the default styleensures that no missing color string, image name etc show up in galnera
        /// called when there is any additional change in paramters like onBackground/OffBackground imagename etc
        /// </summary>
        private void SetDefaultStyle()
        {


            // Captions are set only when the off-state fill type is Image; for any other fill type
            // both captions are cleared; the on-state fill type is not checked.
            if (_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities.FillType == FillType.Image)
            {
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OffCaption;
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OnCaption;
            }
            else
            {
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = string.Empty;
                _SwitchControlParameter.SwitchBackgroundMapping.OnStateSwitchBackgroundCommonEntity.Caption = string.Empty;
            }


            // The mapped class type and index come from the deserialized variable settings; every
            // value lookup in this class uses these.
            _SwitchControlParameter.VariableMappingEntity.VariableClassType = _switchControlSerializableVariable.SwitchControlSerializableVariableMapping.VarClassType;
            _SwitchControlParameter.VariableMappingEntity.Index = _switchControlSerializableVariable.SwitchControlSerializableVariableMapping.VarIndex;
            // Switch type decides whether mouse presses toggle (TypeOne) or only refresh on
            // double-click (TypeTwo).
            _SwitchControlParameter.SwitchType = _switchControlSerializableVariable.SwitchType;

            // A set AccessOnFlagType turns access control on; the class type and index are then
            // read with .Value, so they are expected to be set whenever the flag is.
            if (_switchControlSerializableVariable.SwitchControlSerializableAccess.AccessOnFlagType != null)
            {
                _SwitchControlParameter.AccessMappingEntity.IsAccessApplied = true;
                _SwitchControlParameter.AccessMappingEntity.AllowAccessFlagType = _switchControlSerializableVariable.SwitchControlSerializableAccess.AccessOnFlagType.Value;
                _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.VariableClassType = _switchControlSerializableVariable.SwitchControlSerializableAccess.AccessClassType.Value;
                _SwitchControlParameter.AccessMappingEntity.VariableMappingEntity.Index = _switchControlSerializableVariable.SwitchControlSerializableAccess.AccessIndex.Value;
            }
            else
            {
                // Without an access flag, VariableMonitorPropertyChangedConsiderAccessLevel skips
                // the access subscription.
                _SwitchControlParameter.AccessMappingEntity.IsAccessApplied = false;
            }

            // Tooltip text is built from the mapping just assigned, so it must come after those
            // lines.
            _SwitchControlParameter.VariableMappingEntity.ToolTipString = CommonExecutorHelper.GetToolTip(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.ToString());
           
        }


       
        /// <summary>
        /// Converts the string to required return types.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="type">The type of the return object.</param>
        /// <returns></returns>
        private object ConvertStringToType(string value, Type type)
        {
            // Uses the TypeDescriptor converter registered for the target type; no caller appears
            // in this class.
            return TypeDescriptor.GetConverter(type).ConvertFromString(value);
        }


        #region Default Style and default text for Galnera Handle Change Events

        /// <summary>
        /// Applies the default style.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            // Runs InvokeAction_ToSetDefaultStyle synchronously on the UI thread, so callers on
            // other threads return only after the restyle.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(this.InvokeAction_ToSetDefaultStyle));
        }

        public void ApplyDefaultTextToGalnera()
        {
            // Runs InvokeAction_ToSetDefaultText synchronously on the UI thread.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(this.InvokeAction_ToSetDefaultText));
        }

        /// <summary>
        /// Changes the switch background.
        /// </summary>
        /// <param name="switchBackgroundSerializableEntities">The switch background serializable entities.</param>
        private void ChangeSwitchBackground(SwitchBgSerializableEntities switchBackgroundSerializableEntities)
        {
            // Whichever state's style is passed, it is written into the off-state entity, which
            // therefore always holds the look being displayed.
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FillType = switchBackgroundSerializableEntities.FillType;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity = switchBackgroundSerializableEntities.Opacity;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundColor = switchBackgroundSerializableEntities.BgColor;
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.FontColor = switchBackgroundSerializableEntities.FontColor;
            // Image path goes through the same conversion as in ApplyStyleToSwitchInstanceRunMode.
            _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(switchBackgroundSerializableEntities.BgImageFullPath);

            // Opacity exactly 0 is stored as 0.01, the same clamp as in the initial style copy.
            if (_SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity == 0)
            {
                _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Opacity = 0.01;
            }
        }



        /// <summary>
        /// Invoke_s the action_ to set default style.
        /// </summary>
        private void InvokeAction_ToSetDefaultStyle()
        {

            // Restores border, both backgrounds and font from the deserialized style, which also
            // resets the off-state entity to the off-state look.
            ApplyStyleToSwitchInstanceRunMode();
            // The manager value alone decides here, without the pending child-update overlay.
            VariableMonitorInfo variableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault());

            // If the variable is missing, the off-state look set just above stays in place.
            if (variableMonitorInfo != null)
            {
                if (variableMonitorInfo.Value == "1")
                {
                    ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OffStateBgSerializableEntities);
                }
                else
                {
                    ChangeSwitchBackground(_switchControlSerializableStyle.SwitchBackgroundEntities.OnStateBgSerializableEntities);
                }
            }

            // Border and font are copied again from the same deserialized style after the
            // background choice.
            _SwitchControlParameter.BorderMappingEntity.LineColor = _switchControlSerializableStyle.BorderMappingEntity.LineColor;
            _SwitchControlParameter.BorderMappingEntity.LineWidth = _switchControlSerializableStyle.BorderMappingEntity.LineWidth;
            _SwitchControlParameter.BorderMappingEntity.LineType = _switchControlSerializableStyle.BorderMappingEntity.LineType;

            _SwitchControlParameter.FontMappingEntity.HAlignment = _switchControlSerializableStyle.FontMappingEntity.HAlignment;
            _SwitchControlParameter.FontMappingEntity.VAlignment = _switchControlSerializableStyle.FontMappingEntity.VAlignment;
            _SwitchControlParameter.FontMappingEntity.TextFontSize = _switchControlSerializableStyle.FontMappingEntity.TextFontSize;
            _SwitchControlParameter.FontMappingEntity.TextFontStyle = _switchControlSerializableStyle.FontMappingEntity.TextFontStyle;
            _SwitchControlParameter.FontMappingEntity.TextFontType = _switchControlSerializableStyle.FontMappingEntity.TextFontType;

            // DataContext is reassigned to the same parameter object after the restyle.
            DataContext = _SwitchControlParameter;
        }

        /// <summary>
        /// Invoke_s the action_ to set default text.
        /// </summary>
        private void InvokeAction_ToSetDefaultText()
        {
            // Only the caption is refreshed; the manager value alone decides, without the
            // child-update overlay.
            VariableMonitorInfo variableMonitorInfo = WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(_SwitchControlParameter.VariableMappingEntity.VariableClassType.ToString(), _SwitchControlParameter.VariableMappingEntity.Index.GetValueOrDefault());

            // If the variable is missing the caption is left unchanged.
            if (variableMonitorInfo != null)
            {
                if (variableMonitorInfo.Value == "1")
                {
                    // "1" gives OffCaption and anything else OnCaption, matching the background
                    // rule elsewhere.
                    _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OffCaption;

                }
                else
                {
                    _SwitchControlParameter.SwitchBackgroundMapping.OffStateSwitchBackgroundCommonEntity.Caption = _switchControlSerializableVariable.OnCaption;

                }
            }
            // DataContext is reassigned after the caption update.
            DataContext = _SwitchControlParameter;
        }
        #endregion Default Style and default text for Galnera Handle Change Events
        #region IRunGalnera Members

        /// <summary>
        /// Explicit interface member; it returns the base control's screen ID unchanged.
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            return base.GetScreenID();
        }

        #endregion
    }
}
