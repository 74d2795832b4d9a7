/*
 * Formats float and double values to two decimals and passes every other non-null value through
 * unchanged. Null or unset input, or any exception, yields null after logging, and ConvertBack
 * returns the value as it is.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using EVRELIO.WELDATEC.Platform.Common.Entities;

/// <summary>
/// primary value converter to format the values in UI
/// </summary>
public sealed class NumericDisplayConverter : IValueConverter
{
    /// <summary>
    /// formats the values
    /// </summary>
    public object Convert(object @value, Type @targetType, object @parameter, CultureInfo @culture)
    {
        try
        {
            if (@value != DependencyProperty.UnsetValue && @value != null)
            {
                Type @valueType = @value.GetType();

                if (@valueType == typeof(float) || @valueType == typeof(double))
                {
                    if (@value.ToString().StartsWith("data"))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        // The fixed format rounds rather than truncates and uses the current
                        // culture, e.g. 3.14159 becomes "3.14" and 2.5 becomes "2.50".
                        return string.Format("{0:0.00}", @value);
                    }
                }
                else
                {
                    // Other types, including int and decimal, come back as the original object,
                    // not as text.
                    return @value;
                }
            }
        }
        catch (Exception @exp)
        {
            PlatformDiagnosticLogger.Instance.Logger.Critical("X110l1IIlIll", "error occurred while parsing action text" + @exp.Message, @exp.StackTrace);
        }
        return null;
    }

    public object ConvertBack(object @value, Type @targetType, object @parameter, CultureInfo @culture)
    {
        return @value;
    }
}
