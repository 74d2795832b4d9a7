using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base
{
    /// <summary>
    /// One drawing layer of a screen: the galneras placed on it while the screen is open, and their
    /// serialized form kept with the screen. The lowest layer (ZIndex 0) holds background and drawings.
    /// </summary>
    public class Layer
    {
        public Layer()
        {
            Opacity = 1;
            IsShowing = true;
            ScreenElements = new ObservableCollection<IGalnera>();
            SerializableScreenElements = new ObservableCollection<SerializableGalnera>();
        }

        [XmlAttribute("LayerName")]
        public string LayerName { get; set; }

        [XmlAttribute("ZIndex")]
        public int ZIndex { get; set; }

        [XmlAttribute("Opacity")]
        public double Opacity { get; set; }

        [XmlAttribute("IsShowing")]
        public bool IsShowing { get; set; }

        [XmlAttribute("IsReadOnly")]
        public bool IsReadOnly { get; set; }

        [XmlIgnore]
        public ObservableCollection<IGalnera> ScreenElements { get; set; }

        public ObservableCollection<SerializableGalnera> SerializableScreenElements { get; set; }

        public bool IsBackgroundLayer()
        {
            return ZIndex == 0;
        }

        public void AddChildScreenElement(IGalnera galnera)
        {
            ScreenElements.Add(galnera);
        }

        public int GetIndexOfGalnera(IGalnera galnera)
        {
            return ScreenElements.IndexOf(galnera);
        }
    }
}
