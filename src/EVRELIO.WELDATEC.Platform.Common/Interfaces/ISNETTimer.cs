/*
 * A contract for a timer wrapper: callers set its interval, start and stop it, attach elapsed
 * handlers or actions, check whether it is enabled, and carry a tag object on it.
 */
using System;

namespace EVRELIO.WELDATEC.Platform.Common.Interfaces
{
    public interface ISNETTimer
    {
        void SetInterval(int miliseconds);
        void StartTimer();
        void StartEvent(Action func);
        void StartEventForTrigger(Action<object> func);
        void StopEvent(Action func);
        void StopTimer();

        bool CheckTimerIsEnabled();

        void SubscribeElapsedEvent(System.EventHandler eventHandler);
        void UnSubscribeElapsedEvent(System.EventHandler eventHandler);

        ISNETTimer GetInstance();

        void SetTag(object triggerEntity);
        object GetTag();
    }
}
