/*
 * Maps an enum value to the checked state of one radio button and back. The converter parameter
 * names the enum member that the button stands for. Each button in a group binds to the same
 * property with its own parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EVRELIO.WELDATEC.Logger;

namespace EVRELIO.WELDATEC.BririRio.Controls
{
    /// <summary>
    /// Converter class to Convert and ConvertBack between the Display
    /// and Actual values of RadioButton enum combination
    /// </summary>
    public class RadioButtonEnumtoBoolConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            bool toolTip = false;

            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    // The match is on text, so value Manual with parameter "Manual" gives true. A
                    // null parameter throws here; the exception is logged and false is returned.
                    if (value.ToString() == parameter.ToString())
                    {
                        toolTip = true;
                    }
                    else
                    {
                        toolTip = false;
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "Convert" + ex.Message, ex.StackTrace);   
            }

            return toolTip;

        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // An unchecked button returns UnsetValue, so it never overwrites the source. Only the
            // newly checked button writes its member.
            object returnValue = DependencyProperty.UnsetValue;

            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    if ((bool)value == true)
                    {
                        // An unknown name makes Enum.Parse throw; this is logged and UnsetValue is
                        // returned.
                        returnValue = Enum.Parse(targetType, parameter.ToString()); 
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "Convert" + ex.Message, ex.StackTrace);   
            }

            return returnValue; 
        }
    }
}
