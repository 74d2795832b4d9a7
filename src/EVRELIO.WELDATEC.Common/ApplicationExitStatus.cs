namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// How the application's last run ended.
    /// </summary>
    public enum ApplicationExitStatus
    {
        Normal,
        Abnormal
    }
}
