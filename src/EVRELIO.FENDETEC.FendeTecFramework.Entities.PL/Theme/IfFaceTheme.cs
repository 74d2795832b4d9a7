/*
 * A named theme holding theme records keyed by galnera code, with change notification for its ID
 * and name. ThemeID and ThemeName are written as XML attributes of a Theme element. GalneraThemes
 * is marked XmlIgnore, so XmlSerializer neither writes nor reads it. GetGalneraParameter looks up
 * one code's parameter string, and Clone copies the theme into a new dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using System.Xml;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme
{
    [XmlRoot("Theme")]
    public class IfFaceTheme : IItemKey, ICloneable, INotifyPropertyChanged
    {
        private long themeID;
        private string name;
        private SerializableDictionary<int, GalneraThemeRecord> galneraParameters;

        public event PropertyChangedEventHandler PropertyChanged;

        public IfFaceTheme()
        {
        }

        [XmlAttribute("ThemeID")]
        public long ThemeID
        {
            get { return themeID; }
            set
            {
                SetField(ref themeID, value);
            }
        }

        [XmlAttribute("ThemeName")]
        public string ThemeName
        {
            get { return name; }
            set
            {
                SetField(ref name, value);
            }
        }

        /// <summary>
        /// Setting this raises no PropertyChanged, unlike ThemeID and ThemeName.
        /// </summary>
        [XmlIgnore]
        public SerializableDictionary<int, GalneraThemeRecord> GalneraThemes
        {
            get { return galneraParameters; }
            set { galneraParameters = value; }
        }

        public object GetItemKey()
        {
            return this.themeID;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Check if galnera is there in theme and return its parameter
        /// Return null if not found
        /// </summary>
        public string GetGalneraParameter(int galneraCode)
        {
            // Returns null both when the code has no record and when the record's string is null.
            // GalneraThemes must be assigned first, because the parameterless constructor leaves
            // it null and ContainsKey would then throw NullReferenceException.
            string themeParameter = null;
            if (GalneraThemes.ContainsKey(galneraCode))
            {
                themeParameter = GalneraThemes[galneraCode].GalneraParametersString;
            }
            return themeParameter;
        }

        public object Clone()
        {
            // The new dictionary shares the same GalneraThemeRecord instances, so editing a record
            // through the clone changes the original. A null GalneraThemes stays null in the copy,
            // and the clone starts with no PropertyChanged subscribers.
            SerializableDictionary<int, GalneraThemeRecord> galneraCopy = null;
            if (this.GalneraThemes != null)
            {
                galneraCopy = new SerializableDictionary<int, GalneraThemeRecord>();
                foreach (var entry in this.GalneraThemes)
                {
                    galneraCopy.Add(entry.Key, entry.Value);
                }
            }
            return new IfFaceTheme() { ThemeID = this.ThemeID, ThemeName = this.ThemeName, GalneraThemes = galneraCopy};
        }

        /// <summary>
        /// Assigns and raises PropertyChanged with the calling property's name only when the
        /// default equality comparer sees a change; setting ThemeName to its current string raises
        /// nothing.
        /// </summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName]string propertyName = "")
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }


    }
}
