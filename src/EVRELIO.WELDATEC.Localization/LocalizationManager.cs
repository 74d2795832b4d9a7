/*
 * Keeps one static AppDataSettings instance, shared by all members, and looks localized strings up
 * in it by key. Assigning ResourceFile replaces that instance with one deserialized from the
 * assigned value, so lookups made before then use the default-constructed settings.
 */
using EVRELIO.WELDATEC.Common.AppDataEntities;
using EVRELIO.WELDATEC.Serializer;

namespace EVRELIO.WELDATEC.Localization
{
    public class LocalizationManager
    {
        private static AppDataSettings appDataSettings = new AppDataSettings();

        public static AppDataSettings AppDataSettings
        {
            get { return LocalizationManager.appDataSettings; }
            set { LocalizationManager.appDataSettings = value; }
        }

        public static string ResourceFile
        {
            set
            {
                // The whole instance is swapped, so an object set earlier through AppDataSettings
                // is dropped.
                LocalizationManager.appDataSettings =
                    (AppDataSettings)WELDATECSerializer.DeSerialize(typeof(AppDataSettings), value);
            }
        }

        private static AppDataSettings GetAppDataSettings()
        {
            return appDataSettings;
        }

        public static string GetString(string key)
        {
            // The key itself goes in as the second argument, with a null key turned into an empty
            // string.
            return appDataSettings.GetValue(key, key ?? string.Empty);
        }
    }
}
