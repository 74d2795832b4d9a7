/*
 * Holds compilation errors and warnings in two observable collections on one shared, lazily
 * created instance, and raises an event after each entry is added. AddErrors and AddWarnings
 * marshal each add onto the WPF application dispatcher, so the collection change and any event
 * handlers run on the UI thread even when the caller is a worker thread. ClearAll empties both
 * collections on the calling thread and raises no event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog
{
    /// <summary>
    /// Interfaces with the UI to show the Compilation Log
    /// </summary>
    public class IfFaceCompilationLog
    {
        public delegate void CompilationErrorAddedEventHandler(IfFaceCompilationLogEntry errorLogEntry);

        public event CompilationErrorAddedEventHandler CompilationErrorAdded;

        public event CompilationErrorAddedEventHandler CompilationWarningAdded ;

        private static IfFaceCompilationLog _instance = null;

        private Action<IfFaceCompilationLogEntry> addErrorDelegate;
        private Action<IfFaceCompilationLogEntry> addWarningDelegate;

        public static IfFaceCompilationLog Instance
        {
            get
            {
                // The instance is built on the first read of Instance and reused by every later
                // read, so both collections are created once.
                if (_instance == null)
                {
                    _instance = new IfFaceCompilationLog();
                }
                return _instance;
            }
        }

        private IfFaceCompilationLog()
        {
            InitializeLog();
        }

        ObservableCollection<IfFaceCompilationLogEntry> compilationErrors;

        public ObservableCollection<IfFaceCompilationLogEntry> CompilationErrors { get => compilationErrors; set => compilationErrors = value; }

        ObservableCollection<IfFaceCompilationLogEntry> compilationWarnings;

        public ObservableCollection<IfFaceCompilationLogEntry> CompilationWarnings { get => compilationWarnings; set => compilationWarnings = value; }

        private void InitializeLog()
        {
            CompilationErrors = new ObservableCollection<IfFaceCompilationLogEntry>();
            CompilationWarnings = new ObservableCollection<IfFaceCompilationLogEntry>();
            // The private methods are stored as typed Action delegates so Dispatcher.Invoke can
            // take them, passing the log entry as their single argument.
            addErrorDelegate = AddErrorDelegate;
            addWarningDelegate = AddWarningDelegate;
        }

        private void AddErrorDelegate(IfFaceCompilationLogEntry logEntry)
        {
            // The entry is added before the event fires, so handlers already see it in
            // CompilationErrors.
            CompilationErrors.Add(logEntry);
            if(CompilationErrorAdded!=null)
            {
                CompilationErrorAdded(logEntry);
            }
        }

        private void AddWarningDelegate(IfFaceCompilationLogEntry logEntry)
        {
            CompilationWarnings.Add(logEntry);
            if (CompilationWarningAdded != null)
            {
                CompilationWarningAdded(logEntry);
            }
        }

        public void AddErrors(IfFaceCompilationLogEntry errorLogEntry)
        {
            // Invoke blocks until the add and all CompilationErrorAdded handlers have finished on
            // the UI thread, and it needs Application.Current to be set.
            Application.Current.Dispatcher.Invoke(addErrorDelegate, errorLogEntry);
        }

        public void AddWarnings(IfFaceCompilationLogEntry warningLogEntry)
        {
            Application.Current.Dispatcher.Invoke(addWarningDelegate, warningLogEntry);
        }

        public void ClearAll()
        {
            // Unlike the add methods, this is not dispatched, so it touches the collections on
            // whatever thread calls it.
            CompilationWarnings.Clear();
            CompilationErrors.Clear();
        }

        public void RemoveError()
        {
        }

        public void RemoveWarning()
        {
        }
    }

    public class IfFaceCompilationLogEntry : EVRELIO.WELDATEC.Common.PropertyChangedBase
    {
        private string details;
        public string Details { get => details; set => details = value; }

        private string message;
        public string Message { get => message; set => message = value; }

        private string galneraName;
        public string GalneraName { get => galneraName; set => galneraName = value; }

        private long screenElementId;
        public long ScreenElementId { get => screenElementId; set => screenElementId = value; }

        private long screenId;
        public long ScreenId { get => screenId; set => screenId = value; }

        private int layerId;
        public int LayerId { get => layerId; set => layerId = value; }
    }
}
