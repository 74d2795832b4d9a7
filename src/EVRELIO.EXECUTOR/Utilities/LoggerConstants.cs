namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Log category and texts of the executor managers.
    /// </summary>
    public static class LoggerConstants
    {
        public const string WELDATEC_VARIABLE_MGR_APPNAME = "WELDATECVariableManager";
        public const string USED_VARIABLES_ERROR_FILEPATH_NONEXISTENT = "Runtime variable file does not exist:";
    }
}
