/*
 * Delegate signature carrying a class type, index, string value and backup flag.
 */
namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Events
{
    public delegate void VariableValueUpdateRequestEventHandler(string classType, int index, string value, bool shouldBackup);
}
