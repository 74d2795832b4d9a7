// Stand-in for Enterprise Library Logging: routes an entry through the filters to the log sources of its categories.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogWriter : IDisposable
    {
        private readonly ICollection<ILogFilter> filters;
        private readonly IDictionary<string, LogSource> sources;
        private readonly LogSource allEvents;
        private readonly LogSource notProcessed;
        private readonly LogSource errors;
        private readonly string defaultCategory;
        private readonly bool tracingEnabled;
        private readonly bool logWarningsWhenNoCategoriesMatch;

        public LogWriter(ICollection<ILogFilter> filters, IDictionary<string, LogSource> traceSources, LogSource allEventsTraceSource,
            LogSource notProcessedTraceSource, LogSource errorsTraceSource, string defaultCategory, bool tracingEnabled,
            bool logWarningsWhenNoCategoriesMatch)
        {
            this.filters = filters;
            this.sources = traceSources;
            this.allEvents = allEventsTraceSource;
            this.notProcessed = notProcessedTraceSource;
            this.errors = errorsTraceSource;
            this.defaultCategory = defaultCategory;
            this.tracingEnabled = tracingEnabled;
            this.logWarningsWhenNoCategoriesMatch = logWarningsWhenNoCategoriesMatch;
        }

        /// <summary>
        /// A filter or listener that throws makes Write throw in this stub, whereas Enterprise
        /// Library catches such failures and reports them through its errors source.
        /// </summary>
        public void Write(LogEntry log)
        {
            if (!tracingEnabled)
            {
                return;
            }
            foreach (ILogFilter filter in filters)
            {
                if (!filter.Filter(log))
                {
                    return;
                }
            }
            if (log.Categories.Count == 0)
            {
                log.Categories.Add(defaultCategory);
            }
            bool matched = false;
            foreach (string category in log.Categories)
            {
                LogSource source;
                if (sources.TryGetValue(category, out source))
                {
                    source.TraceData(log);
                    matched = true;
                }
            }
            allEvents.TraceData(log);
            if (!matched)
            {
                notProcessed.TraceData(log);
                if (logWarningsWhenNoCategoriesMatch)
                {
                    LogEntry warning = new LogEntry();
                    warning.Severity = TraceEventType.Warning;
                    warning.Message = "No log source matches the categories of the entry: " + string.Join(", ", log.Categories);
                    warning.Categories.Add(errors.Name);
                    errors.TraceData(warning);
                }
            }
        }

        public void Dispose()
        {
            foreach (LogSource source in sources.Values)
            {
                source.Dispose();
            }
            allEvents.Dispose();
            notProcessed.Dispose();
            errors.Dispose();
        }
    }
}
