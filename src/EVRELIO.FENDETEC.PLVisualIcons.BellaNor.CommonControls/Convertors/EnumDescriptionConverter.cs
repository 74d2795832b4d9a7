/*
 * Shows an enum value as localized text and finds the member again from that text. Both directions
 * use keys of the form TypeName_MemberName, so VariableTypes.WriteFlags looks up
 * "VariableTypes_WriteFlags".
 */
using EVRELIO.WELDATEC.Localization;
using System;
using System.Reflection;
using System.Text;
using System.Windows.Data;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Convertors
{
    public class EnumDescriptionConverter : IValueConverter
    {
        #region Constructor
        public  EnumDescriptionConverter()
        {

        }
        #endregion

        #region Methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum enumValue = value as Enum;

            // A non-enum or null value shows as an empty string.
            if (enumValue == null)
                return string.Empty;

            string key = string.Format("{0}_{1}", enumValue.GetType().Name, enumValue.ToString());
            string description = LocalizationManager.GetString(key);
            // Falls back to the member name when the key has no non-empty localized text.
            if (!string.IsNullOrEmpty(description))
            {
                return description;
            }

            return enumValue.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            String data = value as string;

            if (data == null)
                return Binding.DoNothing;

            // Enum members are the public static fields of the type. The first member whose
            // localized text equals the input wins, so two members sharing a text resolve to the
            // earlier field.
            foreach (FieldInfo fi in targetType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (LocalizationManager.GetString(targetType.Name + "_" + fi.Name) == data)
                    return Enum.Parse(targetType, fi.Name);
            }

            // Text matching no member leaves the source unchanged.
            return Binding.DoNothing;
        }
        #endregion
    }
}
