/*
 * Base class for code that must run when the real-time system shuts down. A subclass implements
 * OnShutdown. Attach registers InternalShutdownProc with the native shutdown service, which calls
 * it with a reason code that is cast to ShutdownReason. Release and Dispose unregister the
 * handler, and m_syncRoot serialises these changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace RTX
{
    public abstract class RTShutdownHandler : IDisposable
    {
        private Object m_syncRoot = new Object();
        private IntPtr m_pDelegate = IntPtr.Zero;
        private IntPtr m_handle;
        private object m_state;

        public RTShutdownHandler(object state)
        {
            m_shutdownDelegate = new ShutdownEventHandler(InternalShutdownProc);
            m_state = state;
        }

        ~RTShutdownHandler()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Held in a field so the delegate outlives the function pointer given to native code in
        /// Attach.
        /// </summary>
        ShutdownEventHandler m_shutdownDelegate;
        internal void InternalShutdownProc(IntPtr o, int reason)
        {
           // The integer reason is cast without a range check, so an unknown value reaches
           // OnShutdown as an undefined ShutdownReason.
           OnShutdown(m_state, (ShutdownReason)reason);
        }

        abstract public void OnShutdown(Object state, ShutdownReason reason);

        /// <summary>
        /// The function pointer is taken inside the lock and registered with
        /// RtAttachShutdownHandler; a zero handle is thrown as Win32Exception with the native
        /// error.
        /// </summary>
        internal void Attach()
        {
            if (m_pDelegate != IntPtr.Zero)
            {
                throw new Exception("Handler is already attached");
            }
            int lastError;
            lock (m_syncRoot)
            {
                m_pDelegate = Marshal.GetFunctionPointerForDelegate(m_shutdownDelegate);
                m_handle = NativeMethods.RtAttachShutdownHandler(IntPtr.Zero,
                                                              m_pDelegate,
                                                              IntPtr.Zero,
                                                              127);
                if (m_handle == IntPtr.Zero)
                {
                    lastError = Marshal.GetLastWin32Error();
                    m_pDelegate = IntPtr.Zero;
                    throw new Win32Exception(lastError);
                }
            }
        }

        internal void Release()
        {
            if (m_pDelegate == IntPtr.Zero)
            {
                throw new Exception("Handler is not attached");
            }
            lock (m_syncRoot)
            {
                NativeMethods.RtReleaseShutdownHandler(m_handle);
                m_handle = IntPtr.Zero;
                m_pDelegate = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A zero handle means the handler was never attached or is already released: the finalizer
        /// returns quietly, but an explicit Dispose throws ObjectDisposedException. Release enters
        /// m_syncRoot again, which a C# lock allows on the same thread.
        /// </summary>
        internal virtual void Dispose(bool disposing)
        {
            lock (m_syncRoot)
            {
                if (m_handle == IntPtr.Zero)
                {
                    if (!disposing)
                    {
                        return;
                    }
                    throw new ObjectDisposedException("ShutdownHandler");
                }

                Release();
            }
        }



    }
} // namespace RTX
