/*
 * Declares the native real-time API calls made by this library. Every call records the thread's
 * last error, which the wrappers read with Marshal.GetLastWin32Error. Bools cross as 4-byte ints.
 */
namespace RTX
{
	using System;
	using System.Runtime.InteropServices;
	using RTX.IO;
	using RTX.Threading;

	/// <summary>
	/// Only extern declarations live here, with no checks of their own; every result, bool, int or
	/// handle, reaches the caller exactly as the native side returned it.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// The name carries no path or extension, so the loader searches its usual places and adds
		/// the platform's extension; a missing library surfaces as DllNotFoundException at the
		/// first call of any method here, not when the program starts.
		/// </summary>
		private const string Library = "rtapi";

		// Environment, kernel and clocks
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtInitializeManagedSupport();
		/// <summary>
		/// The three figures arrive through out ints, so the caller's variables need no initial
		/// values.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtQueryLocalMemory(out int total, out int available, out int contiguous);
		/// <summary>
		/// Enum arguments such as KernelLockSection, Clock and NativeConstants cross as their
		/// underlying integer values, so any combination of flags passes through unchanged.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtLockKernel(KernelLockSection sections);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtUnlockKernel(KernelLockSection sections);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtEnableInterrupts();
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtDisableInterrupts();
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtIsInRtss();
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtGetProcessorClockTime(out long time);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtGetClockTime(Clock clock, out long time);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtGetClockTimerPeriod(Clock clock, out long time);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtGetClockResolution(Clock clock, out long time);
		/// <summary>
		/// The new time goes by reference, so the native side receives the address of the caller's
		/// long rather than its value.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtSetClockTime(Clock clock, ref long time);

		// Shutdown handlers
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtAttachShutdownHandler(IntPtr attributes, IntPtr routine, IntPtr context, int priority);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtReleaseShutdownHandler(IntPtr handle);

		// Events, mutexes and waits
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtCreateEvent(IntPtr attributes, bool manualReset, bool initialState, string name);
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtOpenEvent(int access, bool inheritHandle, string name);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtSetEvent(IntPtr handle);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtResetEvent(IntPtr handle);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtPulseEvent(IntPtr handle);
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtCreateMutex(IntPtr attributes, bool initialOwner, string name);
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtOpenMutex(int access, bool inheritHandle, string name);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtReleaseMutex(IntPtr handle);
		/// <summary>
		/// The wait outcome comes back as a raw int that the caller has to decode; the timeout is
		/// an int count of milliseconds.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern int RtWaitForSingleObject(IntPtr handle, int milliseconds);
		/// <summary>
		/// The array is marshaled as a pointer to its first element and count is passed separately
		/// instead of being taken from handles.Length, so the caller must keep the two in
		/// agreement.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern int RtWaitForMultipleObjects(int count, IntPtr[] handles, bool waitAll, int milliseconds);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtCloseHandle(IntPtr handle);

		// Timers
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtCreateTimer(IntPtr attributes, int flags, IntPtr routine, IntPtr context, uint priority, Clock clock);
		/// <summary>
		/// Because remaining is passed by ref, C# requires the caller's long to be assigned before
		/// the call, and the native side can write back into it.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtCancelTimer(IntPtr handle, ref long remaining);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtDeleteTimer(IntPtr handle);
		/// <summary>
		/// Both dueTime and period go by reference, so constants cannot be passed directly; callers
		/// first copy them into local variables.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtSetTimerRelative(IntPtr handle, ref long dueTime, ref long period);

		// Processes
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtCreateProcess(string applicationName, string commandLine, IntPtr processAttributes,
			IntPtr threadAttributes, bool inheritHandles, int creationFlags, IntPtr environment, IntPtr currentDirectory,
			IntPtr startupInfo, out PROCESS_INFORMATION processInformation);
		/// <summary>
		/// inheritHandle is a plain int here, where RtOpenEvent and RtOpenMutex take bool; since
		/// bool also crosses as a 4-byte int with true as 1, passing 1 has the same effect.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtOpenProcess(int access, int inheritHandle, int processId);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtGetExitCodeProcess(IntPtr handle, out int exitCode);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtTerminateProcess(IntPtr handle, int exitCode);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtLockProcess(NativeConstants sections);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtUnlockProcess(NativeConstants sections);

		// Memory
		[DllImport(Library, SetLastError = true)]
		internal static extern ulong RtGetPhysicalAddress(ref ulong virtualAddress);
		/// <summary>
		/// The allocators hand back raw addresses; each must be released through the free function
		/// of the same kind, which is how RTMarshal pairs them.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtAllocateLocalMemory(int size);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtFreeLocalMemory(IntPtr address);
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtAllocateLockedMemory(int size);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtFreeLockedMemory(IntPtr address);
		/// <summary>
		/// highestAddress is a 64-bit ulong, so it can express limits above 4 GB even though size
		/// is only an int.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtAllocateContiguousMemory(int size, ulong highestAddress);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtFreeContiguousMemory(IntPtr address);
		/// <summary>
		/// location goes by reference, so the caller's IntPtr is sent in and can be overwritten by
		/// the native side; names, like all strings here, are marshaled with the default ANSI
		/// character set, and a null string passes a null pointer.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtCreateSharedMemory(int protect, int maximumSizeHigh, int maximumSizeLow, string name, ref IntPtr location);
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtOpenSharedMemory(int access, bool inheritHandle, string name, ref IntPtr location);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtUnmapSharedMemory(IntPtr location);
		/// <summary>
		/// The physical address is a 64-bit ulong while length is a 32-bit uint, so a single
		/// mapping is limited to 4294967295 bytes.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern IntPtr RtMapMemory(ulong physicalAddress, uint length, MemoryCachingType cacheType);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtUnmapMemory(IntPtr virtualAddress);

		// Ports (the wider port numbers go by reference)
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtEnablePortIo(byte startPort, uint count);
		/// <summary>
		/// Overload resolution chooses by argument: a byte port is passed as a plain value, while a
		/// ushort or uint port needs ref on an assignable variable.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtEnablePortIo(ref ushort startPort, uint count);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtEnablePortIo(ref uint startPort, uint count);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtDisablePortIo(byte startPort, uint count);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtDisablePortIo(ref ushort startPort, uint count);
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtDisablePortIo(ref uint startPort, uint count);
		/// <summary>
		/// This returns nothing, so there is no result to test; SetLastError still makes the
		/// runtime save the thread's last error after the call.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern void RtWritePortUchar(byte port, byte data);
		/// <summary>
		/// buffer is a raw pointer, so the caller must fix or pin the bytes for the whole call and
		/// keep count within the buffer's length.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern unsafe void RtWritePortBufferUchar(byte port, byte* buffer, int count);
		[DllImport(Library, SetLastError = true)]
		internal static extern byte RtReadPortUchar(byte port);

		// Bus data
		[DllImport(Library, SetLastError = true)]
		internal static extern bool RtTranslateBusAddress(BusInterfaceType interfaceType, int busNumber, long busAddress,
			ref bool isAddressSpace, out ulong physicalAddress);
		/// <summary>
		/// buffer is again a raw pointer that has to stay fixed during the call, and the int result
		/// goes back to the caller unchanged, not converted to bool.
		/// </summary>
		[DllImport(Library, SetLastError = true)]
		internal static extern unsafe int RtGetBusDataByOffset(BusDataType dataType, int busNumber, int slot, byte* buffer, int offset, int length);
		[DllImport(Library, SetLastError = true)]
		internal static extern unsafe int RtSetBusDataByOffset(BusDataType dataType, int busNumber, int slot, byte* buffer, int offset, int length);
	}
}
