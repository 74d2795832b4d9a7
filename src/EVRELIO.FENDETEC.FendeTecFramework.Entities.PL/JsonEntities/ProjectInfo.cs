namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.JsonEntities
{
    /// <summary>
    /// The project identity stored beside a compiled project.
    /// </summary>
    public class ProjectInfo
    {
        public long ProjectId { get; set; }
    }
}
