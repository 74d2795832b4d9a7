/*
 * Builds one licence state from the settings file on first use of Instance and keeps it for the
 * process. The constructor loads the store, parses the stored name and version, and keeps the
 * version only if validation accepts the stored keys. Each Update method rewrites one key in the
 * file and leaves the properties in memory unchanged, so new values take effect on the next load.
 */
using System;
using System.IO;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Common.AppDataEntities;
using EVRELIO.WELDATEC.Serializer;

namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Product licence of the installation, kept in Security\Licence.xml under the settings root.
    /// A stored version counts only when its keys pass ValidateRegistrationKey; otherwise the
    /// product runs as Trial.
    /// </summary>
    public class LicenseManager
    {
        private static LicenseManager _instance;

        private LicenseManager()
        {
            // The file is read once here; later reads of the properties never look at it again.
            AppDataSettings stored = LoadStore();
            ProductKey = stored.GetValue("ProductKey");
            LicenseKey = stored.GetValue("LicenseKey");
            ProductName name;
            // A missing or unparsable name gives the enum's zero value, not null.
            ProductName = Enum.TryParse(stored.GetValue("ProductName"), out name) ? name : default(ProductName);
            ProductVersion version;
            // This uses the ProductName set on the line above, so that assignment must come first;
            // any parse or validation failure falls back to Trial.
            ProductVersion = Enum.TryParse(stored.GetValue("ProductVersion"), out version) && ValidateRegistrationKey(ProductKey, version, ProductName, LicenseKey)
                ? version : Common.ProductVersion.Trial;
            ProductEdition = default(ProductEdition);
            BuildNo = typeof(LicenseManager).Assembly.GetName().Version.ToString();
            UniqueID = Environment.MachineName;
        }

        public static LicenseManager Instance
        {
            // The first access creates and loads the instance; every later access returns that
            // same object.
            get { return _instance ?? (_instance = new LicenseManager()); }
        }

        public ProductVersion? ProductVersion { get; set; }

        public ProductName? ProductName { get; set; }

        public ProductEdition? ProductEdition { get; private set; }

        public string ProductKey { get; set; }

        public string LicenseKey { get; set; }

        public string BuildNo { get; private set; }

        public string UniqueID { get; private set; }

        /// <summary>
        /// Checks a product key and licence key for a version and product. The key scheme is not
        /// part of this code, so every key is refused.
        /// </summary>
        public bool ValidateRegistrationKey(string productKey, ProductVersion? productVersion, ProductName? productName, string licenseKey)
        {
            return false;
        }

        /// <summary>
        /// Writes to the file only; the ProductKey property keeps its old value until it is set
        /// directly.
        /// </summary>
        public void UpdateProductKey(string productKey)
        {
            Store("ProductKey", productKey);
        }

        public void UpdateProductName(string productName)
        {
            Store("ProductName", productName);
        }

        public void UpdateProductVersion(string productVersion)
        {
            Store("ProductVersion", productVersion);
        }

        public void UpdateLicenseKey(string licenseKey)
        {
            Store("LicenseKey", licenseKey);
        }

        private static string StorePath
        {
            get { return Path.Combine(WELDATECApplicationSettings.RootFolder, "Security", "Licence.xml"); }
        }

        private static AppDataSettings LoadStore()
        {
            // A missing file gives an empty store instead of an error.
            return File.Exists(StorePath) ? (AppDataSettings)WELDATECSerializer.DeSerialize(typeof(AppDataSettings), StorePath) : new AppDataSettings();
        }

        private static void Store(string key, string value)
        {
            // Reloading before each write keeps keys written by other Update calls; RemoveAll then
            // Add leaves exactly one entry for the key and moves it to the end.
            AppDataSettings stored = LoadStore();
            stored.Settings.RemoveAll(s => s.Key == key);
            stored.Settings.Add(new AppDataSetting { Key = key, Value = value });
            WELDATECSerializer.Serialize(stored, StorePath);
        }
    }
}
