using EVRELIO.WELDATEC.Common;
using System.Collections.ObjectModel;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities
{
    /// <summary>
    /// A message of a project: its title, text, level, the kind of message it is and the variable
    /// (class and index) that raises it.
    /// </summary>
    public class MessageEntity
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public MessageLevel Level { get; set; }

        public string MessageType { get; set; }

        public ClassType VariableClassType { get; set; }

        public int? Index { get; set; }
    }

    /// <summary>
    /// The messages of a project, saved to and read from the project's message collection file.
    /// </summary>
    public class MessageCollection
    {
        public MessageCollection()
        {
            Messages = new ObservableCollection<MessageEntity>();
        }

        public ObservableCollection<MessageEntity> Messages { get; set; }
    }
}
