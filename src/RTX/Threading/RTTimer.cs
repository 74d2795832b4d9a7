/*
 * Runs a managed callback from a native real-time timer. The constructor creates the timer with
 * time-critical priority and the given clock, and registers InternalCallbackProc through a
 * function pointer. On each expiry that method forwards the stored context to the caller's
 * RTTimerCallback. Change rearms the timer and Dispose cancels and deletes it. Both take
 * m_interlock, and a zero m_handle marks a disposed timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using RTX.Threading.WaitHandles;
using System.ComponentModel;

namespace RTX.Threading
{
    public class RTTimer : IDisposable
    {
        private const uint THREAD_PRIORITY_TIME_CRITICAL = 15u;//THREAD_PRIORITY_TIME_CRITICAL
        /// <summary>
        /// Kept in a field for the timer's whole life because native code holds only a function
        /// pointer to it; a collected delegate would leave that pointer dangling.
        /// </summary>
        private RTTimerInternalCallback m_internalDelegate;
        private IntPtr m_handle = IntPtr.Zero;
        private Object m_interlock = new Object();
        private RTTimerCallback m_externalDelegate;
        private Clock m_clock;
        private Object m_externalContext;
        private Type m_contextType;

        /// <summary>
        /// Passes -1 for both dueTime and period, so the timer is created but stays unarmed until
        /// Change is called.
        /// </summary>
        public RTTimer(Clock clock, RTTimerCallback callback)
            : this(clock, callback, null, -1, -1)
        {
        }

        public RTTimer(Clock clock, RTTimerCallback callback, object context, int dueTime, int period)
            : this(clock, callback, context, (long)dueTime, (long)period)
        {
        }

        public RTTimer(Clock clock, RTTimerCallback callback, object context, long dueTime, long period)
        {
            if (callback == null)
            {
                throw new ArgumentNullException();
            }
            m_externalDelegate = callback;
            m_externalContext = context;
            m_internalDelegate = new RTTimerInternalCallback(InternalCallbackProc);
            m_clock = clock;
            
            IntPtr pDelegate = Marshal.GetFunctionPointerForDelegate(m_internalDelegate);

            // __in_opt         LPSECURITY_ATTRIBUTES           lpTimerAttributes,
            // __in             DWORD                          dwFlags,
            // __in_opt         PTIMERAPCROUTINE                pfnCompletionRoutine,
            // __in_opt         LPVOID                          lpCompletionRoutineContext,
            // __in             ULONG                           Priority,
            // __in             RT_TIMER_CLOCK                  *Clock
            m_handle = NativeMethods.RtCreateTimer(IntPtr.Zero,
                                                    0,
                                                    pDelegate,
                                                    IntPtr.Zero,
                                                    THREAD_PRIORITY_TIME_CRITICAL,
                                                    m_clock);
            if (m_handle == IntPtr.Zero)
            {
                int code = Marshal.GetLastWin32Error();
                throw new Win32Exception(code);
            }
            // If arming fails, the native timer is deleted at once and the constructor throws
            // Win32Exception.
            if (Change(dueTime, period) == false)
            {
                int code = Marshal.GetLastWin32Error();
                Dispose();
                throw new Win32Exception(code);
            }
        }

        ~RTTimer()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Cancel runs before delete, under the lock, so a concurrent Change cannot rearm the
        /// handle between them. Zeroing m_handle makes later calls do nothing.
        /// </summary>
        internal virtual void Dispose(bool disposing)
        {
            lock (m_interlock)
            {
                if (m_handle != IntPtr.Zero)
                {
                    // cancel and delete the timer
                    long tmp = 0;

                    // Boy-o-boy do we NOT want to use a WC or CC function here! If you do
                    //   the function straight up hangs XX(boom
                    // RtCancelTimer does not fail if run more than once...
                    NativeMethods.RtCancelTimer(m_handle, ref tmp);
                    NativeMethods.RtDeleteTimer(m_handle);
                    m_handle = IntPtr.Zero;
                }
            }
        }

        internal delegate void RTTimerInternalCallback(IntPtr context);
        /// <summary>
        /// The native context argument is ignored and the managed context saved by the constructor
        /// is passed instead; this runs on the thread the native timer uses for expiries.
        /// </summary>
        private void InternalCallbackProc(IntPtr context)
        {
            m_externalDelegate(m_externalContext);
        }

        public bool Change(int dueTime, int period)
        {
            return Change((long)dueTime, (long)period);
        }

        /// <summary>
        /// Every call cancels first, so the new schedule replaces any earlier one. Change(100, -1)
        /// cancels and sets a relative due time of 100 with period 0. Change(-1, 50) only cancels
        /// and leaves the timer stopped. Change(-2, 0) throws ArgumentOutOfRangeException.
        /// </summary>
        public bool Change(long dueTime, long period)
        {
            lock (m_interlock)
            {
                if (m_handle == IntPtr.Zero)
                {
                    throw new ObjectDisposedException("RTTimer");
                }
                
                // -1 (Timeout.Infinite) is the only negative value allowed for either argument.
                if ((dueTime < (long)Timeout.Infinite) ||
                    (period < (long)Timeout.Infinite))
                {
                    throw new ArgumentOutOfRangeException();
                }

                // Boy-o-boy do we NOT want to use a WC or CC function here! If you do
                // the function straight up hangs XX(boom
                // RtCancelTimer does not fail if run more than once...
                long count = 0;
                if (!NativeMethods.RtCancelTimer(m_handle, ref count))
                {
                    int code = Marshal.GetLastWin32Error();
                    return false;
                }
                // The native call receives 0 instead of the -1 sentinel for an infinite period.
                if (period == (long)Timeout.Infinite)
                {
                    period = 0;
                }

                // An infinite due time skips RtSetTimerRelative entirely, leaving the timer
                // cancelled; both values go by reference, as the native signature takes them.
                if ((dueTime != (long)Timeout.Infinite) &&
                    (!NativeMethods.RtSetTimerRelative(m_handle, ref dueTime, ref period)))
                {
                    int code = Marshal.GetLastWin32Error();
                    return false;
                }
                return true;
            }
        }
    }
} // RTX.Threading
