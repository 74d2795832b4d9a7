// Stand-in for Enterprise Library Logging: trace listeners that write formatted entries to a text file,
// the rolling one also moving the file aside by size or by time interval.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollInterval
    {
        None,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        Midnight
    }

    public enum RollFileExistsBehavior
    {
        Overwrite,
        Increment
    }

    public class FlatFileTraceListener : TraceListener
    {
        private readonly string header;
        private readonly string footer;
        private readonly ILogFormatter formatter;
        private StreamWriter writer;

        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
        {
            // The name is only made absolute, whereas Enterprise Library also expands environment
            // variables such as %TEMP% in it.
            FileName = Path.GetFullPath(string.IsNullOrEmpty(fileName) ? "trace.log" : fileName);
            this.header = header ?? string.Empty;
            this.footer = footer ?? string.Empty;
            this.formatter = formatter;
        }

        protected string FileName { get; private set; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
            {
                return;
            }
            LogEntry entry = data as LogEntry;
            if (entry != null && formatter != null)
            {
                WriteEntry(formatter.Format(entry));
            }
            else
            {
                base.TraceData(eventCache, source, eventType, id, data);
            }
        }

        protected virtual void WriteEntry(string text)
        {
            if (header.Length > 0)
            {
                WriteLine(header);
            }
            WriteLine(text);
            if (footer.Length > 0)
            {
                WriteLine(footer);
            }
        }

        public override void Write(string message)
        {
            Writer.Write(message);
        }

        public override void WriteLine(string message)
        {
            Writer.WriteLine(message);
        }

        public override void Flush()
        {
            if (writer != null)
            {
                writer.Flush();
            }
        }

        public override void Close()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        private StreamWriter Writer
        {
            get
            {
                if (writer == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                    writer = new StreamWriter(
                        new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete),
                        new UTF8Encoding(false));
                }
                return writer;
            }
        }
    }

    public class RollingFlatFileTraceListener : FlatFileTraceListener
    {
        private readonly long rollSizeInBytes;
        private readonly string timeStampPattern;
        private readonly RollFileExistsBehavior rollFileExistsBehavior;
        private readonly RollInterval rollInterval;
        /// <summary>
        /// Enterprise Library's rolling listener has no option like this one; there, archived files
        /// always stay in the same folder as the log file.
        /// </summary>
        private readonly bool groupArchivedFilesMonthly;
        private DateTime periodStart;
        private DateTime? nextRoll;

        /// <param name="groupArchivedFilesMonthly">put each archived file into a folder named after the month (yyyy-MM) its content began in</param>
        public RollingFlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter, int rollSizeKB,
            string timeStampPattern, RollFileExistsBehavior rollFileExistsBehavior, RollInterval rollInterval, bool groupArchivedFilesMonthly)
            : base(fileName, header, footer, formatter)
        {
            this.rollSizeInBytes = rollSizeKB * 1024L;
            this.timeStampPattern = timeStampPattern ?? string.Empty;
            this.rollFileExistsBehavior = rollFileExistsBehavior;
            this.rollInterval = rollInterval;
            this.groupArchivedFilesMonthly = groupArchivedFilesMonthly;
        }

        protected override void WriteEntry(string text)
        {
            RollIfDue();
            base.WriteEntry(text);
        }

        private void RollIfDue()
        {
            DateTime now = DateTime.Now;
            bool exists = File.Exists(FileName);
            if (nextRoll == null)
            {
                periodStart = exists ? File.GetCreationTime(FileName) : now;
                nextRoll = NextRollAfter(periodStart);
            }
            if (!exists)
            {
                return;
            }
            Flush();
            bool dueBySize = rollSizeInBytes > 0 && new FileInfo(FileName).Length >= rollSizeInBytes;
            if (!dueBySize && now < nextRoll.Value)
            {
                return;
            }
            Close();
            string archive = ArchiveFileName(now);
            if (File.Exists(archive))
            {
                File.Delete(archive);
            }
            File.Move(FileName, archive);
            periodStart = now;
            nextRoll = NextRollAfter(now);
        }

        private string ArchiveFileName(DateTime now)
        {
            string folder = Path.GetDirectoryName(FileName);
            if (groupArchivedFilesMonthly)
            {
                folder = Path.Combine(folder, periodStart.ToString("yyyy-MM"));
                Directory.CreateDirectory(folder);
            }
            string name = Path.GetFileNameWithoutExtension(FileName);
            if (timeStampPattern.Length > 0)
            {
                name += "." + now.ToString(timeStampPattern);
            }
            string extension = Path.GetExtension(FileName);
            string archive = Path.Combine(folder, name + extension);
            for (int sequence = 1; rollFileExistsBehavior == RollFileExistsBehavior.Increment && File.Exists(archive); sequence++)
            {
                archive = Path.Combine(folder, name + "." + sequence + extension);
            }
            return archive;
        }

        private DateTime NextRollAfter(DateTime from)
        {
            switch (rollInterval)
            {
                case RollInterval.Minute:
                    return from.AddMinutes(1);
                case RollInterval.Hour:
                    return from.AddHours(1);
                case RollInterval.Day:
                    return from.AddDays(1);
                case RollInterval.Week:
                    return from.AddDays(7);
                case RollInterval.Month:
                    return from.AddMonths(1);
                case RollInterval.Year:
                    return from.AddYears(1);
                case RollInterval.Midnight:
                    return from.Date.AddDays(1);
                default:
                    return DateTime.MaxValue;
            }
        }
    }
}
