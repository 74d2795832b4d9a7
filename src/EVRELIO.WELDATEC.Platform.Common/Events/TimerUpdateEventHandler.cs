/*
 * Declares a delegate type for handlers that take no arguments and return nothing.
 */
namespace EVRELIO.WELDATEC.Platform.Common.Events
{
    public delegate void TimerUpdateEventHandler();
}
