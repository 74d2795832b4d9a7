/*
 * Creates or opens real-time events, named or unnamed, and sets, resets or pulses them. The
 * constructors all go through Initialize, which creates the native event and reports through
 * createdNew whether the name already existed. OpenExisting opens an event by name and wraps the
 * handle with the private constructor. Both paths refuse to run on thread-pool threads.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace RTX.Threading
{
    public class RTEventWaitHandle : RTWaitHandle
    {
        public RTEventWaitHandle(bool initialState, EventResetMode mode, string name, out bool createdNew)
        {
            Initialize(initialState, mode, name, out createdNew);
        }

        public RTEventWaitHandle(bool initialState, EventResetMode mode) :
            this(initialState, mode, null)
        {
        }

        public RTEventWaitHandle(bool initialState, EventResetMode mode, string name)
        {
            bool dummy;
            Initialize(initialState, mode, name, out dummy);
        }

        /// <summary>
        /// Used only by OpenExisting; a zero handle is reported as
        /// WaitHandleCannotBeOpenedException.
        /// </summary>
        private RTEventWaitHandle(IntPtr aHandle)
        {
            if (aHandle.Equals(IntPtr.Zero))
            {
                throw new WaitHandleCannotBeOpenedException();
            }
            SafeWaitHandle = new RTX.Threading.WaitHandles.RTSafeWaitHandle(aHandle);
        }

        private void Initialize(bool initialState, EventResetMode mode, string name, out bool createdNew)
        {
            if (Thread.CurrentThread.IsThreadPoolThread)
            {
                throw new NotSupportedException("RTX Objects are not usable within a thread pool");
            }

            // Passes true for ManualReset and false for AutoReset as the reset-mode flag.
            IntPtr nativeHandle = NativeMethods.RtCreateEvent(IntPtr.Zero, 
                                                                  (mode == EventResetMode.ManualReset),
                                                                  initialState, name);
            // The last error must be read right after RtCreateEvent. On failure it becomes the
            // exception's code; on success it tells createdNew whether an existing event with this
            // name was opened.
            if (nativeHandle.Equals(IntPtr.Zero))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // r-tx returns ERROR_ALREADY_EXISTS when shared handle is opened
            createdNew = Marshal.GetLastWin32Error() != (int)NativeConstants.ERROR_ALREADY_EXISTS;

            SafeWaitHandle = new RTX.Threading.WaitHandles.RTSafeWaitHandle(nativeHandle);
        }

        /// <summary>
        /// The name must be 1 to MAX_PATH characters. These checks run before the thread-pool test,
        /// so a bad name fails first even on a pool thread.
        /// </summary>
        public static RTEventWaitHandle OpenExisting(string name)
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
            IntPtr ptr = NativeMethods.RtOpenEvent(0x001F0003 /*EVENT_ALL_ACCESS*/, false, name);
            if (ptr == IntPtr.Zero)
            {
                throw new WaitHandleCannotBeOpenedException();
            }
            return new RTEventWaitHandle(ptr);
        }

        /// Boolean RtResetEvent( __in HANDLE EventHandle );
        public bool Reset()
        {
            // Reset, Set and Pulse return the native call's result instead of throwing on failure.
            return NativeMethods.RtResetEvent(SafeWaitHandle.DangerousGetHandle());
        }

        /// Boolean RtSetEvent( __in HANDLE EventHandle );
        public bool Set()
        {
            return NativeMethods.RtSetEvent(SafeWaitHandle.DangerousGetHandle());
        }

        /// Boolean RtPulseEvent( __in HANDLE EventHandle );
        public bool Pulse()
        {
            return NativeMethods.RtPulseEvent(SafeWaitHandle.DangerousGetHandle());
        }
    }
} // RTX.Threading
