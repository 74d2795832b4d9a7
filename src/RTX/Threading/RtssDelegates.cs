namespace RTX.Threading
{
	using System;

	/// <summary>
	/// The delegate that represents the method that will be called to execute the timer's functionality.
	/// </summary>
	/// <param name="context">The context associated with a given event.</param>
	public delegate void RTTimerCallback(Object context);
}

namespace RTX
{
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The unmanaged delegate for mapping memory in shared memory.
	/// </summary>
	unsafe internal delegate IntPtr RtCreateSharedMemoryDelegate(Int32 flProtect, Int32 dwMaximumSizeHigh, Int32 dwMaximumSizeLow, String lpName, ref IntPtr location);

	/// <summary>
	/// The unmanaged delegate for opening memory from shared memory.
	/// </summary>
	unsafe internal delegate IntPtr RtOpenSharedMemoryDelegate(Int32 dwDesiredAccess, Boolean bInheritHandle, String lpName, ref IntPtr location);

	/// <summary>
	/// The unmanaged delegate for unmapping memory from shared memory.
	/// </summary>
	internal delegate Boolean RtUnmapSharedMemoryDelegate(IntPtr location);

	/// <summary>
	/// The handler that applications can install to handle termination of the RTSS for a process.
	/// </summary>
	/// <param name="context">A pointer to the context information.</param>
	/// <param name="reason">One of the values of the reason enumeration that defines the reason the termination occurred.</param>
	internal delegate void ShutdownEventHandler(IntPtr context, Int32 reason);
}
