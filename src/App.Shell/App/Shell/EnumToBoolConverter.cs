/*
 * Turns an enum-valued binding into a bool for one enum member, which the converter parameter
 * names. Convert reports whether the bound value is that member, and ConvertBack turns true back
 * into that member.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App.Shell
{
    public sealed class EnumToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string enumName = parameter as string;
            if (enumName == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (!Enum.IsDefined(value.GetType(), value))
            {
                return DependencyProperty.UnsetValue;
            }

            // The parameter is parsed as a member of the bound value's own enum type and compared
            // with the bound value. For example, Mode.Fast with "Fast" gives true and with "Slow"
            // gives false. A name that is not in the enum makes Enum.Parse throw.
            return Enum.Parse(value.GetType(), enumName).Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only true maps back, so clearing the bool produces no enum value.
            if (!(bool)value)
            {
                return DependencyProperty.UnsetValue;
            }

            string enumName = parameter as string;
            if (enumName == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return Enum.Parse(targetType, enumName);
        }
    }
}
