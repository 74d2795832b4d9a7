namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Size operations on the selection: same size or angle as the reference galnera, keep the
    /// reference's size, angle and position, or apply the kept ones.
    /// </summary>
    public enum ResizeKind
    {
        SameSize,
        SameAngle,
        StoreReference,
        ResizeToLast
    }
}
