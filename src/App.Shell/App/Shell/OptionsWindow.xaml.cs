/*
 * Builds the list of key/value pairs shown in the settings grid. The data root folder and the
 * current culture come first, followed by every appSettings key of the configuration file with its
 * value.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;

namespace App.Shell
{
    /// <summary>
    /// Shows the application's settings: the data folder, the language and the appSettings of the configuration file.
    /// </summary>
    public sealed partial class OptionsWindow : RibbonWindowBase
    {
        public OptionsWindow()
        {
            InitializeComponent();
            List<KeyValuePair<string, string>> settings = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("DataRootFolder", WELDATECApplicationSettings.RootFolder),
                new KeyValuePair<string, string>("CurrentCulture", WELDATECApplicationSettings.CurrentCulture)
            };
            // When appSettings holds no keys, the grid shows only the two leading entries.
            settings.AddRange(ConfigurationManager.AppSettings.AllKeys.Select(key => new KeyValuePair<string, string>(key, ConfigurationManager.AppSettings[key])));
            SettingsGrid.ItemsSource = settings;
        }
    }
}
