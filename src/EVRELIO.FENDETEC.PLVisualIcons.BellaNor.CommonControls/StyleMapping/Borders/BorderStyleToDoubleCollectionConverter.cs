/*
 * Maps a BorderStyle value to a DoubleCollection and back, as a WPF binding converter: Solid
 * becomes an empty collection, Dashed becomes {1, 1} and Dotted becomes {4, 4}. ConvertBack
 * compares element by element against the same three collections, so the two directions stay in
 * step only while the literals in both methods match.
 */
using System;
using System.Linq;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders
{
    /// <summary>
    /// Converter for Border Style
    /// </summary>
    public class BorderStyleToDoubleCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BorderStyle borderStyle = (BorderStyle)value;
            // Stays null when the value is none of the three handled members, and the binding then
            // receives that null.
            DoubleCollection doubleCollection = null;

            switch (borderStyle)
            {

                case BorderStyle.Solid:
                    doubleCollection = new DoubleCollection();
                    break;
                case BorderStyle.Dashed:
                    doubleCollection = new DoubleCollection() { 1, 1 };
                    break;
                case BorderStyle.Dotted:
                    doubleCollection = new DoubleCollection() { 4, 4 };
                    break;

            }
            //return the Converted Value
            return doubleCollection;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BorderStyle borderStyle = BorderStyle.Solid;
            DoubleCollection doubleCollection = value as DoubleCollection;

            // SequenceEqual compares contents rather than references, so a fresh collection per
            // check is enough; any other sequence, such as {2, 2}, matches no case and keeps the
            // Solid default.
            if (doubleCollection.SequenceEqual(new DoubleCollection()))
            {
                borderStyle = BorderStyle.Solid;
            }
            else if (doubleCollection.SequenceEqual(new DoubleCollection() { 1, 1 }))
            {
                borderStyle = BorderStyle.Dashed;
            }
            else if (doubleCollection.SequenceEqual(new DoubleCollection() { 4, 4 }))
            {
                borderStyle = BorderStyle.Dotted;
            }

            return borderStyle;
        }
    }
}
