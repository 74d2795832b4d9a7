using System;
using System.Globalization;
using System.Windows.Data;


namespace EVRELIO.WELDATEC.BririRio.Controls
{
    /// <summary>
    /// Converter class to Convert and ConvertBack between the Display
    /// and Actual values of VariableNameID from FriendlyName
    /// </summary>
    public class IdtoNameConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string displayValue = string.Empty;

            return displayValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
