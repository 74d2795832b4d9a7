using System;
using System.Linq;
using System.Windows.Controls;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities;

namespace App.Shell
{
    /// <summary>
    /// The details of the message in its DataContext: fixed text (title), text, level, kind, the
    /// class and index of the variable that raises it.
    /// </summary>
    public sealed partial class MessageDetailsPanel : UserControl
    {
        public MessageDetailsPanel()
        {
            InitializeComponent();
            cmbMessageLevel.ItemsSource = Enum.GetValues(typeof(MessageLevel)).Cast<MessageLevel>().Distinct().ToList();
            cmbAlarmMessageType.ItemsSource = new[] { MessageTypeConstants.WarningMessage, MessageTypeConstants.ConfirmAlarmMessage };
            cmbAlarmClassType.ItemsSource = Enum.GetValues(typeof(ClassType)).Cast<ClassType>().Where(c => c <= ClassType.MassVariable).ToList();
        }
    }
}
