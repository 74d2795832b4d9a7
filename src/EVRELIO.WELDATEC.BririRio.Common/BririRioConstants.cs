using System;
using System.Linq;

namespace EVRELIO.WELDATEC.BririRio.Common
{
    #region Exports  
    /// <summary>
    /// All the Constants used specifically for the Subsystem
    /// </summary>
    public static class BririRioConstants
    {
        /// <summary>
        /// For finding Pointer references pointing to variables
        /// </summary>
        public const int VAR_POINTER_POINT_TO_VAR = -1;
        /// <summary>
        /// Task id of the drawing board
        /// </summary>
        public const Int64 DRAWING_BOARD_TASK_ID = -1;

        /// <summary>
        /// String value of positive boolean
        /// </summary>
        public const string TRUE_STRING_VALUE = "1";
        /// <summary>
        /// String value of negative boolean
        /// </summary>
        public const string FALSE_STRING_VALUE = "0";
        /// <summary>
        /// Dot string for formating
        /// </summary>
        public const string DOT_STRING = ".";
        /// <summary>
        /// Comma string for formating
        /// </summary>
        public const string COMMA_STRING = ",";

        /// <summary>
        /// Prefix of Commas
        /// </summary>
        public const char COMMA_CHAR = ',';
        /// <summary>
        /// prefix for ranging values
        /// </summary>
        public const char RANGE_CHAR = '~';
        /// <summary>
        /// Prefix for negated values
        /// </summary>
        public const char NEGATE_CHAR = '!';
        /// <summary>
        /// Seperator to seperate conditions
        /// </summary>
        public const char DOT_CHAR = '.';

        /// <summary>
        /// Seperator to seperate name and value in opcon condition parameter
        /// </summary> 
        public const char OPCON_PARAM_SEPERATOR_CHAR = '|';

        /// <summary>
        /// Opcon variable for no delay
        /// </summary> 
        public const string OPCON_NO_DELAY = "0";

        /// <summary>
        /// Specify that i need to use Global settings from SEttings.xml (Drive name and WIP path)
        /// </summary>
        public const int Global_STRING_USED = 1;

        /// <summary>
        /// Specify that i need to use HDD settings from SEttings.xml (Drive name and WIP path)
        /// </summary>
        public const int HDD_STRING_USED = 2;

        /// <summary>
        /// Specify that number of times we need to check for file availability after Packet calculation
        /// </summary>
        public const short VALIDATION_ERROR_CHECK_COUNT = 20;

        /// <summary>
        /// Token for indicating that the message was Partial
        /// </summary>
        public const string MSSG_ETC_CONTINUED = "...";

        /// <summary>
        /// Default limit of Number of variables 
        /// </summary>
        public const int MAX_NUMBER_VARIABLES = 100000;

        /// <summary>
        /// Polling Interval for Infinite polling
        /// </summary>
        public const short INFINITE_POLLING = -1;

        /// <summary>
        /// Polling Interval when polling is not required
        /// </summary>
        public const short POLLING_NOT_REQUIRED = 0;

        /// <summary>
        /// Single Operator in a messages and variables
        /// </summary>
        public const short SINGLE_OPERATOR_COUNT = 1;

        /// <summary>
        /// Double Operator in a messages and variables
        /// </summary>
        public const short DOUBLE_OPERATOR_COUNT = 2;

        /// <summary>
        /// For Application Handling Min Port Value
        /// </summary>
        public const int MIN_PORT_VALUE = 1024;

        /// <summary>
        /// For Application Handling Max Port Value
        /// </summary>
        public const int MAX_PORT_VALUE = 65000;

        /// <summary>
        /// The response alarm will be sent in a single message and will be composed with ALARM_LOG_RESPONSE_SEPARATOR used as a seaparator.
        /// </summary>
        public const string ALARM_LOG_RESPONSE_SEPARATOR = "|";
        /// <summary>
        /// Max Pallet Name Length
        /// </summary>
        public const int PALLET_NAME_MAX_LENGTH = 16;

        public const string SIGNED_INT_2COMPLEMENT = "1";
        public const string SIGNED_INT_SIGN_MAGNITUDE = "2";
    }
    #endregion
}
