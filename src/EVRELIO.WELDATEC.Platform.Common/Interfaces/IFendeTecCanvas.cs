namespace EVRELIO.WELDATEC.Platform.Common.Interfaces
{
    /// <summary>
    /// Marks the canvas that holds the child galneras of a container galnera.
    /// </summary>
    public interface IFendeTecCanvas
    {
    }
}
