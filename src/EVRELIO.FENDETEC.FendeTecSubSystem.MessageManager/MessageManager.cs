/*
 * Keeps one shared, in-memory list of messages per process, reached through a lazily created
 * static instance. Loading a project reads its saved list from that project's message file, or
 * starts empty if there is no file. It then puts five localized built-in UI messages at the top
 * and raises MessageCollectionReloaded. Saving writes back only messages whose type is not
 * "UIMessage", so the built-in messages are never stored and are rebuilt on each load. Dispose
 * clears both the list and the static instance, so the next Instance call creates a fresh manager.
 */
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using System;
using System.IO;
namespace EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager
{
    public class MessageManager : ICleanup, IDisposable
    {
        /// <summary>
        /// Backing field for Instance; Dispose(true) resets it to null.
        /// </summary>
        private static MessageManager _messageManager;
        private MessageCollection _messageCollection = new MessageCollection();
        private bool disposed = false;
        /// <summary>
        /// These five entities are the built-in messages. They are created once per manager and
        /// overwritten on each LoadDefaultMessageEntities call rather than recreated.
        /// </summary>
        private MessageEntity message2 = new MessageEntity();
        private MessageEntity message3 = new MessageEntity();
        private MessageEntity message4 = new MessageEntity();
        private MessageEntity message5 = new MessageEntity();
        private MessageEntity message6 = new MessageEntity();

        public MessageManager()
        {
        }

        /// <summary>
        /// Creates the manager on first access and returns that same object afterwards, until
        /// Dispose clears the static field.
        /// </summary>
        public static MessageManager Instance
        {
            get
            {
                if (_messageManager == null)
                {
                    _messageManager = new MessageManager();
                }
                return _messageManager;
            }
        }

        public MessageCollection CollectionOfMessages
        {
            get { return _messageCollection; }
            set { _messageCollection = value; }
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The disposing argument only decides
        /// whether the list and the static instance are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    _messageCollection = null;
                    _messageManager = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// adds the message entity to
        /// messages collection.
        /// </summary>
        /// <param name="messageEntity"></param>
        public void AddMessage(MessageEntity messageEntity)
        {
            //addding the message entity to Messages collection
            CollectionOfMessages.Messages.Add(messageEntity);
        }

        /// <summary>
        /// deletes messages entity from messages collection
        /// </summary>
        /// <param name="messageEntity"></param>
        public void DeleteMessage(MessageEntity messageEntity)
        {
            //removing the specified message entity from messages collection
            CollectionOfMessages.Messages.Remove(messageEntity);
        }

        /// <summary>
        /// loads saved messages
        /// </summary>
        /// <param name="projectId"></param>
        public void LoadMessageCollection(long projectId)
        {
            // The file path comes from the project id as text, so load and save for the same id
            // use the same file.
            string localMessageCollectionFile = WELDATECApplicationSettings.GetMessageCollectionFileName(projectId.ToString());
            if (File.Exists(localMessageCollectionFile))
            {
                // The "as" cast gives null rather than throwing if the deserialized object is not
                // a MessageCollection.
                CollectionOfMessages = WELDATECSerializer.DeSerialize(typeof(MessageCollection), localMessageCollectionFile) as MessageCollection;
            }
            else
            {
                CollectionOfMessages = new MessageCollection();
            }
            // The built-in messages are added after the list is replaced, because they are never
            // saved and would otherwise be missing. This happens with or without a saved file.
            LoadDefaultMessageEntities();
            // Subscribers are told only after the built-in messages are in place, so they see the
            // complete list.
            MessageCollectionReloaded?.Invoke();
        }

        // Add the default MESSAGES
        public void LoadDefaultMessageEntities()
        {
            //Welcome Message
            message6.Title = LocalizationManager.GetString("MessageManager_Txt_Message1_Title");
            string txtmessag1 = LocalizationManager.GetString("MessageManager_Txt_Message1_Title_Name");
            // Fills the $applicationname and $projectname placeholders in the localized text with
            // fixed names. A text without placeholders is left as it is.
            txtmessag1 = txtmessag1.Replace("$applicationname", "WELDATEC").Replace("$projectname", "VD");
            message6.Message = txtmessag1;
            message6.Level = MessageLevel.Info;
            message6.MessageType = "UIMessage";
            // Each built-in message goes in at index 0, pushing earlier ones down. Saved messages
            // therefore always follow the five built-in ones.
            CollectionOfMessages.Messages.Insert(0, message6);

            // NEW USER Message
            message5.Title = LocalizationManager.GetString("MessageManager_Txt_Message2_Title");
            string txtMessage2 = LocalizationManager.GetString("MessageManager_Txt_Message2_Title_Name");
            txtMessage2 = txtMessage2.Replace("$applicationname", "WELDATEC").Replace("$projectname", "VD");
            message5.Message = txtMessage2;
            message5.Level = MessageLevel.Warning;
            message5.MessageType = "UIMessage";
            CollectionOfMessages.Messages.Insert(0, message5);


            //UNRECOGNIZED TIME FORMAT
            message4.Title = LocalizationManager.GetString("MessageManager_Txt_Message3_Title");
            string txtmessage3 = LocalizationManager.GetString("MessageManager_Txt_Message3_Title_Name");
            txtmessage3 = txtmessage3.Replace("$applicationname", "WELDATEC").Replace("$projectname", "VD");
            message4.Message = txtmessage3;
            message4.Level = MessageLevel.Warning;
            message4.MessageType = "UIMessage";
            CollectionOfMessages.Messages.Insert(0, message4);

            //DATA TYPE ERROR
            message3.Title = LocalizationManager.GetString("MessageManager_Txt_Message4_Title");
            string txtMessage4 = LocalizationManager.GetString("MessageManager_Txt_Message4_Title_Name");
            txtMessage4 = txtMessage4.Replace("$applicationname", "WELDATEC").Replace("$projectname", "VD");
            message3.Message = txtMessage4;
            message3.Level = MessageLevel.Warning;
            message3.MessageType = "UIMessage";           
            CollectionOfMessages.Messages.Insert(0, message3);

            //BUS OVERLOAD
            message2.Title = LocalizationManager.GetString("MessageManager_Txt_Message5_Title");
            string txtMessage5 = LocalizationManager.GetString("MessageManager_Txt_Message5_Title_Name");
            txtMessage5 = txtMessage5.Replace("$applicationname", "WELDATEC").Replace("$projectname", "VD");
            message2.Message = txtMessage5;
            message2.Level = MessageLevel.Warning;
            message2.MessageType = "UIMessage";
            // After the five inserts the top of the list reads message2, message3, message4,
            // message5, message6. The last one inserted ends up first.
            CollectionOfMessages.Messages.Insert(0, message2);
        }

        /// <summary>
        /// save to local Message Collection File
        /// </summary>
        /// <param name="projectId"></param>
        public void SaveMessageCollection(long projectId)
        {
            try
            {
                // A separate collection is built so the live list keeps its built-in messages
                // while they are left out of the file.
                MessageCollection messageCollection = new MessageCollection();
                foreach (MessageEntity message in CollectionOfMessages.Messages)
                {
                    // Built-in messages are all typed "UIMessage". Any other message added with
                    // that type is also left unsaved.
                    if (message.MessageType != "UIMessage")
                    {
                        messageCollection.Messages.Add(message);
                    }
                }
                string localMessageCollectionFile = WELDATECApplicationSettings.GetMessageCollectionFileName(projectId.ToString());
                // Any old file for this project is removed before the new list is written.
                if (File.Exists(localMessageCollectionFile))
                {
                    File.Delete(localMessageCollectionFile);
                }
                WELDATECSerializer.Serialize(messageCollection, localMessageCollectionFile);
            }
            catch (Exception objException)
            {
                // Failures from the file operations or serialization are logged under this class's
                // namespace and not rethrown. The caller is never told that saving failed.
                PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace, objException.Message, objException.StackTrace);
            }
        }

        public void Cleanup()
        {
        }

        /// <summary>
        /// Raised at the end of every LoadMessageCollection call, with no arguments. Handlers read
        /// the new list through CollectionOfMessages.
        /// </summary>
        public event Action MessageCollectionReloaded;

        /// <summary>
        /// Releases the list and clears the shared instance. A later Instance call builds a new,
        /// empty manager.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
