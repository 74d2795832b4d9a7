using System;
using System.Threading;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Gives ids for projects, screens, themes, users and groups: the current time in ticks,
    /// raised past the last id given so that no two calls return the same value.
    /// </summary>
    public static class WELDATECUniqueIDGen
    {
        private static long _lastId;

        public static long GetUniqueID()
        {
            while (true)
            {
                long last = Interlocked.Read(ref _lastId);
                long next = Math.Max(last + 1, DateTime.UtcNow.Ticks);
                if (Interlocked.CompareExchange(ref _lastId, next, last) == last)
                {
                    return next;
                }
            }
        }
    }
}
