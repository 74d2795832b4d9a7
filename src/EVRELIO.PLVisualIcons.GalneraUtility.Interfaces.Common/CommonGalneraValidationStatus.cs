namespace EVRELIO.PLVisualIcons.GalneraUtility.Interfaces.Common
{
    /// <summary>
    /// Class for visual icon validation status information
    /// </summary>    
    public class CommonGalneraValidationStatus
    {
        string m_status;
        string m_message;
        string m_details;

        /// <summary>
        /// Default constructor
        /// </summary>
        public CommonGalneraValidationStatus()
        {
        }

        /// <summary>
        /// Returns or sets status information of validation.
        /// </summary>
        public string Status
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
            Status = null;
        }
    }
}
