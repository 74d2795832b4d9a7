/*
 * Maps a GalneraFontStyleEnum value to a WPF FontStyle for one-way bindings: only Italic yields
 * FontStyles.Italic, Bold and Underline yield FontStyles.Normal, and any other value yields null.
 */
using System;
using System.Windows.Data;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using System.Globalization;
using System.Windows;


namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font
{

    /// <summary>
    /// Converter for Font Style
    /// </summary>
    public class GalneraFontStyleToFontStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Get the Font Style Type
            GalneraFontStyleEnum fontStyle = (GalneraFontStyleEnum)value;

            // Nullable so that an unhandled enum value returns null instead of a default
            // FontStyle.
            FontStyle? fontStyleValue = null;

            switch (fontStyle)
            {
                case GalneraFontStyleEnum.Bold:
                    fontStyleValue = FontStyles.Normal;
                    break;

                case GalneraFontStyleEnum.Italic:
                    fontStyleValue = FontStyles.Italic;
                    break;

                case GalneraFontStyleEnum.Underline:
                    fontStyleValue = FontStyles.Normal;
                    break;
            }
            //return the Converted Value
            return fontStyleValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null, so a two-way binding cannot write a style back to the source
            // through this converter.
            return null;
        }
    }
}
