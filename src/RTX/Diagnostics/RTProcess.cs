/*
 * Starts, opens, watches and ends real-time processes through the native process calls. A process
 * is either launched from a ProcessStartInfo whose file ends in .rtss, or opened by id. In both
 * cases a background thread runs WaitProc, which polls the process handle until it is signalled
 * and then sets HasExited, ExitTime and ExitCode. WaitForExit also writes HasExited, so callers
 * and the watcher thread share that property. Dispose closes the process and thread handles held
 * in m_procInfo.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Security.Permissions;

namespace RTX.Diagnostics
{
    public class RTProcess : IDisposable
    {
        private ProcessStartInfo       m_startInfo;
        private volatile bool          m_disposed;
        private readonly object        m_exitLock = new object();
        /// <summary>
        /// Filled by RtCreateProcess in Start; an instance from GetProcessById has only hProcess
        /// set, so its Id stays 0.
        /// </summary>
        private PROCESS_INFORMATION    m_procInfo;

        public DateTime StartTime   { get; private set; }

        public DateTime ExitTime    { get; private set; }
        
        public bool     HasExited   { get; private set; }

        public int      ExitCode    { get; private set; }

        /// <summary>
        /// Leaves StartInfo null; assign it before calling Start, which otherwise throws
        /// InvalidOperationException.
        /// </summary>
        public RTProcess()
        {

        }

        private RTProcess(ProcessStartInfo startInfo)
        {
            // The extension test ignores case: app.RTSS passes, while app.exe throws
            // ArgumentException before any native call.
            if (Path.GetExtension(startInfo.FileName).ToLower() != ".rtss")
            {
                throw new ArgumentException("File must be an RTX Real-Time application (*.rtss)");
            }
            m_startInfo = startInfo;
        }

        /// <summary>
        /// Used by GetProcessById: the handle is already open, so the watcher starts at once and
        /// StartTime keeps its default value.
        /// </summary>
        private RTProcess(IntPtr hProcess)
        {
            m_procInfo.hProcess = hProcess;

            Thread watchThread = new Thread(new ThreadStart(WaitProc));
            watchThread.IsBackground = true;
            watchThread.Start();
        }

        ~RTProcess()
        {
            Dispose(false);
        }

        public void Start()
        {
            if (m_startInfo == null)
            {
                throw new InvalidOperationException("StartInfo is null");
            }
            if (m_startInfo.FileName == null)
            {
                throw new InvalidOperationException("StartInfo.FileName is null");
            }
            // A nonzero id means RtCreateProcess already succeeded on this instance, so a second
            // Start is refused.
            if (m_procInfo.dwProcessId != 0)
            {
                throw new InvalidOperationException("Process is already running");
            }
            if (!File.Exists(m_startInfo.FileName))
            {
                throw new FileNotFoundException();
            }

            string fileName = m_startInfo.FileName;
            if (fileName.Contains(" "))
            {
                fileName = string.Format("\"{0}\"", fileName);
            }

            // On failure the native error is read at once with GetLastWin32Error, before another
            // call can overwrite it, and thrown as Win32Exception.
            if (!NativeMethods.RtCreateProcess(m_startInfo.FileName, m_startInfo.Arguments,
                                               IntPtr.Zero, IntPtr.Zero, false,
                                               0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                                               out m_procInfo))
            {
                int code = Marshal.GetLastWin32Error();
                throw new Win32Exception(code);
            }

            // StartTime and ExitTime are local wall-clock times taken by this wrapper, not values
            // read from the native process.
            StartTime = DateTime.Now;

            // A background thread, so a process that is still being watched does not keep the host
            // application alive.
            Thread watchThread = new Thread(new ThreadStart(WaitProc));
            watchThread.IsBackground = true;
            watchThread.Start();
        }

        /// <summary>
        /// Each pass waits up to 500 ms. Once a wait reports the handle signalled, the exit time is
        /// stamped and the exit code is read, so the code is taken only after the process has
        /// ended. Dispose ends the loop too.
        /// </summary>
        private void WaitProc()
        {
            do
            {

            } while (WaitForExit(500) == false && !m_disposed);
        }

        private void RecordExit()
        {
            lock (m_exitLock)
            {
                if (HasExited || m_disposed)
                {
                    return;
                }
                ExitTime = DateTime.Now;

                int code;
                NativeMethods.RtGetExitCodeProcess(m_procInfo.hProcess, out code);
                ExitCode = code;
                HasExited = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns here and closes nothing twice.
            lock (m_exitLock)
            {
                if (m_disposed)
                {
                    return;
                }
                Close();
                m_disposed = true;
            }
        }

        /// <summary>
        /// Each handle is zeroed after closing, so a repeated Close skips it and Handle then
        /// returns IntPtr.Zero.
        /// </summary>
        private void Close()
        {
            if (m_procInfo.hProcess != IntPtr.Zero)
            {
                NativeMethods.RtCloseHandle(m_procInfo.hProcess);
                m_procInfo.hProcess = IntPtr.Zero;
            }
            if (m_procInfo.hThread != IntPtr.Zero)
            {
                NativeMethods.RtCloseHandle(m_procInfo.hThread);
                m_procInfo.hThread = IntPtr.Zero;
            }
        }

        public IntPtr Handle
        {
            get { return m_procInfo.hProcess; }
        }

        public int Id
        {
            get { return m_procInfo.dwProcessId; }
        }

        public void Kill()
        {
            // Refused when no handle is held or an exit has already been seen; the process is
            // ended with exit code 0.
            if (m_procInfo.hProcess == IntPtr.Zero ||
                (HasExited == true))
            {
                throw new InvalidOperationException();
            }
            NativeMethods.RtTerminateProcess(m_procInfo.hProcess, 0);
        }

        ///<summary>
        /// Same as WaitForExit(Infinite);
        ///</summary>
        public bool WaitForExit()
        {
            return WaitForExit(-1);
        }

        /// <summary>
        /// A native result of 0 means the handle was signalled. Any other result, such as a
        /// timeout, leaves HasExited as it was. Passing -1 waits without limit.
        /// </summary>
        public bool WaitForExit(int milliseconds)
        {
            if (NativeMethods.RtWaitForSingleObject(m_procInfo.hProcess, milliseconds) == 0)
            {
                RecordExit();
            }

            // give other threads a chance to respond...
            Thread.Sleep(1);
            return HasExited;
        }

        public ProcessStartInfo StartInfo 
        {
            get
            {
                return m_startInfo;
            }
            set
            {
                m_startInfo = value;
            }
        }

        public static RTProcess Start(ProcessStartInfo startInfo)
        {
            RTProcess newProcess = new RTProcess(startInfo);
            newProcess.Start();
            return newProcess;
        }

        public static RTProcess Start(string fileName)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName);
            return Start(startInfo);
        }

        public static RTProcess Start(string fileName, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            return Start(startInfo);
        }

        /// <summary>
        /// Opens by id with zero access flags and returns null instead of throwing when the open
        /// fails.
        /// </summary>
        public static RTProcess GetProcessById(int processId)
        {
            IntPtr hProcess = NativeMethods.RtOpenProcess(0, 0, processId);
            if (hProcess == IntPtr.Zero)
            {
                return null;
            }

            return new RTProcess(hProcess);
        }

        /// <summary>
        /// Lock and unlock both pass RT_PLOCK_ALL, so UnlockCurrentProcess undoes
        /// LockCurrentProcess for the calling process.
        /// </summary>
        public static void LockCurrentProcess()
        {
            NativeMethods.RtLockProcess(NativeConstants.RT_PLOCK_ALL);
        }

        public static void UnlockCurrentProcess()
        {
            NativeMethods.RtUnlockProcess(NativeConstants.RT_PLOCK_ALL);
        }
    }
} // RTX.Diagnostics
