/*
 * Real-time mutex built on RTWaitHandle. The constructors create a mutex, named or unnamed, and
 * record whether it was new. OpenExisting opens one by name and ReleaseMutex gives up ownership.
 * Waiting is inherited from the base class.
 */
using System;
using System.Threading;
using System.Security.Principal;
using System.Runtime.InteropServices;
using RTX.Threading.WaitHandles;

namespace RTX.Threading
{ 
    ///<summary>
    /// Summary description for Mutex. For compatibility only
    ///</summary>
    public class RTMutex : RTWaitHandle
    {
        /// <summary>
        /// Set by the main constructor from the last native error; the out overload copies it after
        /// the chained constructor has run.
        /// </summary>
        bool createdNew = false;

        public RTMutex(bool initiallyOwned, string name, out bool createdNew) :
            this(initiallyOwned, name)
        {
            // The parameter shadows the field, hence this.createdNew.
            createdNew = this.createdNew;
        }

        public RTMutex(bool initiallyOwned, string name)
        {
            if (Thread.CurrentThread.IsThreadPoolThread)
            {
                throw new NotSupportedException("RTX Objects are not usable within a thread pool");
            }
            IntPtr nativeHandle;

            nativeHandle = NativeMethods.RtCreateMutex(IntPtr.Zero, initiallyOwned, name);
            // Failure throws ApplicationException with the native error code in hexadecimal. On
            // success the same last error, read before any other call, decides createdNew.
            if (nativeHandle.Equals(IntPtr.Zero))
            {
                throw new ApplicationException("Failure creating mutex: " + Marshal.GetLastWin32Error().ToString("X"));
            }

            // r-tx returns ERROR_ALREADY_EXISTS when shared handle is opened
            createdNew = Marshal.GetLastWin32Error() != (int)NativeConstants.ERROR_ALREADY_EXISTS;

            SafeWaitHandle = new RTSafeWaitHandle(nativeHandle);
        }

        public RTMutex(bool initiallyOwned) :
            this(initiallyOwned, null)
        {
        }

        public RTMutex() : this(false, null)
        {
        }

        private RTMutex(IntPtr existingHandle)
            : base(existingHandle)
        { }

        public static RTMutex OpenExisting(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (name.Length < 1)
            {
                throw new ArgumentException("name is a zero-length string.");
            }
            if (name.Length > (int)NativeConstants.MAX_PATH)
            {
                throw new ArgumentException("name is longer than 260 characters.");
            }
            if (Thread.CurrentThread.IsThreadPoolThread)
            {
                throw new NotSupportedException("RTX Objects are not usable within a thread pool");
            }
            // The raw result is wrapped first only so that IsInvalid can reject both 0 and -1.
            RTSafeWaitHandle aHandle = new RTSafeWaitHandle(NativeMethods.RtOpenMutex(0x001F0001 /*MUTEX_ALL_ACCESS*/, /*InheritHandle=*/false, name));
            if (aHandle.IsInvalid)
            {
                throw new WaitHandleCannotBeOpenedException();
            }
            // Ownership moves to the new mutex; marking the temporary wrapper invalid stops its
            // release from closing the handle the mutex now holds.
            RTMutex mutex = new RTMutex(aHandle.DangerousGetHandle());
            aHandle.SetHandleAsInvalid();
            return mutex;
        }

        /// Boolean RtReleaseMutex( __in HANDLE MutexHandle, );
        public void ReleaseMutex()
        {
            // Every native failure is reported as the not-owner case.
            if (!NativeMethods.RtReleaseMutex(SafeWaitHandle.DangerousGetHandle()))
            {
                throw new ApplicationException("The calling thread does not own the mutex.");
            }
        }
    }
} //RTX.Threading
