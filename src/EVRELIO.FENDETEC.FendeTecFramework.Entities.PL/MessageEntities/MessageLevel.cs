/*
 * Message severities numbered 0 to 3; Info is an alias sharing Information's value, 2.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.MessageEntities
{
    public enum MessageLevel
        {
            Error = 0,
            Warning,
            Information,
            Critical,
            Info = Information
        }
}
