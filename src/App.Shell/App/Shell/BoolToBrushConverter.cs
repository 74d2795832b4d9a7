/*
 * Chooses a brush for a multi-binding from the boolean in its first bound value: dark blue for
 * true, dark gray for false, and black when the value is missing or cannot be read.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace App.Shell
{
    public sealed class BoolToBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type type, object obj, CultureInfo ci)
        {
            SolidColorBrush retVal = Brushes.Black;

            try
            {
                if (values != DependencyProperty.UnsetValue)
                {
                    // A null array or an unset first value keeps the default black brush.
                    if (values != null && values[0] != DependencyProperty.UnsetValue)
                    {
                        // Only the first value is read; a non-boolean value or an empty array
                        // throws here, is logged below, and still yields black.
                        if ((bool)values[0])
                        {
                            retVal = Brushes.DarkBlue;
                        }
                        else
                        {
                            retVal = Brushes.DarkGray;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PlatformDiagnosticLogger.Instance.Logger.Critical("Exception", "Error: " + ex.Message, ex.StackTrace);
            }
            return retVal;
        }

        public object[] ConvertBack(object st, Type[] types, object obj, CultureInfo ci)
        {
            return null;
        }
    }
}
