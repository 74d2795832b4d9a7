namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Moves of the selected galnera in the z-order of its layer or container.
    /// </summary>
    public enum EditAction
    {
        Top,
        Forward,
        Back,
        Bottom,
        Custom
    }
}
