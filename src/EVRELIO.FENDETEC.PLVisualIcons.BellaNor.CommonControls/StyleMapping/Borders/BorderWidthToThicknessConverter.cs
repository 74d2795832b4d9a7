using System;
using System.Windows;
using System.Windows.Data;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders
{
    /// <summary>
    /// Converter for Border Width Size
    /// </summary>
    public class BorderWidthToThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Get the Border width Type from the value passed
            BorderWidthSizeType borderWidthSize = (BorderWidthSizeType)value;

            Thickness? borderThickness = null;

            switch (borderWidthSize)
            {
                // Return the Corresponding Value depending upon the Width Size
                case BorderWidthSizeType.Minimum:
                    borderThickness = new Thickness(2);
                    break;
                case BorderWidthSizeType.Medium:
                    borderThickness = new Thickness(3.5);
                    break;
                case BorderWidthSizeType.Maximum:
                    borderThickness = new Thickness(5);
                    break;

            }
            //return the Converted Value
            return borderThickness;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the converted values are not equal to any of the pre-defined values then Default i.e. Minimum
            BorderWidthSizeType borderwidthSize = BorderWidthSizeType.Minimum;
            Thickness? rectBorderSize = value as Thickness?;

            if (rectBorderSize.Equals(new Thickness(2)))
            {
                borderwidthSize = BorderWidthSizeType.Minimum;
            }
            else if (rectBorderSize.Equals(new Thickness(3.5)))
            {
                borderwidthSize = BorderWidthSizeType.Medium;
            }
            else if (rectBorderSize.Equals(new Thickness(5)))
            {
                borderwidthSize = BorderWidthSizeType.Maximum;
            }
            return borderwidthSize;
        }
    }
}
