/*
 * Pairs a function name and its privileges from XML with the ribbon button and menu item built for
 * it at run time, which serialization skips.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using EVRELIO.WELDATEC.Common;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    

    public class WELDATECFunction : IItemKey
    {
        

        public WELDATECFunction()
        {
        }

        [XmlAttribute("FunctionName")]
        public string FunctionName { get; set; }

        [XmlElement("Privilege")]
        public List<Privilege> Privileges { get; set; }

        [XmlIgnore]
        public WELDATECRibbonButton RibbonButton { get; set; }

        [XmlIgnore]
        public WELDATECRibbonMenuItem RibbonMenuItem { get; set; }

        /// <summary>
        /// The function name serves as this item's key.
        /// </summary>
        public Object GetItemKey()
        {
            return FunctionName;
        }
    }
}
