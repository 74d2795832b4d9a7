/*
 * Turns an enum value into a key and display-text pair for a combo box, and parses the key back
 * into the bound enum type. Convert builds the localization key from the converter parameter, an
 * underscore and the value's text, so the parameter acts as a prefix for the lookup. ConvertBack
 * reads only the pair's Key, so the display text plays no part in the round trip. Both methods log
 * exceptions and return a fallback instead of throwing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Logger;
using System.Collections.Generic;
using EVRELIO.WELDATEC.Localization;
using System.Linq;
using System.Windows;

namespace EVRELIO.WELDATEC.BririRio.Controls
{
    /// <summary>
    /// Converter class to Convert and ConvertBack between the Display
    /// and Actual values of Combobox enum value
    /// </summary>
    public class ComboBoxEnumConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Both strings stay empty when the value is null or unset. If the lookup throws, the
            // key is kept and the text stays empty. Example: value Red with parameter "Color"
            // gives key "Red" and lookup "Color_Red"; a null parameter gives "_Red".
            string key = string.Empty;
            string displayValue = string.Empty;

            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    key = value.ToString();
                    displayValue = LocalizationManager.GetString(parameter?.ToString() + "_" + key);
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "Convert" + ex.Message, ex.StackTrace);   
            }

            // A pair is returned in every case, never UnsetValue.
            return new KeyValuePair<string, string>(key, displayValue);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding to leave the source unchanged when the value is missing
            // or parsing fails.
            object returnValue = DependencyProperty.UnsetValue;

            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    KeyValuePair<string, string> keyValuePair = (KeyValuePair<string, string>)value;
                    string keyName = keyValuePair.Key;

                    // Enum.Parse needs the enum type itself, so for a Color? property the inner
                    // Color is used.
                    if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        targetType = targetType.GetGenericArguments().First();
                    }

                    returnValue = Enum.Parse(targetType, keyName);
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "ConvertBack" + ex.Message, ex.StackTrace);   
            }

            return returnValue;
        }
    }
}
