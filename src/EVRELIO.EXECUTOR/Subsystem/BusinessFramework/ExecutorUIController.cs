using System.ComponentModel;
using System.IO;
using System.Windows;
using EVRELIO.EXECUTOR.Utilities;

namespace EVRELIO.EXECUTOR.Subsystem.BusinessFramework
{
    /// <summary>
    /// State of the executor window shared with the run-mode galneras: the tooltip switch, the
    /// screen asked to come to the front, and the controller's log data.
    /// </summary>
    public class ExecutorUIController : INotifyPropertyChanged
    {
        private static readonly ExecutorUIController _instance = new ExecutorUIController();
        private bool _isToolTipEnable;
        private long _focusedScreenId;

        public static ExecutorUIController Instance
        {
            get { return _instance; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Attaches the handler now and again each time the element is loaded, and detaches it when
        /// the element is unloaded, so a closed screen's galnera is not kept alive by this instance.
        /// </summary>
        public void SubscribeWhileLoaded(FrameworkElement element, PropertyChangedEventHandler handler)
        {
            PropertyChanged += handler;
            element.Loaded += (s, e) =>
            {
                PropertyChanged -= handler;
                PropertyChanged += handler;
            };
            element.Unloaded += (s, e) => PropertyChanged -= handler;
        }

        public bool IsToolTipEnable
        {
            get { return _isToolTipEnable; }
            set
            {
                _isToolTipEnable = value;
                OnPropertyChanged(ExecutorConstants.ISTOOLTIPENABLE);
            }
        }

        public long FocusedScreenId
        {
            get { return _focusedScreenId; }
        }

        /// <summary>
        /// Asks the executor window to show the screen with the given id.
        /// </summary>
        public void BringScreenToFocus(long screenId)
        {
            _focusedScreenId = screenId;
            OnPropertyChanged(nameof(FocusedScreenId));
        }

        /// <summary>
        /// Appends log data received from the controller to the executor's log data file.
        /// </summary>
        public void SaveExecutorSiOSDLogDataToFile(string logData)
        {
            string filePath = ExecutorFilePathBuilder.GetSiOSDLogDataFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.AppendAllText(filePath, logData, CommunicationEncoding.ApplicationEncoding);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
