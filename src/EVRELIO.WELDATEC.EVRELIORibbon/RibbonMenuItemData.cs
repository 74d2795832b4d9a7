/*
 * Describes one ribbon menu entry that XmlSerializer reads from and writes to XML, with flags and
 * text held as attributes.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class RibbonMenuItemData
    {
        /// <summary>
        /// Sub-entries are repeated child elements with no wrapper, so a menu tree of any depth
        /// maps to nested elements.
        /// </summary>
        [XmlElement("RibbonMenuItemData")]
        public List<RibbonMenuItemData> SubMenuItems { get; set; }

        [XmlAttribute("RibbonPopupHeading")]
        public string RibbonPopupHeading { get; set; }

        [XmlAttribute("FunctionName")]
        public string FunctionName { get; set; }

        [XmlAttribute("Text")]
        public string Text { get; set; }

        [XmlAttribute("ImageFileName")]
        public string ImageFileName { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        /// <summary>
        /// A missing attribute leaves these flags false.
        /// </summary>
        [XmlAttribute("Shortcut")]
        public bool Shortcut { get; set; }

        [XmlAttribute("Separator")]
        public bool Separator { get; set; }
    }
}
