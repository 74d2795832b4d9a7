/*
 * Extends the run-mode contract with setters for a special graph's size, record count and time
 * window, plus a mapping accessor.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    public interface IGraphRunGalnera : IRunGalnera, IGalnera
    {
        void SetDeserializedParameterForSpecialGraph(double graphHeight, double graphWidth);

        void SetNumberOfRecordsForSpecialGraph(int numberOfRecords);

        void SetTimeInSecondsForSpecialGraph(int timeWindow);

        object GetGraphMappingEntity();
    }
}
