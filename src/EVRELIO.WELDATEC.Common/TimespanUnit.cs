namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Unit of a time span value.
    /// </summary>
    public enum TimespanUnit
    {
        Hours,
        Minutes,
        Seconds,
        Millisecond,
        SECOND = Seconds
    }
}
