/*
 * Turns a BorderWidthSizeType into a plain double line thickness for bindings and back: Minimum
 * gives 2, Medium gives 3.5, Maximum gives 5, and any other value also gives 2.
 */
using System;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders
{
    /// <summary>
    /// Converter for Border Width Size
    /// </summary>
    public class BorderWidthToLineThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((BorderWidthSizeType)value)
            {
                case BorderWidthSizeType.Minimum:
                    return 2d;
                case BorderWidthSizeType.Medium:
                    return 3.5;
                case BorderWidthSizeType.Maximum:
                    return 5d;
                default:
                    // Unlisted values share Minimum's width, so ConvertBack turns them into
                    // Minimum.
                    return 2d;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the converted values are not equal to any of the pre-defined values then Default i.e. Minimum
            BorderWidthSizeType borderwidthSize = BorderWidthSizeType.Minimum;
            // The incoming value must be a boxed double. The exact equality checks work because 2,
            // 3.5 and 5 are exactly representable, so values produced by Convert round-trip, while
            // anything else, such as 4.0, falls back to Minimum.
            double rectBorderSize = (double)value;

            if (rectBorderSize == 2)
            {
                borderwidthSize = BorderWidthSizeType.Minimum;
            }
            else if (rectBorderSize == 3.5)
            {
                borderwidthSize = BorderWidthSizeType.Medium;
            }
            else if (rectBorderSize == 5)
            {
                borderwidthSize = BorderWidthSizeType.Maximum;
            }

            return borderwidthSize;
        }
    }
}
