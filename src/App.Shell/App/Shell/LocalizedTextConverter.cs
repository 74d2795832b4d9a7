/*
 * Binding converter that replaces a non-empty string with its localized text from
 * LocalizationManager; any other value, and every value converted back, passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using EVRELIO.WELDATEC.Localization;

namespace App.Shell
{
    public sealed class LocalizedTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string stringValue && !string.IsNullOrEmpty(stringValue))
            {
                return LocalizationManager.GetString(stringValue);
            }
            // Null, empty strings and non-string values are returned as they are.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
