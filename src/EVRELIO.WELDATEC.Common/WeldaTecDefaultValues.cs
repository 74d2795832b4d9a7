namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Extension and file dialog filter of the released-project package.
    /// </summary>
    public static class WeldaTecDefaultValues
    {
        public const string PROJECT_FILES_EXTN = ".frp";
        public const string PROJECT_FILES_FILTER = "Released project files|*.frp";
    }
}
