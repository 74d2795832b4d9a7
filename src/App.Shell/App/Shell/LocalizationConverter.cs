/*
 * A WPF binding converter that treats string values as message ids and looks up their localized
 * text; other values pass through unchanged, and converting back is unsupported.
 */
namespace App.Shell
{
   public sealed class LocalizationConverter : System.Windows.Data.IValueConverter
  {
    public LocalizationConverter()
    {
    }

    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null or non-string value gives null here, so it is returned as it came.
      string msgId = value as string;
      if (msgId != null)
      {
        return EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(msgId);
      }
      return value;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Only one-way bindings can use this converter; a two-way binding throws when it writes
      // back.
      throw new System.NotSupportedException();
    }
  }
}
