/*
 * Constants for theme import: localization and appSettings keys, the theme package extension and
 * file dialog filter, where the record file sits in a theme folder, a help topic key, a log
 * category and log text prefixes. Being const, their values are built into any code that uses
 * them.
 */
namespace App.Shell
{
    /// <summary>
    /// Names the theme import window uses: localization and appSettings keys, the theme package file
    /// type, the theme record file inside a theme folder and its log texts.
    /// </summary>
    public static class ValuesDefinition
    {
        public const string ThemeNameStyleKey = "ThemeNameStyle";
        public const string ThemeNameMaxLengthKey = "ThemeNameMaxLength";
        public const string AppendedPathLengthKey = "AppendedPathLength";
        public const string MaxFilePathLengthKey = "MaxPathLength";
        public const string ImportResultScreenMode = "THEME_IMPORT_RESULT_ENTITY";
        public const string ImportResultTitleKey = "THEME_IMPORT_RESULT_TITLE";
        public const string ThemeFileType = ".app";
        /// <summary>
        /// Starts with the separator, so this is only the pattern half of a "description|pattern"
        /// file dialog filter. A description text has to be put in front of it.
        /// </summary>
        public const string ThemeFileFilter = "|*.app";
        public const string ThemeRecordFolderName = "Common";
        /// <summary>
        /// A backslash-separated path relative to a theme folder, whose first part equals
        /// ThemeRecordFolderName; the two must change together.
        /// </summary>
        public const string ThemeRecordFileName = "Common\\params.cfg";
        public const string RestoreFolderName = "IMPORT_FOLDER_PLACEHOLDER";
        public const string ThemeImportHelpTopic = "Theme_Import";
        public const string FailMessageTitleKey = "THEME_IMPORT_FAILURE";
        public const string FileNotFoundMessageKey = "THEME_IMPORT_FILE_NOT_FOUND";
        public const string InvalidFileMessageKey = "THEME_IMPORT_INVALID_FILE";
        public const string InvalidFileTitleKey = "THEME_IMPORT_INVALID_FILE_TITLE";
        public const string WrongFileTypeMessageKey = "THEME_IMPORT_WRONG_FILE_TYPE";
        public const string MissingFileTypeMessageKey = "THEME_IMPORT_MISSING_FILE_TYPE";
        public const string FileCheckFailedMessageKey = "THEME_IMPORT_FILE_CHECK_FAILED";
        public const string FileCheckFailedTitleKey = "THEME_IMPORT_FILE_CHECK_FAILED_TITLE";
        public const string LogCategory = "ScreenStudio";
        /// <summary>
        /// Each log prefix ends in ": " so the failure text can be appended directly.
        /// </summary>
        public const string ImportThemeLogPrefix = "Theme import failed: ";
        public const string LoadThemesLogPrefix = "Theme package could not be loaded: ";
        public const string ReadThemesLogPrefix = "Theme package could not be read: ";
        public const string StartImportLogPrefix = "Theme import could not start: ";
    }
}
