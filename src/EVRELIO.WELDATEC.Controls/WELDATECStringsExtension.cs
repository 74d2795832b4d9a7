/*
 * A markup extension that lets XAML fetch a localized string by key, optionally inserted into a
 * composite format string. Key can be given positionally, as content or as a property.
 * ProvideValue looks it up through LocalizationManager each time the extension is evaluated and
 * returns a plain string. The target property therefore keeps that value and does not follow later
 * changes.
 */
using System;
using System.Windows.Markup;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// WELDATEC Strings extension
    /// </summary>
    [MarkupExtensionReturnType(typeof(object))]
    [ContentProperty("Key")]
    public class WELDATECStringsExtension : MarkupExtension
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WELDATECStringsExtension" /> class.
        /// </summary>
        public WELDATECStringsExtension()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WELDATECStringsExtension" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        public WELDATECStringsExtension(string key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WELDATECStringsExtension" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="format">Format for the resource</param>
        public WELDATECStringsExtension(string key, string format)
        {
            this.Key = key;
            // Format should contain {0} for the localized text: Format "{0}:" with a lookup of
            // "Name" gives "Name:".
            this.Format = format;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }

        /// <summary>
        /// Localizes the Label string using LocalizationManager.
        /// </summary>
        /// <param name="key">Key as given in .xaml </param>
        /// <param name="format">Format string</param>
        /// <returns>Localized string.</returns>
        private static object LocalizedString(string key, string format)
        {
            // Whatever LocalizationManager returns for the key is passed on unchanged.
            string localizedString = LocalizationManager.GetString(key);

            // A null or empty Format returns the looked-up string as is; a Format with unbalanced
            // braces makes string.Format throw FormatException.
            if (!string.IsNullOrEmpty(format))
            {
                localizedString = string.Format(format, localizedString);
            }
            return localizedString;
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public string Format { get; set; }

        /// <summary>
        /// Returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Key is null when neither a constructor argument nor the property set it, and it is
            // passed on as null.
            return LocalizedString(this.Key, this.Format);
        }
    }
}
