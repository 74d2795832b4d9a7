/*
 * Multi-binding converter: the first value, a ProjectPhysicalSize, picks how the second is shown
 * as text, as is for Value1 or scaled by 0.0393701 for Value2.
 */
using System;
using System.Windows.Data;
using EVRELIO.WELDATEC.Common;

namespace App.Shell
{
    public sealed class PhysicalSizeConverter : IMultiValueConverter
    {
        ProjectPhysicalSize projectPhysicalSize;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0].Equals(System.Windows.DependencyProperty.UnsetValue))
                return System.Windows.DependencyProperty.UnsetValue;

            projectPhysicalSize = (ProjectPhysicalSize)values[0];
            // Value1 shows this lowercased text; Value2 instead unboxes values[1] directly, so it
            // must then be a boxed double.
            string value = values[1].ToString().ToLower();

            if (string.IsNullOrEmpty(value))
                return value;

            string convertedValue = string.Empty;

            switch (projectPhysicalSize)
            {
                case ProjectPhysicalSize.Value1:
                    convertedValue = value;
                    break;

                case ProjectPhysicalSize.Value2:
                    // Example: 25.4 becomes 25.4 × 0.0393701 ≈ 1.0000005 before being turned into
                    // text.
                    double dbvalue = ((double)values[1]);
                    dbvalue = dbvalue * 0.0393701;
                    convertedValue = dbvalue.ToString();
                    break;
            }

            // Any enum value other than Value1 and Value2 returns an empty string.
            return convertedValue;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { 0 };
        }
    }
}
