/*
 * Defines the XPath queries, attribute names, listener type names, message formats and numeric
 * source levels that DiagnosticLogger uses to read its XML configuration file and to build error
 * and critical messages.
 */
namespace EVRELIO.WELDATEC.Logger
{
    public class LoggerConstants
    {
        /// <summary>
        /// A leading // matches elements at any depth, and names are case-sensitive; the document
        /// order of the matches becomes the zero-based index that listenerid refers to.
        /// </summary>
        public const string SELECT_NODE_LISTENER = "//listener";

        public const string SELECT_NODE_COMPONENT = "//Component";
        /// <summary>
        /// Holds one index or several joined by |; for example, "0|2" attaches the first and third
        /// parsed listeners.
        /// </summary>
        public const string ATTRIB_LISTENERID = "listenerid";
        public const string ATTRIB_SOURCELEVEL = "sourcelevel";
        public const string ATTRIB_NAME = "name";
        public const string ATTRIB_AUTOFLUSH = "autoflush";
        public const string ATTRIB_FORMAT = "format";
        public const string ATTRIB_TYPE = "type";
        public const string ATTRIB_ROLLFILEEXISTBEHAVIOUR = "rollfileexistbehaviour";
        public const string ATTRIB_ROLLINTERVAL = "rollinterval";
        public const string ATTRIB_HEADER = "header";
        public const string ATTRIB_FOOTER = "footer";
        public const string ATTRIB_FILENAME = "filename";
        public const string ATTRIB_ROLLSIZEKB = "rollsizekb";
        public const string ATTRIB_TIMESTAMPPATTERN = "timestamppattern";
        public const string ATTRIB_GROUP_ARCHIVED_FILES_MONTHLY = "grouparchivedfilesmonthly";

        public const string EMPTY_TRACE_SOURCE_NONE = "none";


        /// <summary>
        /// DiagnosticLogger lowercases the type attribute before comparing it, so these values must
        /// stay lowercase to match.
        /// </summary>
        public const string LISTENER_TYPE_ROLLING_FLAT_FILE = "rollingflatfile";
        public const string LISTENER_TYPE_FLAT_FILE = "flatfile";
        public const string LISTENER_TYPE_EVENT_LOG = "eventlog";


        /// <summary>
        /// Places the message, then a space, a tab and a space, then the stack trace.
        /// </summary>
        public const string DIAGNOSTIC_LOGGER_CRITICAL_LOG_FORMAT = "{0} \t {1}";
        public const string DIAGNOSTIC_LOGGER_ERROR_LOG_FORMAT = "{0} \t {1}";

        /// <summary>
        /// These are the accepted values 0 to 6 of the sourcelevel attribute; any other number maps
        /// to SourceLevels.Information.
        /// </summary>
        public const short SOURCE_LEVEL_OFF = 0;
        public const short SOURCE_LEVEL_ALL = 1;
        public const short SOURCE_LEVEL_CRITICAL = 2;
        public const short SOURCE_LEVEL_ERROR = 3;
        public const short SOURCE_LEVEL_WARNING = 4;
        public const short SOURCE_LEVEL_INFO = 5;
        public const short SOURCE_LEVEL_VERBOSE = 6;

    }
}
