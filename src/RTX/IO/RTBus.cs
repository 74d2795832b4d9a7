/*
 * Presents one bus slot's data as a seekable byte stream without holding any native resource. The
 * constructor only records the bus data type, bus number, slot and length. Each Read or Write
 * passes Position as the byte offset to RtGetBusDataByOffset or RtSetBusDataByOffset, then
 * advances Position by the count. Position, Seek, Read and Write share one lock object, and the
 * Position setter keeps the value within 0..Length. TranslateBusAddress is a separate static
 * helper that turns a bus address into a physical address, such as one to hand to RTMappedMemory.
 */
namespace RTX.IO
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// This class represents a data structure that resides on a bus.
	/// </summary>
	public class RTBus : Stream
	{
		#region Inner Variable(s)

		/// <summary>
		/// The object used for locking in methods that are not thread safe.
		/// </summary>
		private object m_syncRoot = new object();

		/// <summary>
		/// The length, in bytes, of the memory block.
		/// </summary>
		private Int32 m_length;

		/// <summary>
		/// The current memory location relative to the start of the memory block.
		/// </summary>
		long m_position;

		#endregion

		#region Constructor(s) / Destructor(s)

		/// <summary>
		/// The constructor of this class, you will need to supply the data type, bus number and slot of the
		/// data structure and the length of the memory region.
		/// </summary>
		/// <param name="dataType">The type of data structure that will be used.</param>
		/// <param name="busNumber">The bus number that this structure resides on.</param>
		/// <param name="slot">The slot that this structure resides on.</param>
		/// <param name="length">The length, in bytes, of the memory region.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when the <paramref name="busNumber"/>
		/// or <paramref name="slot"/> parameters are less than zero, or the <paramref name="length"/> parameter is
		/// less than or equal to zero.</exception>
		public RTBus(BusDataType dataType, int busNumber, int slot, int length)
		{
			// Length is the caller's figure and bounds every Read, Write and Seek; the device
			// itself is not asked for its size.
			if (length <= 0)
			{
				throw new ArgumentOutOfRangeException("length");
			}

			if (busNumber < 0)
			{
				throw new ArgumentOutOfRangeException("busNumber");
			}

			if (slot < 0)
			{
				throw new ArgumentOutOfRangeException("slot");
			}

			// Only values are stored here; the bus is first touched by Read or Write.
			m_length = length;
			BusDataType = dataType;
			BusNumber = busNumber;
			Slot = slot;
		}

		#endregion

		#region Method(s)

		/// <summary>
		/// This api maps the address given into a physical address that can be used with the other DSE apis. 
		/// </summary>
		/// <param name="interfaceType">The bus interface type of the device whose address you are trying to map.</param>
		/// <param name="busNumber">The bus number.</param>
		/// <param name="busAddress">The bus address.</param>
		/// <param name="isAddressSpace">If this argument is true the returned physical address is the starting 
		/// address in I/O system space for the bus address requested. If this argument is false the returned physical address
		/// is the starting address in physical memory space for the bus address requested.</param>
		/// <returns>The physical address for the translated parameter.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the an error occurs while 
		/// translating the address.</exception>
		public static UInt64 TranslateBusAddress(BusInterfaceType interfaceType, int busNumber, long busAddress, bool isAddressSpace)
		{
			UInt64 tempPhysicalAddress;
			// isAddressSpace goes by reference, as the native signature takes it;
			// tempPhysicalAddress is returned only when the call reports success.
			if (!NativeMethods.RtTranslateBusAddress(
				interfaceType,
				busNumber,
				busAddress,
				ref isAddressSpace,
				out tempPhysicalAddress))
			{
				// Read straight after the failed call, before anything else can overwrite the
				// thread's last error.
				int errorCode = Marshal.GetLastWin32Error();
				throw new Win32Exception(errorCode);
			}
			return tempPhysicalAddress;
		}

		#endregion

		#region Stream implementation

		/// <summary> 
		/// Returns true even if the path that this stream is set to may not be open.
		/// </summary> 
		public override bool CanRead
		{
			get
			{
				return true;
			}
		}

		/// <summary> 
		/// Returns true even if the path that this stream is set to may not be open.
		/// </summary> 
		public override bool CanSeek
		{
			get
			{
				return true;
			}
		}

		/// <summary> 
		/// Returns true even if the path that this stream is set to may not be open.
		/// </summary> 
		public override bool CanWrite
		{
			get
			{
				return true;
			}
		}

		/// <summary> 
		/// This method performs no operation because the stream is stored on a fixed memory space.
		/// </summary>
		public override void Flush()
		{
		}

		/// <summary>
		/// The length of the memory block in bytes.
		/// </summary> 
		public override long Length
		{
			get
			{
				return m_length;
			}
		}

		/// <summary> 
		/// The position within the memory stream where future read and write operations will be take place. 
		/// Reading and writing move the position forward by the number of bytes requested. 
		/// </summary> 
		public override long Position
		{
			get
			{
				return m_position;
			}
			set
			{
				// place a lock around this to make this method thread safe
				lock (m_syncRoot)
				{
					// Position may equal Length, which marks the end; any Read or Write from there
					// fails its bound check, because count must be at least 1.
					if (value < 0 || value > Length)
					{
						throw new ArgumentOutOfRangeException();
					}

					m_position = value;
				}
			}
		}

		/// <summary> 
		/// Reads bytes from the device at the fixed offset (<see cref="Position"/>). 
		/// </summary> 
		/// <param name="buffer">The array that this method should read into as a source.</param>
		/// <param name="offset">The location in the buffer this method should begin reading.</param> 
		/// <param name="count">The number of bytes you want to read from the stream.</param> 
		public override unsafe int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException();
			}

			if (buffer.Length == 0)
			{
				throw new ArgumentException("buffer length cannot be zero");
			}

			// Example: a 16-byte buffer with offset 12 allows a count of at most 4.
			if (count > buffer.Length - offset)
			{
				throw new ArgumentException("count is greater than buffer length - offset");
			}

			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset");
			}


			// place a lock around this because we modify data
			lock (m_syncRoot)
			{
				long newPosition;
				int busBytesRead;

				// Example: Length 256, Position 0x40, count 4 gives 0x44, so four bytes at offset
				// 0x40 are read and Position becomes 0x44; Position 0xFE with count 4 gives 0x102
				// and throws.
				newPosition = Position + count;

				if (newPosition > Length)
				{
					throw new IOException("Attempt to read past end of buffer");
				}

				if (newPosition < 0)
				{
					throw new IOException("Attempt to read before beginning of buffer");
				}

				busBytesRead = 0;
				// fixed pins the array so the garbage collector cannot move it while the native
				// call writes through the pointer.
				fixed (byte* pBuffer = buffer)
				{
					// The data lands at buffer[offset] onwards.
					byte* pWrite = pBuffer + offset;
					// Position is the byte offset within the slot's data; the cast to int is
					// lossless because Length is an Int32.
					busBytesRead = NativeMethods.RtGetBusDataByOffset(
						BusDataType,
						BusNumber,
						Slot,
						pWrite,
						(int)Position,
						count);
					if (busBytesRead == 0)
					{
						int errorCode = Marshal.GetLastWin32Error();
						throw new Win32Exception(errorCode);
					}
				}

				// Advanced by the byte count the native call reports.
				Position = Position + busBytesRead;

				// Returns the byte count reported by the native call.
				return busBytesRead;
			}
		}

		/// <summary> 
		/// Seeks to the supplied position. The seek position starts from the origin as provided by the origin parameter. 
		/// </summary> 
		/// <param name="offset">Seek byte count.</param>
		/// <param name="origin">Enumeration specifying the offset's origin, e.g. FROM_BEGINNING, FROM_CURRENT, or 
		/// FROM_END.</param> 
		/// <returns>The new position.</returns> 
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when the resulting position lies outside
		/// the memory block.</exception>
		public override long Seek(long offset, SeekOrigin origin)
		{
			// newPosition is unsigned, so a negative target wraps to a large value that the Length
			// check rejects for any shorter block.
			UInt32 newPosition = 0;

			switch (origin)
			{
				case SeekOrigin.Begin:
					// Example, with Length 256 and Position 0x40: Current with offset 4 gives
					// 0x44, and End with offset -256 gives 0.
					newPosition = (UInt32)offset;
					break;
				case SeekOrigin.Current:
					newPosition = (UInt32)(Position + offset);
					break;
				case SeekOrigin.End:
					newPosition = (UInt32)(Length + offset);
					break;
			}

			if (newPosition > Length || newPosition < 0)
			{
				// A rejected seek throws before the lock, so Position keeps its old value.
				throw new ArgumentOutOfRangeException("offset");
			}

			// place a lock around this because we modify data
			lock (m_syncRoot)
			{
				// The Position setter checks the range again under the same lock.
				Position = newPosition;
			}

			return Position;
		}

		/// <summary>
		/// This api is not supported. Attempting to call this method will result in a NotSupportedException being thrown. 
		/// </summary>
		/// <param name="value">Ignored.</param> 
		/// <exception cref="NotSupportedException">This method is not supported by this data structure</exception> 
		public override void SetLength(long value)
		{
			// The block length is fixed by the constructor.
			throw new NotSupportedException();
		}

		/// <summary> 
		/// Writes into the device at the fixed offset (<see cref="Position"/>). 
		/// </summary> 
		/// <param name="buffer">The array this method should read from as a source.</param>
		/// <param name="offset">The location in the buffer this method should from.</param> 
		/// <param name="count">The length, in bytes, this method should write to the buffer.</param> 
		public override unsafe void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException();
			}

			if (buffer.Length == 0)
			{
				throw new ArgumentException("buffer length cannot be zero");
			}

			// Example: a 16-byte buffer with offset 12 allows a count of at most 4.
			if (count > buffer.Length - offset)
			{
				throw new ArgumentException("count is greater than buffer length - offset");
			}

			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset");
			}

			// place a lock around this because we modify data
			lock (m_syncRoot)
			{
				long newPosition;

				// Example: Length 256, Position 0x04, count 2 gives 0x06, so two bytes are written
				// at offset 0x04 and Position becomes 0x06.
				newPosition = Position + count;

				if (newPosition > Length)
				{
					throw new IOException("Attempt to write past end of buffer");
				}

				if (newPosition < 0)
				{
					throw new IOException("Attempt to write before beginning of buffer");
				}

				int busBytesWritten = 0;
				// Pinned so the native call can read from a stable address.
				fixed (byte* pBuffer = buffer)
				{
					byte* pRead = pBuffer + offset;
					// Sends count bytes from buffer[offset] onwards to offset Position in the
					// slot's data.
					busBytesWritten = NativeMethods.RtSetBusDataByOffset(BusDataType, BusNumber, Slot, pRead, (int)Position, count);
					if (busBytesWritten == 0)
					{
						int errorCode = Marshal.GetLastWin32Error();
						throw new Win32Exception(errorCode);
					}
				}

				// Advanced by the requested count once the native call returns.
				Position = newPosition;
			}
		}

		#endregion

		#region Propert(ies)

		/// <summary>
		/// The data type of the architecture that this object represents.
		/// </summary>
		public BusDataType BusDataType { get; private set; }

		/// <summary>
		/// The bus number of the structure this data represents.
		/// </summary>
		public Int32 BusNumber { get; private set; }

		/// <summary>
		/// The slot number of the structure this data represents.
		/// </summary>
		public Int32 Slot { get; private set; }
		
		#endregion
	}
}
