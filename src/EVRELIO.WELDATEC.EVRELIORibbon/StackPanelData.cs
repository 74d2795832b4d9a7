/*
 * Extends RibbonControlData with a list of button descriptions and a stacking orientation, both
 * read as child elements.
 */
namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Xml.Serialization;

    public class StackPanelData : RibbonControlData
    {
        public StackPanelData()
        {
            // Vertical stays in place when the XML has no Orientation element.
            this.Orientation = System.Windows.Controls.Orientation.Vertical;
        }

        [XmlElement("RibbonButtonData")]
        public List<RibbonButtonData> RibbonButtons { get; set; }

        [XmlElement("Orientation")]
        public Orientation Orientation { get; set; }
    }
}
