/*
 * Static helpers: one finds the nearest UIElement of type T, checking the element itself first.
 * The other maps enum entry names to localized strings looked up under a key prefix.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.WELDATEC.Controls
{
    public class Utility
    {
        public Utility()
        {
        }

        public static T FindVisualParent<T>(UIElement element) where T : UIElement
        {
            UIElement parent = element;
            while (parent != null)
            {
                T correctlyTyped = parent as T;
                if (correctlyTyped != null)
                {
                    return correctlyTyped;
                }

                // A parent that is not a UIElement ends the walk, even if a T lies higher up.
                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }
            return null;
        }

        public static Dictionary<string, string> GetEnumDictionary<TEnum>(List<TEnum> listEnumEntries, string keyIdentifer)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            foreach (TEnum enumEntry in listEnumEntries)
            {
                string key = enumEntry.ToString();
                // The key prefix is joined to the entry name, so prefix "Color_" and entry Red
                // look up "Color_Red".
                string value = LocalizationManager.GetString(keyIdentifer + key);
                // A repeated entry in the list makes Dictionary.Add throw ArgumentException.
                dictionary.Add(key, value);
            }
            return dictionary;
        }
    }
}
