/*
 * Declares an empty class with only a public parameterless constructor.
 */
namespace EVRELIO.WELDATEC.BririRio.Entities.PL.Project
{
    public class ApplicationConfiguration
    {
        public ApplicationConfiguration()
        {
        }
    }
}
