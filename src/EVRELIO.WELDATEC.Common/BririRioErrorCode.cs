namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Outcome codes of the project package operations; the callers cast them to ImportExport, so they share its values.
    /// </summary>
    public enum BririRioErrorCode
    {
        Success = 2,
        UserCancel = 3
    }
}
