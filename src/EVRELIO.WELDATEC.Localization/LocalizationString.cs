namespace EVRELIO.WELDATEC.Localization
{
    /// <summary>
    /// Keys of the language file's strings that galneras look up by name.
    /// </summary>
    public static class LocalizationString
    {
        public const string LBL_BACKGROUND = "LBL_BACKGROUND";
    }
}
