/*
 * Converts enum values to display strings by asking LocalizationManager for a key built from the
 * enum's short type name and the value's name. Any other conversion goes to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace EVRELIO.WELDATEC.Localization
{
    public class LocalizedEnumConverter : EnumConverter
    {
        private string typeName = String.Empty;

        public LocalizedEnumConverter(Type type) : base(type)
        {
            string fullTypeName = type.ToString();
            // Drops the namespace: "A.B.Color" becomes "Color". With no dot, LastIndexOf returns
            // -1 and the whole name stays.
            fullTypeName = fullTypeName.Substring(fullTypeName.LastIndexOf('.') + 1);
            this.typeName = fullTypeName;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (this.typeName != String.Empty && destinationType == typeof(string))
            {
                // For Color.Red the key is "Color.Red". A null value gives "Color.", because
                // concatenating null adds nothing.
                return LocalizationManager.GetString(this.typeName + "." + (value != null ? value.ToString() : null));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
