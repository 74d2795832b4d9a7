// Stand-in for Enterprise Library Logging: the log record the logger fills and writes.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Categories = new List<string>();
            TimeStamp = DateTime.Now;
            Severity = TraceEventType.Information;
            Message = string.Empty;
        }

        public string Message { get; set; }

        public ICollection<string> Categories { get; set; }

        public TraceEventType Severity { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
