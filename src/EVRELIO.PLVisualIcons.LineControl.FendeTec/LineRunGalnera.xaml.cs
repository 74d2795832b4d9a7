/*
 * Run-mode line control that receives compiled trigger and style strings and builds its displayed
 * line from them. Call SetCompiledStyleParamString before SetDeserializedParameterToRunGalnera,
 * which deserializes the style JSON, positions the line for the stored screen size, marks it
 * Running and binds it as DataContext. Afterwards, ApplyDefaultStyleToGalnera reapplies the stored
 * border settings on the UI thread.
 */
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using System;
using System.Windows.Threading;
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.LineControl.Common;

namespace EVRELIO.PLVisualIcons.LineControl.FendeTec.RunMode
{
    public class LineRunGalnera : LineUserControl, IRunGalnera
    {
        #region Constructor
        public LineRunGalnera()
        {

        }
        #endregion

        #region IGalnera Members
        public void SetCompiledTriggerParamString(string triggerMappingParamStr)
        {
            TriggerMappingString = triggerMappingParamStr;
        }

        public void SetCompiledVariableParamString(string variableMappingParamStr)
        {

        }     

        public void SetCompiledStyleParamString(string styleMappingParamStr, double screenHeight, double screenWidth)
        {
            StyleMappingString = styleMappingParamStr;
            ScreenHeightInUserControl = screenHeight;
            ScreenWidthInUserControl = screenWidth;
        }

        /// <summary>
        /// Stays null until SetDeserializedParameterToRunGalnera runs, so the border-copy methods
        /// need that call first.
        /// </summary>
        LineSerializableStyle lieSerializableStyle;
        /// <summary>
        /// Must run after SetCompiledStyleParamString, since it reads StyleMappingString and the
        /// stored screen size; the deserialized style is kept for later calls to
        /// ApplyDefaultStyleToGalnera.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            lieSerializableStyle = (LineSerializableStyle)JsonConvert.DeserializeObject(StyleMappingString, typeof(LineSerializableStyle));

            // Passes the stored screen height and width along with the style's start, end and
            // angle values, and hands over _LineParameter as the target.
            _LineParameter.BackgroundCommonEntities.SetStartxStartyEndxEndyToLineGalnera(ScreenHeightInUserControl, ScreenWidthInUserControl, lieSerializableStyle.LineParamStartx, lieSerializableStyle.LineParamStarty,
                                lieSerializableStyle.LineParamEndx, lieSerializableStyle.LineParamEndy, lieSerializableStyle.LineParamAngle, _LineParameter);

            _LineParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Running;

            LieSetRunSpecificPropertyToLine();
            this.DataContext = _LineParameter;
        }

        private void LieSetRunSpecificPropertyToLine()
        {
            // Only color, width and line type are copied from the deserialized border; other
            // border settings on _LineParameter are left as they are.
            _LineParameter.BorderMappingEntity.LineColor = lieSerializableStyle.BorderMappingEntity.LineColor;
            _LineParameter.BorderMappingEntity.LineWidth = lieSerializableStyle.BorderMappingEntity.LineWidth;
            _LineParameter.BorderMappingEntity.LineType = lieSerializableStyle.BorderMappingEntity.LineType;
        }

        public void ApplyDefaultStyleToGalnera()
        {
            // Invoke runs ApplyDefaultStyle synchronously on the control's dispatcher thread, so
            // callers on other threads can update bound state; the caller blocks until it
            // finishes.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(ApplyDefaultStyle));
        }       

        public void ApplyDefaultTextToGalnera()
        {

        }

        private void ApplyDefaultStyle()
        {
            LieSetRunSpecificPropertyToLine();
            this.DataContext = _LineParameter;            
        }

        long IRunGalnera.GetScreenID()
        {
            // Explicit interface member that forwards to the base class implementation.
            return base.GetScreenID();
        }
        #endregion
    }
}
