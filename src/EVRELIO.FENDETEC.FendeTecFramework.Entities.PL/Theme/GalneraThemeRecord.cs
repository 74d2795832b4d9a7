/*
 * XML record pairing a galnera code with a theme parameter string, both written as attributes of a
 * GalneraTheme element.
 */
using EVRELIO.WELDATEC.Common;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme
{
    [XmlRoot("GalneraTheme")]
    public class GalneraThemeRecord : IItemKey
    {
        private int galneraCode;
        private string parameters;
        
        public GalneraThemeRecord()
        {
        }

        [XmlAttribute("GalneraCode")]
        public int GalneraCode
        {
            get { return galneraCode; }
            set { galneraCode = value; }
        }

        [XmlAttribute("GalneraParametersString")]
        public string GalneraParametersString
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// The key is the galnera code boxed as an int, the same value IfFaceTheme uses to index
        /// its GalneraThemes dictionary.
        /// </summary>
        public object GetItemKey()
        {
            return this.galneraCode;
        }

    }
}
