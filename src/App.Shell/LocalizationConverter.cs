/*
 * Turns a bound value into localized text by looking up a key built from the converter parameter
 * and the value. Any failure is logged and yields an empty string, and converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;

public sealed class LocalizationConverter : IValueConverter
{
    public object Convert(object @value, Type @targetType, object @parameter, CultureInfo @culture)
    {
        string @localeString = string.Empty;
        try
        {
            if ((@value != null) && (@value != DependencyProperty.UnsetValue))
            {
                // The key is the parameter, a colon and the value, e.g. parameter "State" with
                // value 3 gives "State:3", and a null parameter gives ":3".
                @localeString = LocalizationManager.GetString((@parameter == null ? null : @parameter.ToString()) + ":" + @value.ToString());
            }
        }
        catch (Exception @exp)
        {
            PlatformDiagnosticLogger.Instance.Logger.Critical("X110l1IIlIll", "error occurred while parsing action text" + @exp.Message, @exp.StackTrace);
        }

        return @localeString;
    }

    public object ConvertBack(object @value, Type @targetType, object @parameter, CultureInfo @culture)
    {
        return DependencyProperty.UnsetValue;
    }
}
