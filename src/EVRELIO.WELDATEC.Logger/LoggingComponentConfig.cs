/*
 * Describes one component section of the logger configuration, which XmlSerializer fills from four
 * attributes on that section's element: a file name prefix, a record limit, a file type and a
 * logging status. Attribute names must match the XmlAttribute names exactly, and any absent
 * attribute leaves its property at its default value.
 */
namespace EVRELIO.WELDATEC.Logger
{
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using System.Xml.Serialization;

    public class LoggingComponentConfig
    {
        #region Member Field

        private string _fileNamePrefix;
        private int _maximumRecords;
        private string _fileType;
        private string _loggingStatus;
        

        #endregion

        #region Constructor
        /// <summary>
        /// XmlSerializer creates the instance through this constructor before it sets the
        /// attributes.
        /// </summary>
        public LoggingComponentConfig()
        { }
        #endregion

        #region Properties

        [XmlAttribute("FileNamePrefix")]
        public string FileNamePrefix
        {
            get
            {
                return _fileNamePrefix;
            }
            set
            {
                _fileNamePrefix = value;
            }
        }

        /// <summary>
        /// The serializer parses this as an int: a missing attribute leaves 0, and a value that is
        /// not a whole number within int range makes deserialization fail.
        /// </summary>
        [XmlAttribute("MaximumRecords")]
        public int MaximumRecords
        {
            get
            {
                return _maximumRecords;
            }
            set
            {
                _maximumRecords = value;
            }
        }

        [XmlAttribute("FileType")]
        public string FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType = value;
            }
        }


        [XmlAttribute("LoggingStatus")]
        public string LoggingStatus
        {
            get
            {
                return _loggingStatus;
            }
            set
            {
                _loggingStatus = value;
            }
        }
        #endregion
        
    }
}
