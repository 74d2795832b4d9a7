namespace EVRELIO.WELDATEC.EVRELIORibbon {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Divelements.SandRibbon;

    public class ApplicationPopupData {
        public ApplicationPopupData() {
        }

        [XmlElement("RibbonMenuItemData")]
        public List<RibbonMenuItemData> MenuItems { get; set; }
    }

    public class Privilege {
        public Privilege() {
        }

        [XmlAttribute("SymbolicCode")]
        public string SymbolicCode { get; set; }
    }

    public class RibbonControlData {
        public RibbonControlData() {
        }
    }

    public class RibbonButtonData : RibbonControlData {
        public RibbonButtonData() {
        }

        [XmlAttribute("FunctionName")]
        public string FunctionName { get; set; }

        [XmlAttribute("KeyboardAccessKeys")]
        public string KeyboardAccessKeys { get; set; }

        [XmlAttribute("ImageFileName")]
        public string ImageFileName { get; set; }

        [XmlAttribute("Text")]
        public string Text { get; set; }

        [XmlAttribute("Shortcut")]
        public bool Shortcut { get; set; }

        [XmlAttribute("Size")]
        public ButtonSize Size { get; set; }
    }

    public class RibbonGroupData {
        public RibbonGroupData() {
        }

        [XmlAttribute("Header")]
        public string Header { get; set; }

        [XmlAttribute("GroupName")]
        public string GroupName { get; set; }

        [XmlAttribute("ImageFileName")]
        public string ImageFileName { get; set; }

        [XmlElement("RibbonButtonData", typeof(RibbonButtonData))]
        [XmlElement("StackPanelData", typeof(StackPanelData))]
        public List<RibbonControlData> RibbonControls { get; set; }
    }
}
