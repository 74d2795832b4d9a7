/*
 * Holds values exchanged with the native real-time calls: shutdown reasons, the kernel lock
 * sections that RtssEnvironment passes to RtLockKernel and RtUnlockKernel, and Win32 wait, access
 * and error codes for internal use.
 */
namespace RTX
{
	using System;

	/// <summary>
	/// Indicates the reason a RTSS shutdown event occurred.
	/// </summary>
	public enum ShutdownReason
	{
		/// <summary>
		/// An operator requested the system to shut down.
		/// </summary>
		OperatorRequest = 1,
		/// <summary>
		/// The shutdown is a result of the NT system being shut down.
		/// </summary>
		NTSystemShutdown = 2,
		/// <summary>
		/// The service receives this event when the Service Manager is requested to terminate itself.
		/// </summary>
		NTStop = 3
	};

	/// <summary>
	/// This enumeration is used to determine what section of the kernel to lock.
	/// </summary>
	[Flags]
	public enum KernelLockSection : int
	{
		/// <summary>
		/// Lock kernel data.
		/// </summary>
		Data = 1,

		/// <summary>
		/// Lock kernel code.
		/// </summary>
		Code = 2,

		/// <summary>
		/// Lock executive code and data.
		/// </summary>
		Executive = 3,

		/// <summary>
		/// Lock win32k pages.
		/// </summary>
		Win32K = 4,

		/// <summary>
		/// Lock drivers.
		/// </summary>
		Drivers = 8,

		/// <summary>
		/// Lock all the kernel.
		/// </summary>
		All = 0xffff
	};
	

	/// <summary>
	/// These are raw values that native calls return or accept; EVENT_ALL_ACCESS and
	/// SEMAPHORE_ALL_ACCESS share one value, so converting that value back to a name can give
	/// either.
	/// </summary>
	internal enum NativeConstants : int
	{
		WAIT_TIMEOUT = 258,
		/// <summary>
		/// -1 is the all-ones 32-bit pattern read as a signed int.
		/// </summary>
		WAIT_FAILED = -1,
		EVENT_ALL_ACCESS = 2031619,
		WAIT_OBJECT_0 = 0,
		ERROR_ALREADY_EXISTS = 183,
		/// <summary>
		/// Same value as KernelLockSection.All.
		/// </summary>
		RT_PLOCK_ALL = 0xffff,
		SEMAPHORE_ALL_ACCESS = 2031619,
		MUTEX_ALL_ACCESS = 2031617,
		MAX_PATH = 260
	}
}
