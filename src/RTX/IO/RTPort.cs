/*
 * Grants the process direct I/O access to a run of ports and takes it back on disposal. A subclass
 * supplies the port number and its width through GetPortType and GetPortNumber. It must call
 * Initialize from its own constructor once the number is stored, because this base constructor
 * runs before the subclass fields are set. Initialize and Dispose both pick the RtEnablePortIo or
 * RtDisablePortIo overload for that width and pass PortLength as the number of ports. Dispose runs
 * from the public Dispose method or the finalizer and releases the ports once.
 */
namespace RTX.IO
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.ComponentModel;

	/// <summary> 
	/// The purpose of this class is to allow an individual process to gain direct access to I/O. Normally access to
	/// I/O requires a driver to do the reads and writes and the operating system provides privileges to the driver which
	/// allows it to perform I/O operations. In some situations it is beneficial for a Win32 process to perform I/O without
	/// the overhead of heavy weight drivers. RTPort opens the I/O interface for reads and writes in user mode. 
	/// </summary>
	public abstract class RTPort : IDisposable
	{
		/// <summary>
		/// This method returns the <see cref="System.Type"/> that was given as a template argument to this class.
		/// </summary>
		/// <returns>The <see cref="System.Type"/> that was given to this class.</returns>
		protected abstract Type GetPortType();

		/// <summary>
		/// This method returns the number of the port that this object represents.
		/// </summary>
		/// <returns>The number that this particular object represents.</returns>
		protected abstract Object GetPortNumber();

		/// <summary>
		/// The number of ports to read or write as an atomic operation.
		/// </summary>
		public Int32 PortLength { get; private set; }

		/// <summary>
		/// Determines if this object has been disposed.
		/// </summary>
		public Boolean IsDisposed { get; private set; }

		/// <summary>
		/// Constructor.
		/// </summary> 
		/// <param name="length">The number of I/O ports to read from.</param> 
		internal RTPort(int length)
		{
			// Only stored here; the ports are opened later by Initialize.
			PortLength = length;
		}

		/// <summary>
		/// This method initializes the port for usage.
		/// </summary>
		/// <exception cref="Win32Exception">Thrown when the port could not be initialized.</exception>
		protected void Initialize()
		{
			Type opType = GetPortType();
			Object opNumber = GetPortNumber();

			// The width decides the overload; a type other than Byte, UInt16 or UInt32 falls
			// through every branch and opens nothing.
			if (opType == typeof(Byte))
			{
				// GetPortNumber returns a boxed value, and unboxing must name its exact type or it
				// throws InvalidCastException.
				var portNum = (Byte)opNumber;
				if (!NativeMethods.RtEnablePortIo(portNum, (uint)PortLength))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
			else if (opType == typeof(UInt16))
			{
				var portNum = (UInt16)opNumber;
				if (!NativeMethods.RtEnablePortIo(ref portNum, (uint)PortLength))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
			else if (opType == typeof(UInt32))
			{
				var portNum = (UInt32)opNumber;
				if (!NativeMethods.RtEnablePortIo(ref portNum, (uint)PortLength))
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
		}

		/// <summary>
		/// Runs only when Dispose was not called, since Dispose suppresses finalization.
		/// </summary>
		~RTPort()
		{
			Dispose(false);
		}

		/// <summary>
		/// This method releases all system resources the
		/// object may have possessed while in use.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// This method releases all system resources the
		/// object may have possessed while in use.
		/// </summary>
		protected virtual void Dispose(Boolean disposing)
		{
			lock (this)
			{
				// Stops a second release from a repeated Dispose call or from the finalizer.
				if (IsDisposed) return;

				Type portType = GetPortType();
				Object portNumber = GetPortNumber();

				if (portType == typeof(Byte))
				{
					var portNum = (Byte)portNumber;
					// Same overload and port count as Initialize used for this width.
					NativeMethods.RtDisablePortIo(portNum, (uint)PortLength);
				}
				else if (portType == typeof(UInt16))
				{
					var portNum = (UInt16)portNumber;
					NativeMethods.RtDisablePortIo(ref portNum, (uint)PortLength);
				}
				else if (portType == typeof(UInt32))
				{
					var portNum = (UInt32)portNumber;
					NativeMethods.RtDisablePortIo(ref portNum, (uint)PortLength);
				}

				// Set inside the lock so concurrent Dispose calls release the ports only once.
				IsDisposed = true;
			}
		}
	}
}
