namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Horizontal alignment of the selection: to the left, right or centre of the reference galnera,
    /// or centred on the screen.
    /// </summary>
    public enum ActionScope
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Middle = 4
    }
}
