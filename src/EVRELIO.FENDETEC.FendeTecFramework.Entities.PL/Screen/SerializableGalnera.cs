using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    /// <summary>
    /// A galnera as stored with its screen (and on the clipboard): id, code, parameter string and,
    /// for a container galnera, the galneras it holds.
    /// </summary>
    [XmlRoot("Galnera")]
    public class SerializableGalnera
    {
        [XmlAttribute("ScreenElementId")]
        public long ScreenElementId { get; set; }

        [XmlAttribute("GalneraCode")]
        public int GalneraCode { get; set; }

        [XmlElement("GalneraParameterString")]
        public string GalneraParameterString { get; set; }

        [XmlAttribute("IsContainerGalnera")]
        public bool IsContainerGalnera { get; set; }

        public ObservableCollection<SerializableGalnera> ContentViscons { get; set; }
    }
}
