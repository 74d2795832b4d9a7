/*
 * Owns one native real-time handle: the base class treats 0 and -1 as invalid, and ReleaseHandle
 * closes it through RtCloseHandle, marks it invalid and returns that call's result.
 */
using System;
using Microsoft.Win32.SafeHandles;

namespace RTX.Threading.WaitHandles
{
    public class RTSafeWaitHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        internal RTSafeWaitHandle() : base(true) { }

        public RTSafeWaitHandle(IntPtr handle) : base(true)
        {
            this.SetHandle(handle);
        }

        protected override bool ReleaseHandle()
        {
            bool closed = NativeMethods.RtCloseHandle(this.handle);
            SetHandleAsInvalid();
            return closed;
        }
    }
} // RTX.Threading.WaitHandles
