/*
 * Declares the process information record filled in by a native process-creation call, laid out
 * field for field in declaration order.
 */
namespace RTX
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The PROCESS_INFORMATION structure is filled in after a successful call to the RtCreateProcess
	/// function.
	/// </summary>
	/// <remarks>The handles in PROCESS_INFORMATION are created with full access to the new thread and
	/// new process object. These handles are created such that they can be used in any function that
	/// requires a handle to a thread or process object, provided that the appropriate access rights
	/// were requested when the process or thread was created.
	/// </remarks>
	[StructLayout(LayoutKind.Sequential)]
	internal struct PROCESS_INFORMATION
	{
		/// <summary>
		/// Field order and sizes must match the native record, because Sequential layout places
		/// them exactly as declared.
		/// </summary>
		public IntPtr hProcess;
		public IntPtr hThread;
		public Int32 dwProcessId;
		public Int32 dwThreadId;
	}
}
