/*
 * Gives static access to real-time subsystem services: managed-support setup, local memory
 * figures, kernel page locking, interrupt switching, shutdown handler registration and clock
 * queries. Most members make one native call and turn a false result into a Win32Exception
 * carrying the thread's last Win32 error. InitializeRtxLibrary instead reports failure by
 * returning false. No state is kept between calls, so each property read goes to the native side
 * again.
 */
namespace RTX
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Runtime.ConstrainedExecution;
	using RTX.Threading;

	/// <summary>
	/// This class provides the apis to manage system resources like memory, interrupts and clocks.
	/// </summary> 
	public static class RtssEnvironment
	{
		#region Method(s)

		/// <summary>
		/// This method initializes the managed support of the real-time library.
		/// </summary>
		/// <returns>True if the managed support could be initialized, false otherwise.</returns>
		public static Boolean InitializeRtxLibrary()
		{
			// Every exception is turned into false, including the DllNotFoundException that
			// P/Invoke raises when the native library cannot be loaded.
			try
			{
				if (NativeMethods.RtInitializeManagedSupport() == true)
				{
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region RTX OS-related memory properties

		/// <summary> 
		/// This property retrieves the total amount of Local Memory that was allocated to the RealTime Subsystem. 
		/// </summary> 
		public static Int32 TotalMemory
		{
			get
			{
				// All three figures come from one RtQueryLocalMemory call, and each property makes
				// its own call and keeps one figure, so values read through separate properties
				// can come from different moments.
				Int32 cbTotal, cbAvail, cbContig;

				if (!NativeMethods.RtQueryLocalMemory(out cbTotal, out cbAvail, out cbContig))
				{
					int errorCode = Marshal.GetLastWin32Error();
					throw new Win32Exception(errorCode);
				}

				return cbTotal;
			}
		}

		/// <summary> 
		/// Establishes how much Local Memory is currently available from the RealTime Subsystem. 
		/// </summary> 
		public static Int32 AvailableMemory
		{
			get
			{
				// Same query as TotalMemory; only the available figure is kept.
				Int32 cbTotal, cbAvail, cbContig;

				if (!NativeMethods.RtQueryLocalMemory(out cbTotal, out cbAvail, out cbContig))
				{
					int errorCode = Marshal.GetLastWin32Error();
					throw new Win32Exception(errorCode);
				}

				return cbAvail;
			}
		}

		/// <summary> 
		/// This property retrieves the total amount of contiguous Host memory that was allocated to the RealTime Subsystem. 
		/// </summary> 
		public static Int32 ContiguousMemory
		{
			get
			{
				// Same query as TotalMemory; only the contiguous figure is kept.
				Int32 cbTotal, cbAvail, cbContig;

				if (!NativeMethods.RtQueryLocalMemory(out cbTotal, out cbAvail, out cbContig))
				{
					int errorCode = Marshal.GetLastWin32Error();
					throw new Win32Exception(errorCode);
				}

				return cbContig;
			}
		}

		#endregion

		#region Kernel-related methods

		/// <summary>
		/// This method locks a section of RTX kernel's code or data. This prevents host paging.
		/// </summary> 
		/// <param name="sections">One or more unions of <see cref="KernelLockSection"/> specifying the sections to lock.</param> 
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static void LockKernel(KernelLockSection sections)
		{
			// sections is a flag combination, for example KernelLockSection.Data |
			// KernelLockSection.Code, which has the value 3.
			if (!NativeMethods.RtLockKernel(sections))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}
		}


		/// <summary>
		/// This method unlocks the Rtss kernel.
		/// </summary>
		/// <param name="sections">One or more unions of <see cref="KernelLockSection"/> specifying the sections to unlock.</param> 
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static void UnlockKernel(KernelLockSection sections)
		{
			// Takes the same flag values as LockKernel.
			if (!NativeMethods.RtUnlockKernel(sections))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}
		}

		#endregion

		#region Interrupt Management

		/// <summary>
		/// This method enables interrupts.
		/// </summary> 
		public static void EnableInterrupts()
		{
			NativeMethods.RtEnableInterrupts();
		}


		/// <summary>
		/// This method disables interrupts.
		/// </summary> 
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static void DisableInterrupts()
		{
			if (!NativeMethods.RtDisableInterrupts())
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}
		}

		#endregion

		#region Application shutdown events methods


		/// <summary>
		/// This api installs the specified handler into the shutdown event handler chain. Handlers
		/// installed with this method are called on system shutdown. Installed handers
		/// are called before the termination of the process they are contained within.
		/// Handlers are called in Last-In-First-Out (LIFO) order.
		/// </summary>
		/// <param name="handler">The delegate that defines the function that should be called at shutdown time.</param>
		/// <exception cref="System.ArgumentNullException">Thrown when the <paramref name="handler"/>
		/// parameter is null.</exception>
		public static void AddShutdownHandler(RTShutdownHandler handler)
		{
			// Checked here because the next step calls a method on the handler itself.
			if (handler == null)
			{
				throw new ArgumentNullException();
			}

			// The handler's own Attach performs the registration.
			handler.Attach();
		}

		/// <summary>
		/// This is the complementary API to <see cref="AddShutdownHandler(RTShutdownHandler)"/>. It 
		/// removes a specified event handler from the shutdown event handler chain.
		/// </summary>
		/// <param name="handler">The delegate to remove from the shutdown event handler chain.</param> 
		/// <exception cref="System.ArgumentNullException">Thrown when the <paramref name="handler"/>
		/// parameter is null.</exception>
		public static void RemoveShutdownHandler(RTShutdownHandler handler)
		{
			if (handler == null)
			{
				throw new ArgumentNullException();
			}

			// Release is the counterpart of the Attach used by AddShutdownHandler.
			handler.Release();
		}

		#endregion

		#region Environment Status

		/// <summary>
		/// The IsInRtss property determines if the caller thread is in RTSS.
		/// </summary> 
		/// <remarks><para>Any thread that is executing within RTSS has a property set in its thread context memory 
		/// which indicates that it is executing under RTSS. The IsInRtss property allows a developer to
		/// determine if a thread is a RTSS thread. 
		/// </para>
		/// <para>
		/// A typical use of this property
		/// is as part of a library routine that can be called on both normal Win32 and RTSS threads. The routine 
		/// can determine its context based on this method and exercise a different set of paths through its 
		/// code to implement behavior suitable for the thread context. If the property is called from an ISR
		/// or DPC, the value returned is unreliable.
		/// </para>
		/// </remarks>
		/// <returns>True if the thread is being executed within the RTSS, false otherwise.</returns> 
		public static bool IsInRtss
		{
			get
			{
				// Queried on every read, because the answer depends on the calling thread.
				return NativeMethods.RtIsInRtss();
			}
		}

		#endregion

		#region System Clock and Time Methods

		/// <summary>
		/// Returns the number of clock ticks since the last reset of the CPU.
		/// </summary>
		/// <returns>The 64-bit clock time.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static Int64 GetProcessorClockTime()
		{
			Int64 time;

			if (!NativeMethods.RtGetProcessorClockTime(out time))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}

			return time;
		}


		/// <summary>
		/// Returns the number of clock ticks since the last reset of the supplied clock.
		/// </summary>
		/// <param name="clock">The clock to retrieve time from.</param>
		/// <returns>The 64-bit clock time.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static Int64 GetClockTime(Clock clock)
		{
			Int64 time;

			// clock is passed as its int value, so Clock.System passes 1 and Clock.Fastest passes
			// 0xFFFF.
			if (!NativeMethods.RtGetClockTime(clock, out time))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}

			return time;
		}

		/// <summary>
		/// Returns the number of clock ticks of the interval of the clock.
		/// </summary>
		/// <param name="clock">The clock to retrieve the period from.</param>
		/// <returns>The 64-bit clock time.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static Int64 GetClockTimerPeriod(Clock clock)
		{
			Int64 time;

			if (!NativeMethods.RtGetClockTimerPeriod(clock, out time))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}

			return time;
		}

		/// <summary>
		/// Returns the time resolution of the clock specified.
		/// </summary>
		/// <param name="clock">The clock to retrieve the resolution of.</param>
		/// <returns>The 64-bit clock time.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static Int64 GetClockResolution(Clock clock)
		{
			Int64 time = 0;

			// The initial 0 is replaced by the out value; on failure the method throws instead of
			// returning it.
			if (!NativeMethods.RtGetClockResolution(clock, out time))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}

			return time;
		}


		/// <summary>
		/// Sets the current clock time to the value given.
		/// </summary>
		/// <param name="clock">The clock to set the time of.</param>
		/// <param name="time">The time to set the clock to.</param>
		/// <exception cref="System.ComponentModel.Win32Exception">The wrapped exception contains the
		/// Win32 error code.</exception>
		public static void SetClockTime(Clock clock, long time)
		{
			// time goes by reference, as the native signature takes it.
			if (!NativeMethods.RtSetClockTime(clock, ref time))
			{
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}
		}

		#endregion
	}
}
