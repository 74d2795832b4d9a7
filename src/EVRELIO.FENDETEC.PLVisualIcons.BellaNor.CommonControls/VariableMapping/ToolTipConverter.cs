/*
 * Builds a tooltip from a string value: two cached substrings are removed, the rest is split on
 * commas, and a localized prefix is put before the first piece.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping
{
    using EVRELIO.WELDATEC.Localization;

    using System;
    using System.Text;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class ToolTipConverter : IValueConverter
    {
        public ToolTipConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string data = null;

            // Null, non-string and empty values all give a null tooltip.
            if (value != null)
            {
                string strVal = value as string;

                if (!string.IsNullOrEmpty(strVal))
                {
                    strVal = strVal.Replace(StringCache.ca(-724312448), string.Empty);
                    strVal = strVal.Replace(StringCache.ca(-724312440), string.Empty);
                    // Empty pieces are dropped, so "A,,B" gives "A" as the first piece; if nothing
                    // is left, only the prefix is returned.
                    string[] splitData = strVal.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    data = LocalizationManager.GetString(StringCache.ca(-724312720)) + (splitData.Length > 0 ? splitData[0] : string.Empty);
                }
            }

            return data;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: any binding that writes back throws.
            throw new NotSupportedException();
        }
    }
}
