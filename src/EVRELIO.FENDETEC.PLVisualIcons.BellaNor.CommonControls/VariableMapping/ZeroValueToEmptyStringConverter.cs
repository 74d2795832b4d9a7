/*
 * Shows a boxed integer zero as an empty string and turns an empty string back into integer 0; all
 * other values pass through.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping
{
    using System;
    using System.Windows.Data;

    public class ZeroValueToEmptyStringConverter : IValueConverter
    {
        public ZeroValueToEmptyStringConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Only a boxed int 0 matches, since Equals compares the type as well; 0.0 as a double
            // or 0 as a long is shown as is.
            if ((value != null) && (value.Equals(0)))
            {
                return string.Empty;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if ((value != null) && (value.Equals(string.Empty)))
            {
                // Returns an int whatever the target type, so a cleared field converts back to 0.
                return 0;
            }

            return value;

        }
    }
}
