namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Image folder and file names of the message box icons, and the line separator of its texts.
    /// </summary>
    public static class ConstantVariables
    {
        public const string APP_CONTROLS_IMAGEPATH = "Common";
        public const string APP_CONTROLS_ERROR_IMAGE = "Error.png";
        public const string APP_CONTROLS_WARNING_IMAGE = "Warning.png";
        public const string APP_CONTROLS_INFORMATION_IMAGE = "Info.png";
        public const string APP_CONTROLS_QUESTION_IMAGE = "Question.png";
        public const string NEW_LINE_SYMBOL = "\n";
    }

    /// <summary>
    /// Localization keys of the message box captions and buttons.
    /// </summary>
    public static class Strings
    {
        public const string OK = "OK";
        public const string Error = "Error";
        public const string WELDATECMessageBoxButton_NONE = "WELDATECMessageBoxButton_NONE";
        public const string WELDATECMessageBoxButton_Cancel = "WELDATECMessageBoxButton_Cancel";
        public const string WELDATECMessageBoxButton_No = "WELDATECMessageBoxButton_No";
        public const string WELDATECMessageBoxButton_Continue = "WELDATECMessageBoxButton_Continue";
        public const string WELDATECMessageBoxButton_Yes = "WELDATECMessageBoxButton_Yes";
        public const string WELDATECMessageBoxButton_Retry = "WELDATECMessageBoxButton_Retry";
        public const string WELDATECMessageBoxButton_TryAgain = "WELDATECMessageBoxButton_TryAgain";
        public const string WELDATECMessageBoxButton_ShowDetail = "WELDATECMessageBoxButton_ShowDetail";
    }

    /// <summary>
    /// Localization keys of the exception dialog buttons.
    /// </summary>
    public static class LocalizationStringConstants
    {
        public const string OK = "OK";
        public const string Cancel = "Cancel";
        public const string No = "No";
        public const string Yes = "Yes";
        public const string Retry = "Retry";
        public const string Abort = "Abort";
        public const string Ignore = "Ignore";
        public const string YesToAll = "YesToAll";
        public const string All = "All";
    }

    /// <summary>
    /// Names shared by the security files: where the privilege list lies, and the built-in
    /// administrator.
    /// </summary>
    public static class SharedSchemaConstants
    {
        public const string FILE_NAME_PL = "Security";
        public const string REL_PATH_TO_FILE_ON_LOCAL = "PrivilegeList.bin";
        public const string USER_NAME_PLTADMIN = "PLTADMIN";
        public const string USER_ID_PLTADMIN = "PLTADMIN";
    }
}
