namespace App.Shell
{
    /// <summary>
    /// Keys of the shell's help topics, as WELDATECHelpProvider.ShowTopic takes them.
    /// </summary>
    public static class WELDATECHelpManager
    {
        public const string PrintingDialogButtonsHelp = "PrintingDialogButtonsHelp";
    }
}
