using System;

namespace EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common
{
    /// <summary>
    /// Enum for the compilation results.
    /// </summary>
    public enum CompilationStatusInfo : byte
    {
        /// <summary>
        /// Represents that there was no compile error
        /// </summary>
        Ok,

        /// <summary>
        /// Represents that warnings only occured
        /// </summary>
        Warning,

        /// <summary>
        /// Indicates that error occured
        /// </summary>
        Error,

        /// <summary>
        /// Not validated yet
        /// </summary>
        INITIAL,

        /// <summary>
        /// Validation stopped by an exception
        /// </summary>
        EXCEPTION,

        SUCCESS = Ok,
        Compiled = Ok,
        FAILED = Error,
        FAILURE = Error
    }

    /// <summary>
    /// Class for visual icon validation status information
    /// </summary>    
    public class GalneraValidationStatus
    {
        CompilationStatusInfo m_status;
        string m_message;
        string m_details;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GalneraValidationStatus()
        {
        }

        /// <summary>
        /// Returns or sets status information of validation.
        /// </summary>
        public CompilationStatusInfo Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
            }
        }

        /// <summary>
        /// Returns or sets visual icon validation message.
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        /// <summary>
        /// Returns or sets addittional information for further logging or debugging.
        /// </summary>
        public string Details
        {
            get
            {
                return m_details;
            }
            set
            {
                m_details = value;
            }
        }
     
        /// <summary>
        /// Clears the status details.
        /// </summary>
        public void Clear()
        {
            Message = string.Empty;
            Details = string.Empty;
            Status = CompilationStatusInfo.Ok;
        }
    }
}
