/*
 * Key/value store read from an XML file (language strings, help topic maps):
 *   <AppDataSettings>
 *     <Setting Key="btnOk" Value="OK" />
 *   </AppDataSettings>
 * GetValue returns the value of a key; for a key the file lacks, an empty string or the answer the caller names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.Common.AppDataEntities
{
    [XmlRoot("AppDataSettings")]
    public class AppDataSettings
    {
        private readonly List<AppDataSetting> settings = new List<AppDataSetting>();
        private Dictionary<string, string> values;

        [XmlElement("Setting")]
        public List<AppDataSetting> Settings
        {
            get { return settings; }
        }

        public string GetValue(string key)
        {
            return GetValue(key, string.Empty);
        }

        public string GetValue(string key, string valueIfMissing)
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                foreach (AppDataSetting setting in settings)
                {
                    values[setting.Key] = setting.Value;
                }
            }
            string value;
            return key != null && values.TryGetValue(key, out value) ? value : valueIfMissing;
        }
    }

    public class AppDataSetting
    {
        [XmlAttribute("Key")]
        public string Key { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }
    }
}
