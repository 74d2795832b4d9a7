/*
 * Singleton that keeps the executor's popup message definitions and shows them as message boxes.
 * LoadMessageCollection reads the collection from a serialized file when one exists. It hooks
 * PropertyChanged on the I/O variables named by indexed entries, then puts five built-in
 * communication and reconnect entries at the front. When a watched variable's Value turns "True",
 * the handler finds the matching entry by class type and index and queues an error popup on the UI
 * dispatcher. The monitoringStarted dictionary records each (class type, index) pair already
 * hooked, so the same pair is subscribed only once per load.
 */
namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EVRELIO.EXECUTOR.Communication.Communicators;
using EVRELIO.EXECUTOR.PL.Controls;
using EVRELIO.EXECUTOR.Utilities;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.ExecutorMessageEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using MessageBoxImage = EVRELIO.EXECUTOR.PL.Controls.MessageBoxImage;

/// <summary>
/// 실행기 메시지 매니저 클래스
/// </summary>
public class MessageManager
{
    #region 생성자
    /// <summary>
    /// MessageManager 생성자
    /// </summary>
    private MessageManager()
    {
    }

    #endregion

    #region 속성

    /// <summary>
    /// Created on the first read of Instance; the private constructor means every caller shares
    /// this one object.
    /// </summary>
    private static MessageManager instance;

    /// <summary>
    /// 실행기 메시지 매니저 인스턴스
    /// </summary>
    public static MessageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessageManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Replaced on each LoadMessageCollection. The public setter lets outside code swap it, which
    /// also changes what the index lookups below search.
    /// </summary>
    private ExecutorMessageCollection messageCollection = new ExecutorMessageCollection();

    /// <summary>
    /// 메시지 정보 리스트
    /// </summary>
    public ExecutorMessageCollection MessageCollection
    {
        get
        {
            return this.messageCollection;
        }
        set
        {
            this.messageCollection = value;
        }
    }

    /// <summary>
    /// Each built-in entity is a single object kept for the life of the singleton.
    /// InitExecutorMessage overwrites its text on each load and inserts it into the current
    /// collection, so callers holding the getter's result see the refreshed text.
    /// </summary>
    private ExecutorMessageEntity communicationErrorEntity = new ExecutorMessageEntity();

    /// <summary>
    /// 통신 오류 메시지 엔티티
    /// </summary>
    public ExecutorMessageEntity CommunicationErrorEntity
    {
        get
        {
            return this.communicationErrorEntity;
        }
    }

    private ExecutorMessageEntity reconnectEntity = new ExecutorMessageEntity();

    /// <summary>
    /// 재접속 메시지 Entity
    /// </summary>
    public ExecutorMessageEntity ReconnectEntity
    {
        get
        {
            return this.reconnectEntity;
        }
    }

    private ExecutorMessageEntity controllerTypeErrorEntity = new ExecutorMessageEntity();

    /// <summary>
    /// 제어기 타입 오류 메시지 엔티티
    /// </summary>
    public ExecutorMessageEntity ControllerTypeErrorEntity
    {
        get
        {
            return this.controllerTypeErrorEntity;
        }
    }

    private ExecutorMessageEntity networkErrorEntity = new ExecutorMessageEntity();

    /// <summary>
    /// 네트워크 연결 오류 메시지 엔티티
    /// </summary>
    public ExecutorMessageEntity NetworkErrorEntity
    {
        get
        {
            return this.networkErrorEntity;
        }
    }

    private ExecutorMessageEntity serialCommunicationErrorEntity = new ExecutorMessageEntity();

    /// <summary>
    /// 시리얼 통신 오류 메시지 Entity
    /// </summary>
    public ExecutorMessageEntity SerialCommunicationErrorEntity
    {
        get
        {
            return this.serialCommunicationErrorEntity;
        }
    }

    /// <summary>
    /// 모니터링이 시작된 변수 목록
    /// </summary>
    private Dictionary<(ClassType, int), bool> monitoringStarted = new Dictionary<(ClassType, int), bool>();
    #endregion

    #region 메시지 박스 관련 메서드
    /// <summary>
    /// PropertyChanged 메서드
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void ExecutoreMessageManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only changes to the Value property count; other property notifications from the variable
        // are ignored.
        if (e.PropertyName == "Value")
        {
            // The sender is expected to be a VariableMonitorInfo; its ClassType and Index give the
            // key used to look up the message entry.
            var input = sender as VariableMonitorInfo;
            var messageBoxEntitiy = this.GetExecutorMessageEntity(input.ClassType, input.Index);
            // The comparison ignores case, so "true" and "TRUE" also raise the popup, while
            // "False" or any other text shows nothing. Each notification that reports True shows
            // another box.
            if (input != null && string.Equals(input.Value, "True", StringComparison.OrdinalIgnoreCase))
            {
                this.ShowMessageBoxForError(messageBoxEntitiy);
            }
        }
    }

    #region ShowMessageBox, Reconnect, LoadMessageCollection

    /// <summary>
    /// 메시지 컬렉션을 로드합니다.
    /// </summary>
    public void LoadMessageCollection()
    {
        string fileName = ExecutorFilePathBuilder.GetMessageCollectionFileName();
        // The record is reset before reading, so entries in the newly loaded file are checked for
        // subscription again.
        this.monitoringStarted.Clear();

        if (File.Exists(fileName) == true)
        {
            // The deserialized result is cast with as. Only a file that exists leads to the
            // subscription pass that follows, which hooks the variables named by its indexed
            // entries.
            this.MessageCollection = WELDATECSerializer.DeSerialize(typeof(ExecutorMessageCollection), fileName) as ExecutorMessageCollection;

            // 초기 상태 확인
            this.CheckOriginalInvariableMessage();
        }
        else
        {
            // With no file, the collection holds only the five built-in entries added next, and no
            // variable is watched.
            this.MessageCollection = new ExecutorMessageCollection();
        }

        // This runs in both branches and after the subscription pass, so the built-in entries are
        // never iterated by that pass.
        this.InitExecutorMessage();
    }

    /// <summary>
    /// 에러 메시지 박스를 띄웁니다.
    /// </summary>
    /// <param name="messageEntity">ExecutoreMessageEntity</param>
    public void ShowMessageBoxForError(ExecutorMessageEntity messageEntity)
    {
        string title = messageEntity.Title;
        string message = messageEntity.Message;
        // The level is turned into an icon by ConvertMessegaInfoTypetToMessageBoxImage. Title and
        // message are copied into locals first, so later edits to the entity do not change a popup
        // that is already queued.
        MessageBoxImage image = this.ConvertMessegaInfoTypetToMessageBoxImage(messageEntity.Level);
        // BeginInvoke queues the box on the UI thread and returns at once. This lets the
        // PropertyChanged handler call this method from a non-UI thread.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            WELDATECUserMessageBox.Show(title, message, image);
        }));
    }

    /// <summary>
    /// 재접속 메시지 팝업창을 생성합니다.
    /// </summary>
    /// <param name="messageEntity">ExecutoreMessageEntity</param>
    public void ShowMessageBoxForReconnect(ExecutorMessageEntity messageEntity)
    {
        // This follows the same path as ShowMessageBoxForError: locals are captured, the level is
        // mapped to an icon, and the box is queued on the dispatcher.
        string title = messageEntity.Title;
        string message = messageEntity.Message;
        MessageBoxImage image = this.ConvertMessegaInfoTypetToMessageBoxImage(messageEntity.Level);
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            WELDATECUserMessageBox.Show(title, message, image);
        }));
    }
    #endregion

    #region 초기화 및 Getter
    /// <summary>
    /// 실행기의 메시지 정보를 추가한다.
    /// </summary>
    private void InitExecutorMessage()
    {
        // Titles and messages come from localized resources, so they follow the language active
        // when the collection is loaded.
        this.reconnectEntity.Title = LocalizationManager.GetString("ReconnectionMessage");
        string reconnectingMessage = LocalizationManager.GetString("ReconnectingMessage");
        // The placeholders are replaced with literal values. For example, "retry every
        // TimeInterval s, Retry times" becomes "retry every 5 s, 10 times". Any other "Retry" in
        // the text is replaced as well.
        reconnectingMessage = reconnectingMessage.Replace("TimeInterval", "5").Replace("Retry", "10");
        this.reconnectEntity.Message = reconnectingMessage;
        // Critical is shown with the Error icon. The other four built-ins use Error level, which
        // maps to the Warning icon.
        this.reconnectEntity.Level = MessageLevel.Critical;
        // MessageType holds a WPF pack URI pointing at the error icon resource.
        this.reconnectEntity.MessageType = "/EVRELIO.FENDETEC.FendeTecFramework.PL.Common;component/Resources/Icons/Icn_Error.png";
        // Each insert goes to position 0. The final order is communication, controller type,
        // network, serial, reconnect, then the loaded entries.
        this.MessageCollection.Messages.Insert(0, this.reconnectEntity);

        this.serialCommunicationErrorEntity.Title = LocalizationManager.GetString("SerialCommunicationError");
        string serialCommErrorMessage = LocalizationManager.GetString("SerialCommErrorMessage");
        serialCommErrorMessage = serialCommErrorMessage.Replace("TimeInterval", "5").Replace("Retry", "10");
        this.serialCommunicationErrorEntity.Message = serialCommErrorMessage;
        this.serialCommunicationErrorEntity.Level = MessageLevel.Error;
        this.serialCommunicationErrorEntity.MessageType = "/EVRELIO.FENDETEC.FendeTecFramework.PL.Common;component/Resources/Icons/Icn_Error.png";
        this.MessageCollection.Messages.Insert(0, this.serialCommunicationErrorEntity);

        this.networkErrorEntity.Title = LocalizationManager.GetString("NetworkErrorBoxTitle");
        string nertworkErrorMessage = LocalizationManager.GetString("NetworkErrorMessage");
        nertworkErrorMessage = nertworkErrorMessage.Replace("TimeInterval", "5").Replace("Retry", "10");
        this.networkErrorEntity.Message = nertworkErrorMessage;
        this.networkErrorEntity.Level = MessageLevel.Error;
        this.networkErrorEntity.MessageType = "/EVRELIO.FENDETEC.FendeTecFramework.PL.Common;component/Resources/Icons/Icn_Error.png";
        this.MessageCollection.Messages.Insert(0, this.networkErrorEntity);

        this.controllerTypeErrorEntity.Title = LocalizationManager.GetString("ControllerTypeErrorBoxTitle");
        string controllerTypeErrorMessage = LocalizationManager.GetString("ControllerTypeErrorBoxMessage");
        controllerTypeErrorMessage = controllerTypeErrorMessage.Replace("TimeInterval", "5").Replace("Retry", "10");
        this.controllerTypeErrorEntity.Message = controllerTypeErrorMessage;
        this.controllerTypeErrorEntity.Level = MessageLevel.Error;
        this.controllerTypeErrorEntity.MessageType = "/EVRELIO.FENDETEC.FendeTecFramework.PL.Common;component/Resources/Icons/Icn_Error.png";
        this.MessageCollection.Messages.Insert(0, this.controllerTypeErrorEntity);

        this.communicationErrorEntity.Title = LocalizationManager.GetString("CommunicationConnectionErrorTitle");
        string commErrorMessage = LocalizationManager.GetString("CommErrorMessage");
        commErrorMessage = commErrorMessage.Replace("TimeInterval", "5").Replace("Retry", "10");
        this.communicationErrorEntity.Message = commErrorMessage;
        this.communicationErrorEntity.Level = MessageLevel.Error;
        this.communicationErrorEntity.MessageType = "/EVRELIO.FENDETEC.FendeTecFramework.PL.Common;component/Resources/Icons/Icn_Error.png";
        this.MessageCollection.Messages.Insert(0, this.communicationErrorEntity);
    }

    /// <summary>
    /// 해당 메시지 엔티티를 반환합니다.
    /// </summary>
    /// <param name="classType">Class Type 값</param>
    /// <param name="targetIndex">Index 값</param>
    /// <returns>ExecutorMessageEntity</returns>
    private ExecutorMessageEntity? GetExecutorMessageEntity(ClassType classType, int targetIndex)
    {
        // Returns the first entry whose class type and index both match. It returns null when
        // there is no match or when the collection or its list is null. Entries whose Index is
        // null never match an int.
        return this.MessageCollection?.Messages?.FirstOrDefault(
            item => item.VariableClassType == classType && item.Index == targetIndex);
    }

    /// <summary>
    /// 모니터링이 실시되었는가
    /// </summary>
    /// <param name="messageEntity">메세지 엔티티</param>
    /// <returns>모니터링이 실시되었으면 True 반환</returns>
    private bool CheckMonitoringStarted(ExecutorMessageEntity messageEntity)
    {
        // Index is cast to int here. CheckOriginalInvariableMessage calls this only after
        // CheckIndexMessage, so Index is non-null at that point.
        return this.monitoringStarted.ContainsKey((messageEntity.VariableClassType, (int)messageEntity.Index));
    }

    /// <summary>
    /// Index를 가진 Message 인지 확인하는 메서드
    /// </summary>
    /// <param name="messageEntity">messageEntity</param>
    /// <returns>Index를 가지고 있는가?</returns>
    private bool CheckIndexMessage(ExecutorMessageEntity messageEntity)
    {
        // A null Index marks an entry that is not tied to a monitored variable.
        return messageEntity.Index != null;
    }

    /// <summary>
    /// Subscribes the Value handler to the variable behind each indexed entry and records the
    /// (class type, index) pair in monitoringStarted.
    /// </summary>
    private void CheckOriginalInvariableMessage()
    {
        foreach (var item in this.MessageCollection.Messages)
        {
            // Entries without an index are skipped. A second entry with an already hooked pair is
            // also skipped, which keeps the Dictionary.Add below from throwing on a duplicate key.
            if (this.CheckIndexMessage(item) == false 
                || this.CheckMonitoringStarted(item) == true)
            {
                continue;
            }

            // Only these four class types are watched. An entry of any other type is neither
            // subscribed nor recorded.
            switch (item.VariableClassType)
            {
                case ClassType.Sio_INPUT:
                {
                    // Index is used as the position in the variable manager's array for that class
                    // type.
                    WELDATECVariableManager.Instance.Sio_INPUT[(int)item.Index].PropertyChanged += this.ExecutoreMessageManager_PropertyChanged;
                    this.monitoringStarted.Add((item.VariableClassType, (int)item.Index), true);
                    break;
                }
                case ClassType.Sio_OUTPUT:
                {
                    WELDATECVariableManager.Instance.Sio_OUTPUT[(int)item.Index].PropertyChanged += this.ExecutoreMessageManager_PropertyChanged;
                    this.monitoringStarted.Add((item.VariableClassType, (int)item.Index), true);
                    break;
                }

                case ClassType.Sio_ETHER:
                {
                    WELDATECVariableManager.Instance.Sio_ETHER[(int)item.Index].PropertyChanged += this.ExecutoreMessageManager_PropertyChanged;
                    this.monitoringStarted.Add((item.VariableClassType, (int)item.Index), true);
                    break;
                }
                
                case ClassType.Sio_FLAG:
                {
                    WELDATECVariableManager.Instance.Sio_FLAG[(int)item.Index].PropertyChanged += this.ExecutoreMessageManager_PropertyChanged;
                    this.monitoringStarted.Add((item.VariableClassType, (int)item.Index), true);
                    break;
                }  
            }
        }
    }

    /// <summary>
    /// 메시지 레벨을 MessageBoxImage로 변환합니다.
    /// </summary>
    /// <param name="infoType">MessageLevel</param>
    /// <returns>MessageBoxImage</returns>
    private MessageBoxImage ConvertMessegaInfoTypetToMessageBoxImage(MessageLevel infoType)
    {
        // Each level maps to the icon one step down. Critical gives Error, Error gives Warning,
        // and Info gives Information. Any other level gives no icon.
        switch (infoType)
        {
            case MessageLevel.Critical: return MessageBoxImage.Error;
            case MessageLevel.Error: return MessageBoxImage.Warning;
            case MessageLevel.Info: return MessageBoxImage.Information;
            default: return MessageBoxImage.None;
        }
    }

    /// <summary>
    /// 지정된 index가 가진 Title을 반환합니다.
    /// </summary>
    /// <param name="classType">Class Type</param>
    /// <param name="targetIndex">Index 값 </param>
    /// <returns>Title</returns>
    private string GetTitleMessage(ClassType classType, int targetIndex)
    {
        // This uses the same class type and index lookup as GetExecutorMessageEntity. It returns
        // the Title, or null when no entry matches.
        return this.MessageCollection?.Messages?.FirstOrDefault(
            item => item.VariableClassType == classType && item.Index == targetIndex)?.Title;
    }

    /// <summary>
    /// 지정된 index가 가진 Message를 반환합니다.
    /// </summary>
    /// <param name="classType">Class Type</param>
    /// <param name="targetIndex">Index 값 </param>
    /// <returns>Message</returns>
    private string GetMessage(ClassType classType, int targetIndex)
    {
        // This uses the same lookup as GetTitleMessage. It returns the Message text, or null when
        // no entry matches.
        return this.MessageCollection?.Messages?.FirstOrDefault(
            item => item.VariableClassType == classType && item.Index == targetIndex)?.Message;
    }
    #endregion
    #endregion
}
