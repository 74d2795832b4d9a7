namespace EVRELIO.WELDATEC.BririRio.ApplicationData
{
    /// <summary>
    /// Status texts of the galnera validation utility (read by the edit-mode mapping) and its localization keys.
    /// </summary>
    public static class ApplicationConstants
    {
        public const string VALIDATION_SUCCESS = "SUCCESS";
        public const string VALIDATION_FAILED = "FAILED";
        public const string VALIDATION_WARNING = "WARNING";
        public const string VARIABLE_INDEX_MESSAGE = "VARIABLE_INDEX_MESSAGE";
        public const string INDEXCANNOTBEEMPTYERROR = "INDEXCANNOTBEEMPTYERROR";
        public const string INDEXNUMERRORMESSAGE = "Index must be a number";
        public const string BOOLUDNOPERATORKEY = "BOOLUDNOPERATOR_";
    }
}
