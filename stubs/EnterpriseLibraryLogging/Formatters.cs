// Stand-in for Enterprise Library Logging: turns an entry into text by filling the {token} places of a template
// ({timestamp} or {timestamp(format)}, {message}, {category}, {severity}, {machine}, {processId}, {appDomain},
// {threadName}, {newline}, {tab}); other text, unknown tokens included, is kept as it stands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    public class TextFormatter : ILogFormatter
    {
        private static readonly Regex Token = new Regex(@"\{(\w+)(?:\(([^)]*)\))?\}");
        private readonly string template;

        public TextFormatter(string template)
        {
            this.template = template ?? string.Empty;
        }

        public string Format(LogEntry log)
        {
            // Only the tokens named in the switch are filled, whereas Enterprise Library's
            // formatter also fills others such as {title}, {eventid} and {priority}, which this
            // stub leaves as written.
            return Token.Replace(template, match =>
            {
                string argument = match.Groups[2].Success ? match.Groups[2].Value : null;
                switch (match.Groups[1].Value.ToLowerInvariant())
                {
                    case "timestamp":
                        return log.TimeStamp.ToString(argument, CultureInfo.CurrentCulture);
                    case "message":
                        return log.Message;
                    case "category":
                        return string.Join(", ", log.Categories);
                    case "severity":
                        return log.Severity.ToString();
                    case "machine":
                        return Environment.MachineName;
                    case "processid":
                        return Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture);
                    case "appdomain":
                        return AppDomain.CurrentDomain.FriendlyName;
                    case "threadname":
                        return Thread.CurrentThread.Name;
                    case "newline":
                        return Environment.NewLine;
                    case "tab":
                        return "\t";
                    default:
                        return match.Value;
                }
            });
        }
    }
}
