using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Languages
{
    /// <summary>
    /// It holds the details of a Language
    /// </summary>
    public class Language
    {
        private string name;
        /// <summary>
        /// Gets or Sets the name of it's Language
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string culture;
        /// <summary>
        /// Gets or Sets the culture string value of a language
        /// </summary>
        [XmlAttribute("Culture")]
        public string Culture
        {
            get { return culture; }
            set { culture = value; }
        }
    }
}
