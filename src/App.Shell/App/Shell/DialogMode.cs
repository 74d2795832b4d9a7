namespace App.Shell
{
    /// <summary>
    /// What a name or project dialog is opened for.
    /// </summary>
    public enum DialogMode
    {
        New,
        Edit,
        Duplicate,
        SaveAs
    }
}
