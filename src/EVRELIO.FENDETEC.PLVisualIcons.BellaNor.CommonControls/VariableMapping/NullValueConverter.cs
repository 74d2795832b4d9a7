/*
 * Maps a null binding value to -1 for display and turns -1 back into null, so a "nothing selected"
 * state can travel through an integer-valued target.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping
{
    using System;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class NullValueConverter : IValueConverter
    {
        public NullValueConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return -1;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int val;

            // Any value whose text parses to -1, such as the string "-1", becomes null; everything
            // else passes through unchanged.
            if (value != null && Int32.TryParse(value.ToString(), out val))
            {
                if (val == -1)
                {
                    return null;
                }
                else
                {
                    return value;
                }
            }

            return value;
        }
    }
}
