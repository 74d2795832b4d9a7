/*
 * Edits the project's message list. Messages exposes MessageManager's collection itself, so adds
 * and removes change it directly, and each save writes the whole collection for the current
 * project. The view switches between browse mode (list enabled, fields read-only) and edit mode
 * (list locked, save and cancel shown), with Add, Edit, OK, Cancel and selection changes setting
 * button states by hand. Selecting a message takes a snapshot that Cancel copies back. A new
 * message stays in messageAdded until OK adds it, and confirm-alarm messages get no edit or
 * delete.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;
using EVRELIO.FENDETEC.FendeTecSubSystem.MessageManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using MessageBoxImage = EVRELIO.WELDATEC.Common.MessageBoxImage;

namespace App.Shell
{
    public sealed partial class MessageEditorView : UserControl, INotifyPropertyChanged
    {
        public ObservableCollection<MessageEntity> Messages => MessageManager.Instance.CollectionOfMessages.Messages;

        private MessageEntity selectedMessage;
        /// <summary>
        /// Only a real change raises PropertyChanged and runs UpdateButtonStates; assigning the
        /// current value again does nothing.
        /// </summary>
        public MessageEntity SelectedMessage
        {
            get => selectedMessage;
            set
            {
                if (selectedMessage != value)
                {
                    selectedMessage = value;
                    OnPropertyChanged(nameof(SelectedMessage));
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// Holds the draft from Add until OK adds it to Messages; isNewMessage tells OK and Cancel
        /// whether they are handling this draft.
        /// </summary>
        MessageEntity messageAdded;
        bool isNewMessage = false;
        /// <summary>
        /// Copy of the selected message's six editable fields, taken on selection and written back
        /// by Cancel.
        /// </summary>
        MessageEntity oldMessaeInfo;

        public event PropertyChangedEventHandler PropertyChanged;

        public MessageEditorView()
        {
            InitializeComponent();
            DataContext = this;
            // Removing the handler before adding it keeps a single subscription when the view is
            // loaded more than once; Unloaded removes it again.
            Loaded += (s, e) =>
            {
                MessageManager.Instance.MessageCollectionReloaded -= OnMessageCollectionReloaded;
                MessageManager.Instance.MessageCollectionReloaded += OnMessageCollectionReloaded;
                OnPropertyChanged(nameof(Messages));
            };
            Unloaded += (s, e) => MessageManager.Instance.MessageCollectionReloaded -= OnMessageCollectionReloaded;
        }

        /// <summary>
        /// Raising PropertyChanged for Messages makes bindings read the collection again after
        /// MessageManager reloads it.
        /// </summary>
        private void OnMessageCollectionReloaded()
        {
            OnPropertyChanged(nameof(Messages));
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Assigning the draft runs UpdateButtonStates, which makes the fields read-only, so
            // the enabling lines below must stay after that assignment.
            SelectedMessage = null;

            // A draft starts as a warning-level WarningMessage for a MassVariable at index 1, with
            // a localized default title and empty text.
            messageAdded = new MessageEntity
            {
                Title = LocalizationManager.GetString("Screen_Common_MessageManagement_NewMessageName"),
                Message = string.Empty,
                Level = MessageLevel.Warning,
                MessageType = MessageTypeConstants.WarningMessage,
                VariableClassType = ClassType.MassVariable,
                Index = 1
            };

            SelectedMessage = messageAdded;

            detailsPanel.IsEnabled = true;
            detailsPanel.txtAlarmMessage.IsEnabled = true;
            detailsPanel.cmbMessageLevel.IsEnabled = true;
            detailsPanel.cmbAlarmMessageType.IsEnabled = true;
            detailsPanel.cmbAlarmClassType.IsEnabled = true;
            detailsPanel.cmbTagIndex.IsEnabled = true;

            detailsPanel.txtAlarmMessage.Visibility = System.Windows.Visibility.Visible;
            detailsPanel.cmbMessageLevel.Visibility = System.Windows.Visibility.Visible;
            detailsPanel.cmbFixedText.Visibility = System.Windows.Visibility.Visible;
            detailsPanel.txtIndex.Visibility = System.Windows.Visibility.Visible;

            // The panel binds to the draft, which is not yet in Messages, so the list does not
            // show it before OK.
            detailsPanel.DataContext = messageAdded;
            isNewMessage = true;

            messageList.IsEnabled = false;
            addButton.IsEnabled = false;
            saveButton.IsEnabled = true;
            cancelButton.IsEnabled = true;
            editButton.Visibility = Visibility.Collapsed;
            deleteButton.Visibility = Visibility.Collapsed;
            saveButton.Visibility = Visibility.Visible;
            cancelButton.Visibility = Visibility.Visible;
        }
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DefaultMessageBoxButton.Second preselects No. Only Yes removes the selection,
                // moves it to the first remaining message (null when the list becomes empty) and
                // saves.
                if (EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Screen_Common_MessageManagement_RemoveMessageText"),
                    LocalizationManager.GetString("Screen_Common_MessageManagement_RemoveMessageTitle"),
                    MessageBoxButtons.YesNo, MessageBoxImage.Question, null, DefaultMessageBoxButton.Second) == WELDATECMessageBoxResult.Yes)
                {
                    if (SelectedMessage != null)
                    {
                        addButton.IsEnabled = true;
                        Messages.Remove(SelectedMessage);
                        SelectedMessage = Messages.FirstOrDefault();
                        MessageManager.Instance.SaveMessageCollection(ProjectManager.Instance.CurrentProjectId);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the declaring type's namespace as source and are not
                // shown to the user.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing while the panel has no DataContext. A draft is added to Messages; an
            // existing message is saved as the collection stands. Then browse mode returns with
            // edit and delete disabled until the next selection.
            if (detailsPanel.DataContext != null)
            {
                if (isNewMessage)
                {
                    Messages.Add(messageAdded);
                    isNewMessage = false;
                }

                MessageManager.Instance.SaveMessageCollection(ProjectManager.Instance.CurrentProjectId);
                detailsPanel.DataContext = null;
                messageList.SelectedItem = null;
                detailsPanel.IsEnabled = false;

                addButton.Visibility = Visibility.Visible;
                editButton.Visibility = Visibility.Visible;
                deleteButton.Visibility = Visibility.Visible;
                saveButton.Visibility = Visibility.Collapsed;
                cancelButton.Visibility = Visibility.Collapsed;

                addButton.IsEnabled = true;
                editButton.IsEnabled = false;
                deleteButton.IsEnabled = false;
                messageList.IsEnabled = true;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window win = Window.GetWindow(this);
            if (EMDPMessageBox.ShowMessage(LocalizationManager.GetString("Screen_Common_MessageManagement_DiscardChanges"),
                LocalizationManager.GetString("Screen_Common_MessageManagement_DiscardChangesTitle"), MessageBoxButtons.YesNo, MessageBoxImage.Question, win, DefaultMessageBoxButton.Second) == WELDATECMessageBoxResult.Yes)
            {
                // Fields are restored only when an existing message was being edited and a
                // snapshot exists; a draft is dropped because it was never added. Rebinding
                // through null makes the panel read the restored values.
                if (!isNewMessage && SelectedMessage != null && oldMessaeInfo != null)
                {
                    SelectedMessage.Title = oldMessaeInfo.Title;
                    SelectedMessage.Message = oldMessaeInfo.Message;
                    SelectedMessage.Level = oldMessaeInfo.Level;
                    SelectedMessage.MessageType = oldMessaeInfo.MessageType;
                    SelectedMessage.VariableClassType = oldMessaeInfo.VariableClassType;
                    SelectedMessage.Index = oldMessaeInfo.Index;

                    detailsPanel.DataContext = null;
                    detailsPanel.DataContext = SelectedMessage;
                }
                isNewMessage = false;

                addButton.Visibility = Visibility.Visible;
                editButton.Visibility = Visibility.Visible;
                deleteButton.Visibility = Visibility.Visible;
                saveButton.Visibility = Visibility.Collapsed;
                cancelButton.Visibility = Visibility.Collapsed;

                addButton.IsEnabled = true;
                editButton.IsEnabled = false;
                deleteButton.IsEnabled = false;
                messageList.IsEnabled = true;

                // Setting null first guarantees the setter sees a change, so UpdateButtonStates
                // runs even when the first message was already selected; with an empty list the
                // selection stays null.
                SelectedMessage = null;
                SelectedMessage = Messages.FirstOrDefault();
            }
        }

        /// <summary>
        /// Walks up the visual tree starting with child itself and returns the first element of
        /// type T whose Name equals childName, or null once the root is passed without a match.
        /// </summary>
        public static T FindNamedAncestor<T>(DependencyObject child, string childName) where T : FrameworkElement
        {
            DependencyObject parent = child;
            while (parent != null)
            {
                if (parent is T typedParent && typedParent.Name == childName)
                    return typedParent;
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Fields become editable and the list is locked, so the selection and its Cancel
            // snapshot cannot change during the edit.
            deleteButton.IsEnabled = true;
            detailsPanel.txtAlarmMessage.IsEnabled = true;
            detailsPanel.cmbMessageLevel.IsEnabled = true;
            detailsPanel.cmbAlarmMessageType.IsEnabled = true;
            detailsPanel.cmbAlarmClassType.IsEnabled = true;
            detailsPanel.cmbTagIndex.IsEnabled = true;
            addButton.Visibility = Visibility.Collapsed;
            deleteButton.Visibility = Visibility.Collapsed;
            editButton.Visibility = Visibility.Visible;
            saveButton.Visibility = Visibility.Visible;
            cancelButton.Visibility = Visibility.Visible;
            editButton.IsEnabled = false;
            saveButton.IsEnabled = true;
            cancelButton.IsEnabled = true;
            messageList.IsEnabled = false;
        }

        private void GridMessageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The panel is cleared first and rebound only after the snapshot of the new selection
            // is taken.
            detailsPanel.DataContext = null;
            SelectedMessage = messageList.SelectedItem as MessageEntity;

            if (SelectedMessage != null)
            {
                oldMessaeInfo = new MessageEntity
                {
                    Title = SelectedMessage.Title,
                    Message = SelectedMessage.Message,
                    Level = SelectedMessage.Level,
                    MessageType = SelectedMessage.MessageType,
                    VariableClassType = SelectedMessage.VariableClassType,
                    Index = SelectedMessage.Index
                };
            }

            detailsPanel.DataContext = SelectedMessage;
            cancelButton.IsEnabled = false;

            // A confirm-alarm message leaves edit, delete and save disabled without changing
            // visibility; any other message enables edit and delete and hides save and cancel. Add
            // stays enabled in both cases.
            if (SelectedMessage != null && SelectedMessage.MessageType == MessageTypeConstants.ConfirmAlarmMessage)
            {
                addButton.IsEnabled = true;
                cancelButton.IsEnabled = false;
                saveButton.IsEnabled = false;
                deleteButton.IsEnabled = false;
                editButton.IsEnabled = false;
            }
            else
            {
                editButton.IsEnabled = true;
                addButton.IsEnabled = true;
                deleteButton.IsEnabled = true;
                editButton.Visibility = Visibility.Visible;
                cancelButton.Visibility = Visibility.Collapsed;
                saveButton.Visibility = Visibility.Collapsed;
            }
        }

        private void UpdateButtonStates()
        {
            // With no selection the whole panel is disabled. Otherwise the panel is enabled, each
            // field stays read-only until Add or Edit enables it, and a confirm-alarm message
            // hides the text, level, fixed-text and index fields.
            if (SelectedMessage == null)
            {
                detailsPanel.IsEnabled = false;
                return;
            }

            detailsPanel.IsEnabled = true;
            deleteButton.IsEnabled = false;
            detailsPanel.txtAlarmMessage.IsEnabled = false;
            detailsPanel.cmbMessageLevel.IsEnabled = false;
            detailsPanel.cmbAlarmMessageType.IsEnabled = false;
            detailsPanel.cmbAlarmClassType.IsEnabled = false;
            detailsPanel.cmbTagIndex.IsEnabled = false;

            if (SelectedMessage.MessageType != MessageTypeConstants.ConfirmAlarmMessage)
            {
                detailsPanel.txtAlarmMessage.Visibility = Visibility.Visible;
                detailsPanel.cmbMessageLevel.Visibility = Visibility.Visible;
                detailsPanel.cmbFixedText.Visibility = Visibility.Visible;
                detailsPanel.txtIndex.Visibility = Visibility.Visible;
            }
            else
            {
                detailsPanel.txtAlarmMessage.Visibility = Visibility.Collapsed;
                detailsPanel.cmbMessageLevel.Visibility = Visibility.Collapsed;
                detailsPanel.cmbFixedText.Visibility = Visibility.Collapsed;
                detailsPanel.txtIndex.Visibility = Visibility.Collapsed;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void DataGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading and unloading the grid both reset browse mode with only Add enabled, so the
            // view reappears in the same state.
            addButton.Visibility = Visibility.Visible;
            editButton.Visibility = Visibility.Visible;
            deleteButton.Visibility = Visibility.Visible;
            saveButton.Visibility = Visibility.Collapsed;
            cancelButton.Visibility = Visibility.Collapsed;

            addButton.IsEnabled = true;
            editButton.IsEnabled = false;
            deleteButton.IsEnabled = false;
            messageList.IsEnabled = true;
        }

        private void ScrollViewer_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void DataGridView_Unloaded(object sender, RoutedEventArgs e)
        {
            addButton.Visibility = Visibility.Visible;
            editButton.Visibility = Visibility.Visible;
            deleteButton.Visibility = Visibility.Visible;
            saveButton.Visibility = Visibility.Collapsed;
            cancelButton.Visibility = Visibility.Collapsed;

            addButton.IsEnabled = true;
            editButton.IsEnabled = false;
            deleteButton.IsEnabled = false;
            messageList.IsEnabled = true;
        }
    }
}
