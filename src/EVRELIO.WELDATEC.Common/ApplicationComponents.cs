namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Default values of the application components, as text (the shell's dock layout helper parses its
    /// two modes from them).
    /// </summary>
    public static class ApplicationComponents
    {
        public const string FirstModeDefault = "0";
        public const string SecondModeDefault = "0";
    }
}
