using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ExecutorMessageEntities
{
    /// <summary>
    /// A project message as run mode reads it from the file the designer saves.
    /// </summary>
    public class ExecutorMessageEntity : MessageEntity
    {
    }

    /// <summary>
    /// The run-mode messages, read from the project's message collection file.
    /// </summary>
    [XmlRoot("MessageCollection")]
    public class ExecutorMessageCollection
    {
        public ExecutorMessageCollection()
        {
            Messages = new ObservableCollection<ExecutorMessageEntity>();
        }

        [XmlArrayItem("MessageEntity")]
        public ObservableCollection<ExecutorMessageEntity> Messages { get; set; }
    }
}
