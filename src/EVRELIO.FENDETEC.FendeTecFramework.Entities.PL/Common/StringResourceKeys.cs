namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Common
{
    /// <summary>
    /// Localization keys of the rename dialog; each key is its own name.
    /// </summary>
    public static class StringResourceKeys
    {
        public const string INVALiD_TTTILE = "INVALiD_TTTILE";
        public const string MSG_UNEXPECTED_SYSTEM_ERROR = "MSG_UNEXPECTED_SYSTEM_ERROR";
        public const string PROJECT_RENAME_ERROR = "PROJECT_RENAME_ERROR";
        public const string PROJECT_RENAME_SUCCESS = "PROJECT_RENAME_SUCCESS";
        public const string PROJECT_TITLE_EMPTY = "PROJECT_TITLE_EMPTY";
        public const string RENAME_PROJECT = "RENAME_PROJECT";
        public const string RESERVED_NAME_ALERT = "RESERVED_NAME_ALERT";
    }
}
