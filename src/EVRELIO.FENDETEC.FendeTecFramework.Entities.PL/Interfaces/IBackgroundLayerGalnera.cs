namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    /// <summary>
    /// Marks the galneras that belong on a screen's background and drawings layer; all others go
    /// on the upper layers.
    /// </summary>
    public interface IBackgroundLayerGalnera
    {
    }
}
