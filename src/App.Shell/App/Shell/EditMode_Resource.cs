namespace App.Shell
{
    /// <summary>
    /// Localization keys of the edit mode's status bar.
    /// </summary>
    public static class EditMode_Resource
    {
        public const string PROJECT_VERSION = "PROJECT_VERSION";
    }
}
