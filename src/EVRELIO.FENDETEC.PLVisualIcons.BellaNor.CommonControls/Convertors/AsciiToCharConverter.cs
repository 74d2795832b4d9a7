/*
 * Turns a comma-separated list of character codes into the string those codes form, one way only.
 * For example, "72,105" becomes the two characters with codes 72 and 105.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Convertors
{
    public class ASCIIToCharConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strHexExpresion = "";
            // A null value yields an empty string.
            string strAscii = (string)value;
            if (strAscii != null)
            {


                // Each comma-separated entry must parse as an integer, or int.Parse throws.
                var asciiValues = strAscii.Split(',').Select(int.Parse).ToList();
                foreach (var i in asciiValues)
                {
                    // Each code is cast straight to a char, with no range check.
                    strHexExpresion += ((char)i).ToString();
                }
            }

            return strHexExpresion;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: the text is never turned back into codes.
            return null;
        }
        #endregion
    }
}
