/*
 * Data-binding converter that maps a layer number to a display name taken from the string table,
 * for one-way bindings.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.Convertors {
    public class LayerIdToLayerNameConverter : IValueConverter {
        public LayerIdToLayerNameConverter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The unboxing cast needs a boxed int: a null value throws NullReferenceException, and
            // any other type throws InvalidCastException.
            int layerId = (int)value;
            string layerName = null;
            // Only layers 0, 1 and 2 have names; any other number falls through to default and the
            // binding gets null.
            switch (layerId) {
                case 0:
                    layerName = StringTable.GetString(-1911494824);
                    break;
                case 1:
                    layerName = StringTable.GetString(-1911494839);
                    break;
                case 2:
                    layerName = StringTable.GetString(-1911494786);
                    break;
                default:
                    break;
            }
            return layerName;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
