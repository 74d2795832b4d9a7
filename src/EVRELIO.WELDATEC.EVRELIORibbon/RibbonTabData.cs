/*
 * Holds one ribbon tab's XML attributes and its groups; each RibbonGroupData child element becomes
 * one entry in Groups, with no wrapping element.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using System.Collections.Generic;
    using System.Xml.Serialization;  

    public class RibbonTabData
    {
        

        [XmlAttribute("FunctionCategoryName")]
        public string FunctionCategoryName { get; set; }

        [XmlAttribute("KeyboardAccessKeys")]
        public string KeyboardAccessKeys { get; set; }

        [XmlAttribute("Text")]
        public string Text { get; set; }

        [XmlElement("RibbonGroupData")]
        public List<RibbonGroupData> Groups { get; set; }
    }
}
