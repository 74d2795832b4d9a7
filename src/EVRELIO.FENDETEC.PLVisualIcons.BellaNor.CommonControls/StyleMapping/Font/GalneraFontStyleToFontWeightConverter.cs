/*
 * Maps a GalneraFontStyleEnum value to a WPF FontWeight: only Bold yields FontWeights.Bold, Italic
 * and Underline yield FontWeights.Normal, and any other value yields null. Unlike the FontStyle
 * converter, where Bold gives Normal, this is the converter that makes Bold visible.
 */
using System;
using System.Windows.Data;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using System.Globalization;
using System.Windows;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font
{

    /// <summary>
    /// Converter for Font Weight
    /// </summary>
    public class GalneraFontStyleToFontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Get the Font Style Type
            GalneraFontStyleEnum fontStyle = (GalneraFontStyleEnum)value;

            // Left null for enum values outside the three cases, and the binding then gets that
            // null.
            FontWeight? fontWeightValue = null;

            switch (fontStyle)
            {
                case GalneraFontStyleEnum.Bold:
                    fontWeightValue = FontWeights.Bold;
                    break;

                case GalneraFontStyleEnum.Italic:
                    fontWeightValue = FontWeights.Normal;
                    break;

                case GalneraFontStyleEnum.Underline:
                    fontWeightValue = FontWeights.Normal;
                    break;
            }
            //return the Converted Value
            return fontWeightValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null for every input, so this converter has no reverse mapping.
            return null;
        }
    }
}
