/*
 * Declares a public class that has no members and holds no state.
 */
namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec
{
    public class OperationsImplementation
    {
    }
}
