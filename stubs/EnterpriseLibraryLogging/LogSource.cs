// Stand-in for Enterprise Library Logging: a named category that hands entries at or above its level to its trace listeners.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogSource : IDisposable
    {
        private readonly List<TraceListener> listeners;
        private readonly SourceLevels level;
        private readonly bool autoFlush;

        public LogSource(string name)
            : this(name, new TraceListener[0], SourceLevels.All, true)
        {
        }

        public LogSource(string name, IEnumerable<TraceListener> listeners, SourceLevels level, bool autoFlush)
        {
            Name = name;
            this.listeners = new List<TraceListener>(listeners);
            this.level = level;
            this.autoFlush = autoFlush;
        }

        public string Name { get; private set; }

        internal void TraceData(LogEntry entry)
        {
            if (((int)entry.Severity & (int)level) == 0)
            {
                return;
            }
            TraceEventCache cache = new TraceEventCache();
            foreach (TraceListener listener in listeners)
            {
                // Every listener is locked here, whereas Enterprise Library locks only the
                // listeners whose IsThreadSafe is false.
                lock (listener)
                {
                    listener.TraceData(cache, Name, entry.Severity, 0, entry);
                    if (autoFlush)
                    {
                        listener.Flush();
                    }
                }
            }
        }

        public void Dispose()
        {
            foreach (TraceListener listener in listeners)
            {
                listener.Dispose();
            }
        }
    }
}
