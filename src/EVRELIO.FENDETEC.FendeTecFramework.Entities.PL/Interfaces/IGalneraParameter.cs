/*
 * Contract for galnera parameters that round-trip through a string and report their screen ID.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces
{
    public interface IGalneraParameter
    {
        string Serialize();

        object DeSerialize(string genericParameters);

        long GetScreenID();
    }
}
