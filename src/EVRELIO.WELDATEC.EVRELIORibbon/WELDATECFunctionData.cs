/*
 * Forms the root of the ribbon XML: named functions, tab layouts and the application popup come
 * from the file.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using EVRELIO.WELDATEC.Common;
    using Divelements.SandRibbon;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("WELDATECFunctionData")]
    public class WELDATECFunctionData
    {       

        public WELDATECFunctionData()
        {
            // RibbonGroups is ignored by the serializer and is created here, so a name-to-group
            // lookup can be filled after loading without a null check.
            RibbonGroups = new Dictionary<string, RibbonGroup>();
        }

        [XmlElement("Functions")]
        public SerializableDictionary<string, WELDATECFunction> Functions { get; set; }

        [XmlElement("RibbonTabData")]
        public List<RibbonTabData> RibbonTabs { get; set; }

        [XmlElement("ApplicationPopup")]
        public ApplicationPopupData ApplicationPopup { get; set; }

        [XmlIgnore]
        public Dictionary<string, RibbonGroup> RibbonGroups { get; set; }
    }
}
