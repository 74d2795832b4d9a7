using EVRELIO.WELDATEC.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// The screens of a project, keyed by screen id (the project's ScreensConfiguration.xml).
    /// </summary>
    [XmlRoot("ScreensConfiguration")]
    public class ScreensConfiguration : ICloneable
    {
        private SerializableDictionary<Int64, Screen> _ScreenCollection = new SerializableDictionary<Int64, Screen>();

        [XmlElement("ScreenCollection")]
        public SerializableDictionary<Int64, Screen> ScreenCollection
        {
            get { return _ScreenCollection; }
            set { _ScreenCollection = value; }
        }

        [XmlIgnore]
        public IEnumerable<Screen> Screens
        {
            get { return _ScreenCollection.Values; }
        }

        /// <summary>
        /// A copy whose screens can be changed without touching this configuration's screens.
        /// </summary>
        public object Clone()
        {
            ScreensConfiguration clone = new ScreensConfiguration();
            foreach (KeyValuePair<Int64, Screen> entry in _ScreenCollection)
            {
                clone.ScreenCollection.Add(entry.Key, entry.Value.Clone() as Screen);
            }
            return clone;
        }
    }
}
