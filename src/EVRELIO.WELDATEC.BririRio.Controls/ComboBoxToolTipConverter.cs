/*
 * Looks up a localized tooltip for an enum value, keyed by the converter parameter, an underscore
 * and the value's text; the conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;

namespace EVRELIO.WELDATEC.BririRio.Controls
{
    /// <summary>
    /// Converter class to Convert and ConvertBack between the Display
    /// and Actual values of Combobox enum value using Language
    /// </summary>
    public class ComboBoxToolTipConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            object toolTip = DependencyProperty.UnsetValue;

            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    // Example: value High with parameter "Level" looks up "Level_High"; a null
                    // parameter looks up "_High".
                    toolTip = LocalizationManager.GetString(parameter?.ToString() + "_" + value.ToString());
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "Convert" + ex.Message, ex.StackTrace);   
            }

            // This is UnsetValue when the value is null or unset, or when the lookup throws; the
            // exception is only logged.
            return toolTip;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Calling the reverse conversion always throws.
            throw new NotImplementedException("ConvertBack is not Implemented.");
        }
    }
}
