namespace EVRELIO.WELDATEC.Logger
{
    /// <summary>
    /// Categories of the diagnostic log entries.
    /// </summary>
    public static class LogCategory
    {
        public const string EXCEPTION = "Exception";
    }
}
