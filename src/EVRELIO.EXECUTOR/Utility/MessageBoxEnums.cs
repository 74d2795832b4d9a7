namespace EVRELIO.EXECUTOR.Utility
{
    /// <summary>
    /// Button set of an executor message box: YES is a single confirming button.
    /// </summary>
    public enum MessageBoxButtons
    {
        YES
    }

    /// <summary>
    /// Button of an executor message box that has the focus when it opens.
    /// </summary>
    public enum DefaultMessageBoxButton
    {
        Button1
    }
}
