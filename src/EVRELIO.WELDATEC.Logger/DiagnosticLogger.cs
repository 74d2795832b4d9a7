namespace EVRELIO.WELDATEC.Logger
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml;
    using System.IO;

    using EVRELIO.WELDATEC.Common;
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
    using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using System.Xml.Serialization;

    /// <summary>
    /// Provide WELDATEC Diagnostic Loggging Component functionality by using
    /// Micorosft Enterprise Library
    /// </summary>
    /// <example>
    /// The following method describes some typical use for this class.
    /// <code>
    /// DiagnosticLogger.Info("CheckINCreateProcess","Inside private void ThreadProcCheckIN()");
    /// </code>
    /// </example>
    public static class DiagnosticLogger
    {

        #region Member Field


        static LogWriter _logWriter;
        /// <summary>
        /// Physical path of Logger
        /// </summary>
        static string _loggingPath = string.Empty;

        static string _configFilePath = string.Empty;

        #endregion

        #region Property

              

        /// <summary>
        /// Used to set path of configuratio file
        /// </summary>
        public static string LoggerConfigurationFile
        {
            set
            {
                InitilizeLoggerConfiguration(value);
            }
        }

        #endregion

        #region Member Method

        /// <summary>
        /// private method called when the configuration file is set. To initilize logger configuration
        /// </summary>
        /// <param name="ConfigurationFilePath"> Absolute path of configuration file</param>
        private static void InitilizeLoggerConfiguration(string ConfigurationFilePath)
        {
            // get logging path from application settings
            _loggingPath = WELDATECApplicationSettings.DiagnosticLoggingPath;

            // to check logging directy is physicaly exist or not
            // if not exist create new directory.
            if (!Directory.Exists(_loggingPath))           
                Directory.CreateDirectory(_loggingPath);

            LoadExecutorConfiguration(ConfigurationFilePath);
        }

        #endregion

        #region Dynamic Configuration

        public static void LoadExecutorConfiguration(string loggerConfigFilePath,string loggingPath)
        {
            _loggingPath = loggingPath;
            LoadExecutorConfiguration(loggerConfigFilePath);
        }


        /// <summary>
        /// This method loads configuration as per the component being executed and sets the default configuration file path.
        /// </summary>
        /// <param name="loggerConfigFilePath">Absolute path of configuration file</param>
        private static void LoadExecutorConfiguration(string loggerConfigFilePath)
        {
            XmlDocument configDoc = new XmlDocument();
            configDoc.Load(loggerConfigFilePath);

            // release listeners and files held by the previous configuration
            if (_logWriter != null)
                _logWriter.Dispose();

            //Parse listeners from the configuration file 
            List<TraceListener> listeners = ParseListeners(configDoc.DocumentElement.SelectNodes(LoggerConstants.SELECT_NODE_LISTENER));

            //Parse Component Configuration from the Configuration file
            IDictionary<string, LogSource> categories = ParseComponentConfig(
                configDoc.DocumentElement.SelectNodes(LoggerConstants.SELECT_NODE_COMPONENT),
                listeners);

            LogSource allEvents = new LogSource("All Events");

            _logWriter = new LogWriter(
                new ILogFilter[] {}, // No filters
                categories, // categories
                allEvents, // Events not caught.
                allEvents,
                allEvents,
                allEvents.Name,
                true,  // tracing enabled
                true);  // log warnings when no categories match
        }
        
        /// <summary>
        /// This method parses component configuration from the xml file 
        /// </summary>
        private static IDictionary<string, LogSource> ParseComponentConfig(XmlNodeList nodeList, List<TraceListener> listeners)
        {
            IDictionary<string, LogSource> categories =
                new Dictionary<string, LogSource>();

            for (short i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList[i];

                List<TraceListener> traceListenerList = new List<TraceListener>();

                string[] listenerids = node.Attributes[LoggerConstants.ATTRIB_LISTENERID].Value.ToString().Split('|');

                if (listenerids.Length == 1)
                {
                    traceListenerList.Add(listeners[Convert.ToInt32(listenerids[0])]);
                }
                else
                {
                    foreach (string listenerid in listenerids)
                        traceListenerList.Add(listeners[Convert.ToInt32(listenerid)]);
                }


                SourceLevels sourceLevels = SourceLevels.All;
                switch (Convert.ToInt32(node.Attributes[LoggerConstants.ATTRIB_SOURCELEVEL].Value.ToString()))
                {
                    case LoggerConstants.SOURCE_LEVEL_OFF:
                        sourceLevels = SourceLevels.Off;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_ALL:
                        sourceLevels = SourceLevels.All;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_CRITICAL:
                        sourceLevels = SourceLevels.Critical;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_ERROR:
                        sourceLevels = SourceLevels.Error;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_WARNING:
                        sourceLevels = SourceLevels.Warning;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_INFO:
                        sourceLevels = SourceLevels.Information;
                        break;
                    case LoggerConstants.SOURCE_LEVEL_VERBOSE:
                        sourceLevels = SourceLevels.Verbose;
                        break;
                    default:
                        sourceLevels = SourceLevels.Information;
                        break;
                }


                categories.Add(node.Attributes[LoggerConstants.ATTRIB_NAME].Value.ToString(),
                     new LogSource(node.Attributes[LoggerConstants.ATTRIB_NAME].Value.ToString(),
                     traceListenerList,
                    sourceLevels,
                    Convert.ToBoolean(node.Attributes[LoggerConstants.ATTRIB_AUTOFLUSH].Value)
                        )
                    );
            }

            return categories;

        }

        private static List<TraceListener> ParseListeners(
            XmlNodeList nodeList)
        {
            List<TraceListener> listeners = new List<TraceListener>();
            for (short i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList[i];
                // Take advantage of the configuration data for the
                // Enterprise Library Logging formatter as well
                ILogFormatter format = new TextFormatter(node.ChildNodes[0].Attributes[LoggerConstants.ATTRIB_FORMAT].Value);

                string TypeListener = node.Attributes[LoggerConstants.ATTRIB_TYPE].Value.ToString().ToLower();
              
                    switch (TypeListener)
                    {
                        case LoggerConstants.LISTENER_TYPE_ROLLING_FLAT_FILE:

                            // to get roll behaviour 
                            RollFileExistsBehavior rollFileExistsBehaviour;
                            rollFileExistsBehaviour = (node.Attributes[LoggerConstants.ATTRIB_ROLLFILEEXISTBEHAVIOUR].Value.ToString().ToLower() == "increment" ?
                                                        RollFileExistsBehavior.Increment : RollFileExistsBehavior.Overwrite);

                            // to get rollinterval
                            RollInterval rollInterval = new RollInterval();
                            switch (node.Attributes[LoggerConstants.ATTRIB_ROLLINTERVAL].Value.ToString().ToLower())
                            {
                                case "day":
                                    rollInterval = RollInterval.Day;
                                    break;
                                case "hour":
                                    rollInterval = RollInterval.Hour;
                                    break;
                                case "minute":
                                    rollInterval = RollInterval.Minute;
                                    break;
                                case "month":
                                    rollInterval = RollInterval.Month;
                                    break;
                                case "week":
                                    rollInterval = RollInterval.Week;
                                    break;
                                case "year":
                                    rollInterval = RollInterval.Year;
                                    break;
                                case "midnight":
                                    rollInterval = RollInterval.Midnight;
                                    break;
                            }

                            string header = string.Empty;
                            string footer = string.Empty;
                            string fileName = string.Empty;


                            if (node.Attributes[LoggerConstants.ATTRIB_HEADER] != null)
                                header = node.Attributes[LoggerConstants.ATTRIB_HEADER].Value.ToString();
                            if (node.Attributes[LoggerConstants.ATTRIB_FOOTER] != null)
                                footer = node.Attributes[LoggerConstants.ATTRIB_FOOTER].Value.ToString();
                            if (node.Attributes[LoggerConstants.ATTRIB_FILENAME] != null)
                                fileName = Path.Combine(_loggingPath, node.Attributes[LoggerConstants.ATTRIB_FILENAME].Value.ToString());
                                

                            bool groupArchivedFilesMonthly = false;
                            //If Roll interval is Day then need to check this attribute.
                            if (node.Attributes[LoggerConstants.ATTRIB_GROUP_ARCHIVED_FILES_MONTHLY] != null)
                            {
                                groupArchivedFilesMonthly = Convert.ToBoolean(node.Attributes[LoggerConstants.ATTRIB_GROUP_ARCHIVED_FILES_MONTHLY].Value);
                            }

                            RollingFlatFileTraceListener objRollingFlatFile = new RollingFlatFileTraceListener(fileName,
                                                  header,
                                                  footer,
                                                  format,
                                                 Convert.ToInt32(node.Attributes[LoggerConstants.ATTRIB_ROLLSIZEKB].Value),
                                                 node.Attributes[LoggerConstants.ATTRIB_TIMESTAMPPATTERN].Value.ToString(),
                                                 rollFileExistsBehaviour,
                                                 rollInterval,
                                                 groupArchivedFilesMonthly);
                            listeners.Add(objRollingFlatFile);
                            break;

                        case LoggerConstants.LISTENER_TYPE_FLAT_FILE:

                            string fileNamepath = string.Empty;

                            if (node.Attributes[LoggerConstants.ATTRIB_FILENAME] != null)
                                fileNamepath = Path.Combine(_loggingPath, node.Attributes[LoggerConstants.ATTRIB_FILENAME].Value.ToString());


                            FlatFileTraceListener objTextFileListener = new FlatFileTraceListener(fileNamepath,
                                                                                            ""
                                                                                            , ""
                                                                                            , format);
                            listeners.Add(objTextFileListener);
                            break;
                    }                
            }
            return listeners;
        }

        /// <summary>
        /// It internal wrapper method consume by all other logging method critical,errow,information,verbose 
        /// and warning to call enterprise logging wrapper method to log message in caller's trace file.
        /// </summary>
        /// <param name="categoryName">Caller's assembly category name</param>
        /// <param name="severity">Severity type for logging</param>
        /// <param name="message">Log message</param>
        private static void HandleInfo(string categoryName, TraceEventType severity, string message)
        {
            try
            {
                LogEntry logEntry = new LogEntry();
                logEntry.TimeStamp = DateTime.Now;
                logEntry.Categories.Add(categoryName);
                logEntry.Severity = severity;
                logEntry.Message = message;

                _logWriter.Write(logEntry);
                logEntry = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Use to log inforamation message in our respective module trace file.
        /// </summary>
        /// <param name="assemblyName">Caller assembly name</param>
        /// <param name="message">Log message</param>
        public static void Info(string assemblyName, string message)
        {
            HandleInfo(assemblyName, TraceEventType.Information, message);
        }

        /// <summary>
        /// Use to log warning message in our respective module trace file.
        /// </summary>
        /// <param name="assemblyName">Caller assembly name</param>
        /// <param name="message">Message for log</param>
        public static void Warning(string assemblyName, string message)
        {
            HandleInfo(assemblyName, TraceEventType.Warning, message);
        }

        /// <summary>
        /// Use to log error message in our respective module trace file.
        /// </summary>
        /// <param name="assemblyName">Caller assembly name</param>
        /// <param name="message">Error Message for logging</param>
        /// <param name="stackTrace">StackTrace of Exception</param>
        public static void Error(string assemblyName, string message, string stackTrace)
        {
            message =string.Format(LoggerConstants.DIAGNOSTIC_LOGGER_ERROR_LOG_FORMAT, message, stackTrace);
            HandleInfo(assemblyName, TraceEventType.Error, message);
        }

        /// <summary>
        /// Use to log critical message in our respective module trace file.
        /// </summary>
        /// <param name="assemblyName">Caller assembly name</param>
        /// <param name="message">Critical Message for log</param>
        /// <param name="stackTrace"> StackTrace of exception</param>
        public static void Critical(string assemblyName, string message, string stackTrace)
        {
            message = string.Format(LoggerConstants.DIAGNOSTIC_LOGGER_CRITICAL_LOG_FORMAT, message, stackTrace);
            HandleInfo(assemblyName, TraceEventType.Critical, message);
        }      

        #endregion

        

    }
}
