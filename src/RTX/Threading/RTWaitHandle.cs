/*
 * Base wait handle for the real-time event and mutex types. It holds one RTSafeWaitHandle and
 * waits on it through RtWaitForSingleObject. Static helpers wait on several handles at once
 * through RtWaitForMultipleObjects.
 */
using System;
using System.Threading;
using RTX.Threading.WaitHandles;

namespace RTX.Threading
{
    public class RTWaitHandle : IDisposable
    {
        /// <summary>
        /// Takes ownership of the raw handle, so closing or disposing this object closes it.
        /// </summary>
        internal RTWaitHandle(IntPtr handle)
        {
            SafeWaitHandle = new RTSafeWaitHandle(handle);
        }

        /// <summary>
        /// Leaves SafeWaitHandle null; derived constructors assign it after they create or open the
        /// native object.
        /// </summary>
        internal RTWaitHandle() { }

        ~RTWaitHandle()
        {
            this.Dispose(false);
            GC.SuppressFinalize(this);
        }

        public RTSafeWaitHandle SafeWaitHandle { get; set; }

        public virtual void Close()
        {
            SafeWaitHandle.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// A handle that is null or already invalid is left alone, so repeated Dispose calls do not
        /// close it twice.
        /// </summary>
        protected virtual void Dispose(bool explicitDisposing)
        {
            if (SafeWaitHandle != null && !SafeWaitHandle.IsInvalid)
                SafeWaitHandle.Dispose();
        }

        public bool WaitOne()
        {
            return this.WaitOne(-1, false);
        }

        public bool WaitOne(int millisecondsTimeout)
        {
            return this.WaitOne(millisecondsTimeout, false);
        }

        /// <summary>
        /// Any non-negative native result other than 258 gives true; -1 waits without limit.
        /// </summary>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            int waitResult = NativeMethods.RtWaitForSingleObject(SafeWaitHandle.DangerousGetHandle(), millisecondsTimeout);
            return waitResult >= 0 && waitResult != (int)NativeConstants.WAIT_TIMEOUT;
        }

        /// <summary>
        /// The TimeSpan is cut to whole milliseconds: 2.9 ms waits 2 ms, and a TimeSpan of -1 ms
        /// becomes -1, an unlimited wait.
        /// </summary>
        public bool WaitOne(TimeSpan timeout)
        {
            return WaitOne((int)timeout.TotalMilliseconds);
        }

        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            return WaitOne((int)timeout.TotalMilliseconds, false);
        }

        private static int WaitMultiple(IntPtr[] handles, int millisecondsTimeout, bool waitAll)
        {
            return NativeMethods.RtWaitForMultipleObjects(handles.Length, handles, waitAll, millisecondsTimeout);
        }

        /// <summary>
        /// Checks run before any native call: a null array, a null element, a timeout below -1 or
        /// an empty array all throw. Raw handles are copied in array order, so the native result
        /// refers to the same positions as waitHandles.
        /// </summary>
        private static int WaitMultiple(RTSafeWaitHandle[] waitHandles, int millisecondsTimeout, bool waitAll)
        {
            if (waitHandles == null)
            {
                throw new ArgumentNullException("waitHandles cannot be a null array");
            }
            for (int i = 0; i < waitHandles.Length; i++)
            {
                if (waitHandles[i] == null)
                {
                    throw new ArgumentNullException("waitHandle " + i.ToString() + " cannot be null");
                }
            }
            if (millisecondsTimeout < -1)
            {
                throw new ArgumentOutOfRangeException("milliseconds must be non-negative");
            }
            if (waitHandles.Length == 0)
            {
                throw new ApplicationException("waitHandles cannot be empty");
            }

            IntPtr[] nativeHandles = new IntPtr[waitHandles.Length];

            for (int i = 0; i < nativeHandles.Length; i++)
            {
                nativeHandles[i] = waitHandles[i].DangerousGetHandle();
            }

            return WaitMultiple(nativeHandles, millisecondsTimeout, waitAll);
        }

        public static int WaitAny(RTSafeWaitHandle[] waitHandles)
        {
            return WaitAny(waitHandles, -1, false);
        }

        public static int WaitAny(RTSafeWaitHandle[] waitHandles, int millisecondsTimeout, bool exitContext)
        {
            return WaitMultiple(waitHandles, millisecondsTimeout, false);
        }

        /// <summary>
        /// The IntPtr overloads pass the array straight through, without the checks made for
        /// RTSafeWaitHandle arrays.
        /// </summary>
        public static int WaitAny(IntPtr[] waitHandles)
        {
            return WaitAny(waitHandles, Timeout.Infinite, /*exitContext=*/false);
        }

        /// <summary>
        /// Returns the raw native result unchanged for the caller to interpret.
        /// </summary>
        public static int WaitAny(IntPtr[] waitHandles, int millisecondsTimeout, bool exitContext)
        {
            return WaitMultiple(waitHandles, millisecondsTimeout, false);
        }

        /// <summary>
        /// Any non-negative native result counts as success.
        /// </summary>
        public static bool WaitAll(RTSafeWaitHandle[] waitHandles)
        {
            return WaitMultiple(waitHandles, Timeout.Infinite, true) >= 0;
        }

        public static bool WaitAll(RTSafeWaitHandle[] waitHandles, int millisecondsTimeout, bool exitContext)
        {
            int waitResult = WaitMultiple(waitHandles, millisecondsTimeout, true);
            return waitResult >= 0 && waitResult != (int)NativeConstants.WAIT_TIMEOUT;
        }
    }
}
