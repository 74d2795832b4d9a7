/*
 * Maps an enum property to a bool that is true when the property equals the member named by the
 * converter parameter, and maps true back to that member.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Convertors
{
    public class EnumBooleanConverter : IValueConverter
    {
        public  EnumBooleanConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string parameterString = parameter as string;
            // The parameter must be a member name string. Otherwise the binding receives
            // UnsetValue.
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // The value must be a non-null enum, and a value outside the enum's members also gives
            // UnsetValue.
            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // For example, the parameter "WriteFlags" with a VariableTypes value of WriteFlags
            // returns true, and any other value returns false.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);
            return parameterValue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking sends nothing back, so only the control that becomes true sets the
            // property.
            if ((bool)value == false)
                return Binding.DoNothing;

            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // Parses the parameter as a member of the binding's target enum type.
            return Enum.Parse(targetType, parameterString);
        }
    }
}
