/*
 * Drives a run-time numeric label from two JSON settings strings and the screen size, which must
 * be handed in before SetDeserializedParameterToRunGalnera runs. That method deserializes both
 * strings, copies their values onto _NumericLabelParameter, binds it as DataContext and subscribes
 * to the monitored variable. After that, each value change writes new text into
 * OptionMapping.DummyInput, and date-time values are reformatted for the current culture. A
 * subscription held while the control is loaded keeps tooltip settings in step with the shared
 * ExecutorUIController. The default-style and default-text methods replay parts of the stored
 * settings on the UI thread.
 */
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.PLVisualIcons.ExecutorMediator.FENDETEC;
using EVRELIO.PLVisualIcons.NumericLabelControl.Common;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ExecutorMediator;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.FendeTec.RunMode
{
    /// <summary>
    /// This entity is responsible for supply the time broadcasted value from executor and other methods
    /// </summary>
    public class NumericLabelRunGalnera : NumericLabelUserControl, IRunGalnera
    {
        /// <summary>
        /// Holds the deserialized style settings. It is filled only in
        /// SetDeserializedParameterToRunGalnera and read again by SetDefaultStyle, so that method
        /// must have run before a default-style request.
        /// </summary>
        NumericLabelSerializableStyle _NumericLabelSerializableStyle;
        /// <summary>
        /// Holds the deserialized variable and option settings. SetDefaultText reads the caption
        /// from it, so it too depends on SetDeserializedParameterToRunGalnera having run first.
        /// </summary>
        NumericLabelSerializableVariable _NumericLabelSerializableVariable;

        #region Constructor

        public NumericLabelRunGalnera()
        {
            // The handler is attached while the control is loaded, and before any mapping is loaded,
            // so it can fire before the variable settings exist.
            ExecutorUIController.Instance.SubscribeWhileLoaded(this, ExecutorUIController_PropertyChanged);
        }
        
        #endregion

        #region EventHandler

        /// <summary>
        /// Reacts only to two property names on the shared controller and ignores every other
        /// change notification.
        /// </summary>
        void ExecutorUIController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsToolTipEnable")
            {
                // Copies the global tooltip switch onto this label's mapping entity, so every
                // label follows the same on/off state.
                _NumericLabelParameter.VariableMappingEntity.IsToolTipEnable = ExecutorUIController.Instance.IsToolTipEnable;
            }
            else if (e.PropertyName == "IsToolTipStringHavingValue")
            {
                // Rebuilds the tooltip text from the current variable class type and index, the
                // same key that SetVariableMappingParameter uses at load time.
                _NumericLabelParameter.VariableMappingEntity.ToolTipString =
                  CommonExecutorHelper.GetToolTip(_NumericLabelParameter.VariableMappingEntity.VariableClassType.ToString(),
                                                  _NumericLabelParameter.VariableMappingEntity.Index.ToString());
            }
        }

        #endregion

        #region IGalnera Members
        /// <summary>
        /// This method is used for Setting set compiled variable parameter string.
        /// </summary>
        /// <param name="variableMappingParamStr">The variable mapping parameter string.</param>
        public void SetCompiledVariableParamString(String variableMappingParamStr)
        {
            // Stores the raw JSON only. Nothing is parsed until
            // SetDeserializedParameterToRunGalnera.
            VariableMappingString = variableMappingParamStr;
        }

        /// <summary>
        /// This method is used for Setting set compiled style parameter string.
        /// </summary>
        /// <param name="styleMappingParamStr">The style mapping parameter string.</param>
        public void SetCompiledStyleParamString(String styleMappingParamStr, double screenHeight, double screenWidth)
        {
            // The style JSON and the screen size are stored together because the sizing step in
            // SetDeserializedParameterToRunGalnera needs both.
            StyleMappingString = styleMappingParamStr;
            ScreenHeightInUserControl = screenHeight;
            ScreenWidthInUserControl = screenWidth;

        }

        /// <summary>
        /// This method is used for Setting get ure cahnge data.
        /// </summary>
        public void SetDeserializedParameterToRunGalnera()
        {
            // Requires VariableMappingString to have been set by SetCompiledVariableParamString.
            // The JSON text must match the NumericLabelSerializableVariable shape.
            _NumericLabelSerializableVariable = (NumericLabelSerializableVariable)Newtonsoft.Json.JsonConvert
                .DeserializeObject(VariableMappingString, typeof(NumericLabelSerializableVariable));

            // Requires StyleMappingString from SetCompiledStyleParamString. The sizing call and
            // SetStyleMappingParameter read its values.
            _NumericLabelSerializableStyle = (NumericLabelSerializableStyle)Newtonsoft.Json.JsonConvert
                .DeserializeObject(StyleMappingString, typeof(NumericLabelSerializableStyle));

            // Passes the stored screen size together with the saved height, width, left, top and
            // angle to the background helper, which also receives _NumericLabelParameter.
            _NumericLabelParameter.BackgroundEntities.SetHeightWidthLeftTopAngleToGalnera(
                               ScreenHeightInUserControl, ScreenWidthInUserControl,
                               _NumericLabelSerializableStyle.NumericLabelParamHeight,
                               _NumericLabelSerializableStyle.NumericLabelParamWidth,
                               _NumericLabelSerializableStyle.NumericLabelParamLeft,
                               _NumericLabelSerializableStyle.NumericLabelParaamTop,
                               _NumericLabelSerializableStyle.NumericLabelParamAngle,
                               _NumericLabelParameter);
            // Marks the parameter as being in run state before any mapped values are applied.
            _NumericLabelParameter.GalneraEditState = GalneraEditStates.Run;
            // Variable mapping is applied before the subscription at 107, because
            // ExecutorStartCommand reads the class type and index set here.
            SetVariableMappingParameter();
            SetStyleMappingParameter();
            // DataContext is assigned only after all values are copied, so bindings first read a
            // fully filled parameter object.
            this.DataContext = _NumericLabelParameter;
            // Subscribing last means change events arrive only once the caption, unit and style
            // are in place.
            ExecutorStartCommand();
        }
        private void ExecutorStartCommand()
        {
            // Looks up the monitored variable by the class-type name and index taken from the
            // deserialized mapping.
            string className = _NumericLabelParameter.VariableMappingEntity.VariableClassType.ToString();
            // A null Index becomes 0 through GetValueOrDefault, so a mapping with no index
            // subscribes to index 0.
            int indexValue = _NumericLabelParameter.VariableMappingEntity.Index.GetValueOrDefault();
            WELDATECVariableManager.Instance.GetVariableBaseonClassAndIndex(className, indexValue)
                ?.SubscribeValueChangedEvent(DataChangeEvent);
        }
        /// <summary>
        /// Runs for each value change of the subscribed variable and writes the new text into
        /// DummyInput, which the binding displays.
        /// </summary>
        private void DataChangeEvent(object sender, PropertyChangedEventArgs e)
        {
            VariableMonitorInfo x = sender as VariableMonitorInfo;

            // Only DATETIME variables are reformatted. Every other class type passes its Value
            // text through unchanged.
            if (x.ClassType == ClassType.TP_TIME_DATE || x.ClassType == ClassType.Sio_TIME_DATE)
            {

                _NumericLabelParameter.OptionMapping.DummyInput = ConvertToSystemDateFormat(x.Value);
                // The early return stops the raw value at 126 from overwriting the converted text.
                return;
            }
            _NumericLabelParameter.OptionMapping.DummyInput = x.Value;

        }
        /// <summary>
        /// Accepts exactly two-digit day, two-digit month and four-digit year separated by dashes,
        /// followed by 24-hour hours, minutes and seconds. ToString with the current culture
        /// produces that culture's general short-date and long-time form. Any text that does not
        /// match this exact layout, such as one with slashes or a 12-hour suffix, comes back
        /// unchanged. A null input also fails parsing and comes back as null.
        /// </summary>
        public static string ConvertToSystemDateFormat(string input)
        {
            // Define the exact input format
            string inputFormat = "dd-MM-yyyy HH:mm:ss";

            // Try to parse the input string
            if (System.DateTime.TryParseExact(input, inputFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out System.DateTime parsedDate))
            {
                // Format the parsed date using the current culture's default format
                return parsedDate.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                // Return the input unchanged if parsing fails
                return input;
            }
        }

        /// <summary>
        /// This method is used for Setting set variable mapping parameter.
        /// </summary>
        private void SetVariableMappingParameter()
        {
            // Copies the index and class type first, because the tooltip lookup at 157 and the
            // later subscription both use them.
            _NumericLabelParameter.VariableMappingEntity.Index = _NumericLabelSerializableVariable.NumericLabelSerializableVariableMapping.VarIndex;
            _NumericLabelParameter.VariableMappingEntity.VariableClassType = _NumericLabelSerializableVariable.NumericLabelSerializableVariableMapping.VarClassType;
            _NumericLabelParameter.OptionMapping.Caption = _NumericLabelSerializableVariable.NumericLabelSerializableOption.OptionCaption;
            _NumericLabelParameter.OptionMapping.Unit = _NumericLabelSerializableVariable.NumericLabelSerializableOption.OptionUnit;
            // DummyInput starts with this fixed text and keeps it until the first change event
            // replaces it.
            _NumericLabelParameter.OptionMapping.DummyInput = "12/02/2024 12:10:28 PM";
            // The nullable Index is turned into text for the tooltip key.
            _NumericLabelParameter.VariableMappingEntity.ToolTipString =
                CommonExecutorHelper.GetToolTip(_NumericLabelParameter.VariableMappingEntity.VariableClassType.ToString(),
                                                _NumericLabelParameter.VariableMappingEntity.Index.ToString());

        }
        /// <summary>
        /// This method is used for Setting set StyleMappingParameter.
        /// </summary>
        private void SetStyleMappingParameter()
        {
            _NumericLabelParameter.InputboxStyleMapping.InnerLineColor = _NumericLabelSerializableStyle.NumericLabelSerializableInnerBorder.InnerLineColor;
            // Border width and type are stored as names and turned back into their enum values
            // through ConvertFromString. An unknown name throws here.
            _NumericLabelParameter.InputboxStyleMapping.InnerLineWidth = (BorderWidthSizeType)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableInnerBorder.InnerLineWidth, typeof(BorderWidthSizeType));
            _NumericLabelParameter.InputboxStyleMapping.InnerLineType = (BorderStyle)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableInnerBorder.InnerLineType, typeof(BorderStyle));
            _NumericLabelParameter.InputboxStyleMapping.OuterLineColor = _NumericLabelSerializableStyle.NumericLabelSerializableOuterBorder.OuterLineColor;
            _NumericLabelParameter.InputboxStyleMapping.OuterLineWidth = (BorderWidthSizeType)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableOuterBorder.OuterLineWidth, typeof(BorderWidthSizeType));
            _NumericLabelParameter.InputboxStyleMapping.OuterLineType = (BorderStyle)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableOuterBorder.OuterLineType, typeof(BorderStyle));
            _NumericLabelParameter.BackgroundEntities.FillType = _NumericLabelSerializableStyle.BackgroundEntities.FillType;
            _NumericLabelParameter.BackgroundEntities.ImageSizeType = _NumericLabelSerializableStyle.BackgroundEntities.ImageSizeType;
            _NumericLabelParameter.BackgroundEntities.BackgroundColor = _NumericLabelSerializableStyle.BackgroundEntities.BackgroundColor;
            _NumericLabelParameter.BackgroundEntities.ThumbType = _NumericLabelSerializableStyle.BackgroundEntities.ThumbType;
            _NumericLabelParameter.BackgroundEntities.Opacity = _NumericLabelSerializableStyle.BackgroundEntities.Opacity;
            // The stored compiled image path is passed through FendeTecExecutorHelper instead of
            // being copied as stored.
            _NumericLabelParameter.BackgroundEntities.BackgroundImageFullPath = FendeTecExecutorHelper.GetCompiledScrPathForExecutor(_NumericLabelSerializableStyle.BackgroundEntities.CompiledBackgroundImageFullPath);
            _NumericLabelParameter.BackgroundEntities.ImageAngle = _NumericLabelSerializableStyle.BackgroundEntities.ImageAngle;

            // Only an exact zero is affected. For example, 0.5 passes unchanged, but 0 becomes
            // 0.01 and typeHidden stops receiving hit tests.
            if (_NumericLabelParameter.BackgroundEntities.Opacity == 0)
            {
                typeHidden.IsHitTestVisible = false;
                _NumericLabelParameter.BackgroundEntities.Opacity = 0.01;
            }
            _NumericLabelParameter.LayoutMapping.IsFontChecked = _NumericLabelSerializableStyle.IsFontChecked;
            // When IsFontChecked is false, the unit and caption font and alignment values keep
            // whatever the parameter already holds. Only the flag itself is copied.
            if (_NumericLabelSerializableStyle.IsFontChecked)
            {
                _NumericLabelParameter.LayoutMapping.UnitFontColor = _NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitFontColor;
                _NumericLabelParameter.LayoutMapping.UnitFontType = new IfFontFamily() { FamilyName = _NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitFontType };
                _NumericLabelParameter.LayoutMapping.UnitFontStyle = (GalneraFontStyleEnum)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitFontStyle, typeof(GalneraFontStyleEnum));
                _NumericLabelParameter.LayoutMapping.UnitFontSize = _NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitFontSize;
                // The alignment settings are nullable in the stored style, and .Value takes their
                // contents directly.
                _NumericLabelParameter.LayoutMapping.UnitHorizontalAlignment = _NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitHorizontalAlignment.Value;
                _NumericLabelParameter.LayoutMapping.UnitVerticalAlignment = _NumericLabelSerializableStyle.NumericLabelSerializableUnit.UnitVerticalAlignment.Value;
                _NumericLabelParameter.LayoutMapping.CaptionFontColor = _NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionFontColor;
                _NumericLabelParameter.LayoutMapping.CaptionFontType = new IfFontFamily() { FamilyName = _NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionFontType };
                _NumericLabelParameter.LayoutMapping.CaptionFontStyle = (GalneraFontStyleEnum)ConvertFromString(_NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionFontStyle, typeof(GalneraFontStyleEnum));
                _NumericLabelParameter.LayoutMapping.CaptionFontSize = _NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionFontSize;
                _NumericLabelParameter.LayoutMapping.CaptionHorizontalAlignment = _NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionHorizontalAlignment.Value;
                _NumericLabelParameter.LayoutMapping.CaptionVerticalAlignment = _NumericLabelSerializableStyle.NumericLabelSerializableCaption.CaptionVerticalAlignment.Value;
            }
            // Each column width is its stored ratio multiplied by the parameter's current Width,
            // in pixels. For example, a ratio of 0.25 with Width 240 gives 60 pixels. During load
            // this runs after the sizing call at 95.
            _NumericLabelParameter.LayoutMapping.CaptionColWidth =
                new IfGridLength()
                {
                    Pixels = _NumericLabelSerializableStyle.NumericLabelSerializableCellRatio.CaptionColWidth * _NumericLabelParameter.Width,
                    GridUnitType = IfGridUnitType.Pixel
                };
            _NumericLabelParameter.LayoutMapping.InputColWidth =
              new IfGridLength()
              {
                  Pixels = _NumericLabelSerializableStyle.NumericLabelSerializableCellRatio.InputColWidth * _NumericLabelParameter.Width,
                  GridUnitType = IfGridUnitType.Pixel
              };
            _NumericLabelParameter.LayoutMapping.UnitColWidth =
                new IfGridLength()
                {
                    Pixels = _NumericLabelSerializableStyle.NumericLabelSerializableCellRatio.UnitColWidth * _NumericLabelParameter.Width,
                    GridUnitType = IfGridUnitType.Pixel
                };
            // The value-text font settings are copied whether or not IsFontChecked is set.
            _NumericLabelParameter.FontMappingEntity.HAlignment = _NumericLabelSerializableStyle.FontMappingEntity.HAlignment;
            _NumericLabelParameter.FontMappingEntity.VAlignment = _NumericLabelSerializableStyle.FontMappingEntity.VAlignment;
            _NumericLabelParameter.FontMappingEntity.TextFontSize = _NumericLabelSerializableStyle.FontMappingEntity.TextFontSize;
            _NumericLabelParameter.FontMappingEntity.TextFontStyle = _NumericLabelSerializableStyle.FontMappingEntity.TextFontStyle;
            _NumericLabelParameter.FontMappingEntity.TextFontType = _NumericLabelSerializableStyle.FontMappingEntity.TextFontType;
            _NumericLabelParameter.FontMappingEntity.TextFontColor = _NumericLabelSerializableStyle.FontMappingEntity.TextFontColor;
        }

        /// <summary>
        /// Convert the incoming Type to the Original type
        /// </summary>
        private object ConvertFromString(string strValue, System.Type enumType)
        {
            // For the enum types used here, the converter parses the stored name into the matching
            // member.
            TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(enumType);
            return converter.ConvertFromString(strValue);
        }

        #endregion
        #region IRunGalnera Members

        /// <summary>
        /// This method is used for Apply Default Style To Galnera.
        /// </summary>
        public void ApplyDefaultStyleToGalnera()
        {
            // Dispatcher.Invoke runs SetDefaultStyle synchronously on the control's UI thread, so
            // a caller on another thread blocks until the style has been reapplied.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(SetDefaultStyle));
        }

        /// <summary>
        /// This Service Will ApplyDefaultTextToGalnera
        /// </summary>
        public void ApplyDefaultTextToGalnera()
        {
            // Uses the same synchronous dispatcher pattern as ApplyDefaultStyleToGalnera, for the
            // caption only.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(SetDefaultText));
        }

        /// <summary>
        /// The Galnera Will Fetch The Screen ID
        /// </summary>
        long IRunGalnera.GetScreenID()
        {
            // The explicit interface member forwards to the GetScreenID available on this class,
            // so callers holding an IRunGalnera get the same ID.
            return GetScreenID();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Ths Is Used To Set Default Style
        /// </summary>
        private void SetDefaultStyle()
        {
            // Replays the whole style mapping from the already deserialized settings. This
            // includes the opacity rule and the column widths recomputed from the current Width.
            SetStyleMappingParameter();
            // Reassigning DataContext makes the bindings pick up the reapplied values.
            this.DataContext = _NumericLabelParameter;
        }
        /// <summary>
        /// This Is Used To Set Default Text
        /// </summary>
        private void SetDefaultText()
        {
            // Only the caption is restored. The unit and the live value in DummyInput are left as
            // they are.
            _NumericLabelParameter.OptionMapping.Caption = _NumericLabelSerializableVariable.NumericLabelSerializableOption.OptionCaption;
            this.DataContext = _NumericLabelParameter;

        }

        #endregion
    }
}
