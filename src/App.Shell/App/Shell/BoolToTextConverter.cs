using System;
using System.Windows.Data;
using System.Globalization;

namespace App.Shell
{
    /// <summary>
    /// Converter to convert a flag to a marker text.
    /// </summary>
    public sealed class BoolToTextConverter : IValueConverter
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the BoolToTextConverter class
        /// </summary>
        public BoolToTextConverter()
        {
        }
        #endregion

        /// <summary>
        /// Implements IValueConverter Convert
        /// </summary>
        /// <param name="value">value - bool</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>string value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string retVal = string.Empty;
            if (true.Equals(value))
            {
                retVal = "*";
            }
            return retVal;
        }

        /// <summary>
        /// Implements IValueConverter Convert Back
        /// </summary>
        /// <param name="value">value - string</param>
        /// <param name="targetType">targetType</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>bool</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = false;
            if (value.Equals("*"))
            {
                retVal = true;
            }
            return retVal;
        }
    }
}
