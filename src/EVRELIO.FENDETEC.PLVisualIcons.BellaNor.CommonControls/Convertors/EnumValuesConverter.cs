/*
 * Turns any enum value into the sequence of all members of its type, so that a list can be filled
 * from the bound property's own type.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Convertors
{
    public class EnumValuesConverter : IValueConverter
    {

        public EnumValuesConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, a VariableTypes value yields every VariableTypes member, and a null
            // value yields null.
            return (value != null) ? Enum.GetValues(value.GetType()).Cast<Enum>() : null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: any attempt to convert back throws.
            throw new NotSupportedException();
        }
    }
}
