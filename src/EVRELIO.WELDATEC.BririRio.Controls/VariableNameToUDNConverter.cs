/*
 * Builds an id and name pair from a multi-binding. values[0] holds the id as text, values[1] a
 * ClassType and values[2] a class id. The pair carries the parsed id and an empty name.
 * ConvertBack turns the pair back into the id as text in a one-element array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Logger;

namespace EVRELIO.WELDATEC.BririRio.Controls
{
    /// <summary>
    /// Converter class to Convert and ConvertBack between the Display
    /// and Actual values of VariableName from ID and UDN
    /// </summary>
    public class VariableNameToUDNConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            object returnValue = DependencyProperty.UnsetValue;

            try
            {
                // If values[0] is null, ToString throws; this is caught, logged, and UnsetValue is
                // returned.
                if (values != null && values[0] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(values[0].ToString()))
                {
                    int key = -1;
                    // "12" gives key 12. "abc" fails the parse, so no pair is built and UnsetValue
                    // is returned.
                    bool idParsedSuccessfully = Int32.TryParse(values[0].ToString(), out key);

                    // A wrong type here, or a non-numeric values[2], throws. The whole conversion
                    // then returns UnsetValue even if the id parsed.
                    ClassType classType = (ClassType)(values[1]);
                    long classId = Int64.Parse(values[2].ToString());


                    // Indexes 3 and 4 are read only when both are set. A shorter array throws and
                    // is caught like any other failure.
                    if (values[3] != DependencyProperty.UnsetValue && values[4] != DependencyProperty.UnsetValue)
                    {
                        bool isOptionalParameter = (bool)(values[3]);
                        ClassType requiredClassType = (ClassType)(values[4]);
                    }

                    if (idParsedSuccessfully)
                    {
                        string value = string.Empty;

                        returnValue = new KeyValuePair<int, string>(key, value);
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "ConvertBack" + ex.Message, ex.StackTrace);   
            }

            return returnValue;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            try
            {
                if (value != null && value != DependencyProperty.UnsetValue)
                {
                    KeyValuePair<int, string> variableNameIdPair = (KeyValuePair<int, string>)value;

                    // Id 12 gives { "12" }. Only one element is produced, whatever the number of
                    // target types.
                    return new object[] { variableNameIdPair.Key.ToString() };
                }
            }
            catch (Exception ex)
            {
                DiagnosticLogger.Critical("Error", "ConvertBack" + ex.Message, ex.StackTrace); 
            }

            // An empty string is the fallback when the value is null or unset, or is not a
            // KeyValuePair<int, string>.
            return new object[] { string.Empty };
        }
    }
}
