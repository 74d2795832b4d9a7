namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Categories of the diagnostic log entries.
    /// </summary>
    public static class DiagnosticLogFileName
    {
        public const string LOCALIZATION = "Localization";
    }
}
