/*
 * Holds the lookup keys for the security windows' messages, captions and prompts, such as login,
 * password change and import or export of the security settings. The windows pass these keys to
 * LocalizationManager.GetString. The string value is what is looked up, so a constant can be
 * renamed freely, but its text must match the resource entry exactly, including case, as with
 * "capslock" and "Failedtoexport".
 */
namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Localization keys of the security windows' texts; each key is its own name.
    /// </summary>
    public static class StringResources
    {
        public const string ContactAdmin = "ContactAdmin";
        public const string EnterPasswordText = "EnterPasswordText";
        public const string EnterUserNameText = "EnterUserNameText";
        public const string Error = "Error";
        public const string ExportComplete = "ExportComplete";
        public const string ExportFailed = "ExportFailed";
        public const string ExportFileExistsText = "ExportFileExistsText";
        public const string ExportPathInformation = "ExportPathInformation";
        public const string ExportPathLengthInformation = "ExportPathLengthInformation";
        public const string FailedToExportDuePath = "FailedToExportDuePath";
        public const string Failedtoexport = "Failedtoexport";
        public const string Failedtoimport = "Failedtoimport";
        public const string FileFetchErrorText = "FileFetchErrorText";
        public const string ImportComplete = "ImportComplete";
        public const string ImportErrorText = "ImportErrorText";
        public const string ImportFailed = "ImportFailed";
        public const string ImportFileMessageText = "ImportFileMessageText";
        /// <summary>
        /// Prompts for a .csetup file, the file SecurityManager writes and reads as XML.
        /// </summary>
        public const string ImportSelectCsetupFileText = "ImportSelectCsetupFileText";
        public const string ImportSelectValidFileText = "ImportSelectValidFileText";
        public const string Information = "Information";
        /// <summary>
        /// ChangePasswordWindow also shows this when the old password is wrong or when no user is
        /// logged in.
        /// </summary>
        public const string InvalidUserNamePassword = "InvalidUserNamePassword";
        public const string Login = "Login";
        public const string Loginfailed = "Loginfailed";
        public const string NoPrivilegesAssigned = "NoPrivilegesAssigned";
        public const string Notauthorized = "Notauthorized";
        public const string OverwriteFileText = "OverwriteFileText";
        /// <summary>
        /// ChangePasswordWindow shows this both for an empty new password and for a confirmation
        /// that does not match.
        /// </summary>
        public const string PasswordEmpty = "PasswordEmpty";
        public const string PathAccessInformation = "PathAccessInformation";
        public const string UserNameEmptyMessage = "UserNameEmptyMessage";
        public const string ValidImportFileErrorText = "ValidImportFileErrorText";
        public const string capslock = "capslock";
    }
}
