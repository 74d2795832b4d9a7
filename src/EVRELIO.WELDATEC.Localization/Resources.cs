namespace EVRELIO.WELDATEC.Localization
{
    /// <summary>
    /// Fixed texts of the diagnostic log entries.
    /// </summary>
    public static class Resources
    {
        public const string UnknownException = "Unknown exception: ";
    }
}
