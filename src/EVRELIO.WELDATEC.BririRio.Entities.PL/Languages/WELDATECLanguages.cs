/*
 * Holds the list of language entries for a WELDATECLanguages XML root. Each list item is written
 * as a repeated Languages element directly under the root, with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Languages
{
    [XmlRoot("WELDATECLanguages")]
    public class WELDATECLanguages
    {
        List<Language> listLanguage = new List<Language>();

        public WELDATECLanguages()
        {
        }

        [XmlElement("Languages")]
        public List<Language> Languages
        {
            get
            {
                return this.listLanguage;
            }

            set
            {
                this.listLanguage = value;
            }
        }
    }
}
