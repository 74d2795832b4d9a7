namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Vertical alignment of the selection: to the top, bottom or middle of the reference galnera,
    /// or centred on the screen.
    /// </summary>
    public enum ActionKind
    {
        Top = 0,
        Bottom = 1,
        Middle = 2,
        Center = 4
    }
}
