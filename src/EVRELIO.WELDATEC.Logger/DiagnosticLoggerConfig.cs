/*
 * Holds a logger configuration that XmlSerializer reads from a document whose root element is
 * DiagnosticLogger. It carries one LoggingComponentConfig for each of three component sections
 * plus an overall LoggingStatus attribute. Each section is an optional child element, and a
 * missing one leaves its property null, so callers must check it before reading its attributes.
 */
namespace EVRELIO.WELDATEC.Logger
{
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
    using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
    using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
    using System.Xml.Serialization;
    
    /// <summary>
    /// <para>
    /// This class can be used to store configured logger 
    /// configuration parsed from xml file.This class can be used to 
    /// load configuration of additional trace listener,formatters and 
    /// trace source.  
    /// </para>
    /// </summary>
    [XmlRoot("DiagnosticLogger")]
    public class DiagnosticLoggerConfig
    {
        #region Member Field

        private LoggingComponentConfig  _serviceInterface;
        private LoggingComponentConfig _businessComponent;
        private LoggingComponentConfig _opcon;
        private string _loggingStatus;
       

        #endregion

        #region Constructor
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// assigns any properties.
        /// </summary>
        public DiagnosticLoggerConfig()
        { }
        #endregion

        #region Configuration properties

        #region ServiceInterface Configuration Properties

        /// <summary>
        /// This method properties return ServiceInterface 
        /// </summary>
        [XmlElement("ServiceInterface")]
        public LoggingComponentConfig ServiceInterface
        {
            get
            {
                return _serviceInterface;
            }
            set
            {
                _serviceInterface = value;
            }
        }

        #endregion

        #region BusinessComponent Methods

        /// <summary>
        /// The serializer matches the element name exactly as spelled here, BussinessComponent, so
        /// the XML must use that spelling; an element named BusinessComponent is not matched and
        /// leaves this property null.
        /// </summary>
        [XmlElement("BussinessComponent")]
        public LoggingComponentConfig BusinessComponent
        {
            get
            {
                return _businessComponent;
            }
            set
            {
                _businessComponent = value;
            }
        }
        #endregion

        #region Opcon Methods

        [XmlElement("Opcon")]
        public LoggingComponentConfig Opcon
        {
            get
            {
                return _opcon;
            }
            set
            {
                _opcon = value;
            }
        }

        #endregion

        /// <summary>
        /// Read from an attribute on the root element rather than a child element, and kept as a
        /// raw string with no parsing; an absent attribute gives null.
        /// </summary>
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
