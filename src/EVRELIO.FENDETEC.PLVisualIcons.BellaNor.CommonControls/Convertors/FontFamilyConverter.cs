/*
 * Converts between the application's IfFontFamily, which carries only a family name, and the WPF
 * FontFamily built from that name, in both directions. Any failure in either direction is logged
 * and null is returned.
 */
using EVRELIO.WELDATEC.Platform.Common.Entities;
using System;
using System.Windows.Data;
using System.Windows.Media;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Convertors
{
    public class FontFamilyConverter : IValueConverter
    {
        #region Constructor
        public FontFamilyConverter()
        {
        }
        #endregion
        #region Method

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            FontFamily ff = null;
            try
            {
                // A value that is not an IfFontFamily, or is null, throws inside the try block,
                // which logs the error and returns null.
                ff = new FontFamily(((IfFontFamily)value).FamilyName);
            }
            catch (Exception ex)
            {
                // The log entry carries the fixed "FontStyle" category together with the exception
                // message and stack trace.
                PlatformDiagnosticLogger.Instance.Logger.Error("FontStyle", "Error while setting Font family: " + ex.Message, ex.StackTrace);
            }
            return ff;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            IfFontFamily iff = null;
            FontFamily ff = null;
            try
            {
                // Reading Source gives back the name the FontFamily was created with, so a round
                // trip keeps the family name.
                ff = (FontFamily)value;
                iff = new IfFontFamily() { FamilyName = ff.Source };
            }
            catch(Exception ex)
            {
                // The same logging as Convert applies, and a value that is not a FontFamily
                // produces a null IfFontFamily.
                PlatformDiagnosticLogger.Instance.Logger.Error("FontStyle", "Error while setting Font family: " + ex.Message, ex.StackTrace);
            }
            
            return iff;
        }
        #endregion
    }

}
