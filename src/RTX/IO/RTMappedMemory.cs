/*
 * Exposes a block of physical host memory as a seekable byte stream. The constructor maps the
 * physical address through RtMapMemory and keeps the returned virtual address and length. Read and
 * Write copy bytes between caller arrays and that mapping at Position, then advance Position by
 * the count. Position, Seek, Read and Write all serialise on one lock object, and the Position
 * setter keeps the value within 0..Length. Close releases the mapping through RtUnmapMemory and
 * marks the stream disposed, so all reads and writes belong before Close.
 */
namespace RTX.IO
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// This class represents a memory region on host memory.
	/// </summary>
	/// <remarks>This class is a Stream object and can be accessed using byte arrays.</remarks>
	public class RTMappedMemory : Stream, IDisposable
	{
		#region Inner Variable(s)

		/// <summary>
		/// The object used for locking in methods that are not thread safe.
		/// </summary>
		private object m_syncRoot = new object();

		/// <summary>
		/// Pointer to the address this mapping refers to.
		/// </summary>
		private IntPtr m_virtualAddress;

		/// <summary>
		/// The length, in bytes, of the memory block.
		/// </summary>
		private UInt32 m_length;

		/// <summary>
		/// The current memory location relative to the start of the memory block.
		/// </summary>
		long m_position;

		#endregion

		#region Constructor(s) / Destructor(s)

		/// <summary>
		/// The constructor of this class, you will need to supply the physical address that this memory region refers to, 
		/// the length of the memory region and the caching type to use with this mapped object.
		/// </summary>
		/// <param name="physicalAddress">The physical address on host memory that this memory region refers to.</param>
		/// <param name="length">The length, in bytes, of the memory region.</param>
		/// <param name="cacheType">The type of cache to use with this mapped memory region.</param>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the and error occurs when
		/// memory mapping the address.</exception>
		/// <exception cref="System.ArgumentException">Thrown when <paramref name="length"/> is zero.</exception>
		public RTMappedMemory(UInt64 physicalAddress, int length, MemoryCachingType cacheType) 
			: this(physicalAddress, (UInt32)length, cacheType)
		{
		}


		/// <summary>
		/// The constructor of this class, you will need to supply the physical address that this memory region refers to, 
		/// the length of the memory region and the caching type to use with this mapped object.
		/// </summary>
		/// <param name="physicalAddress">The physical address on host memory that this memory region refers to.</param>
		/// <param name="length">The length, in bytes, of the memory region.</param>
		/// <param name="cacheType">The type of cache to use with this mapped memory region.</param>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the and error occurs when
		/// memory mapping the address.</exception>
		/// <exception cref="System.ArgumentException">Thrown when <paramref name="length"/> is zero.</exception>
		public RTMappedMemory(UInt64 physicalAddress, UInt32 length, MemoryCachingType cacheType)
		{
			// Zero is rejected before any native call, so this failure never leaves a mapping
			// behind.
			if (length == 0)
			{
				throw new ArgumentOutOfRangeException("length");
			}

			CacheType = cacheType;

			// grab a mapping
			m_virtualAddress = NativeMethods.RtMapMemory(physicalAddress, length, cacheType);

			// check for errors -- will result in a Win32 exception
			if (m_virtualAddress == IntPtr.Zero)
			{
				// The code is the last Win32 error left on this thread by the mapping call; a zero
				// address means there is no mapping to release.
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}

			m_length = length;
			// Starts at offset 0; the setter's range check passes because the length is already
			// stored.
			Position = 0;
		}

		#endregion

		#region Method(s)

		/// <summary>
		/// This overriden method will call <see cref="Dispose(bool)"/>.
		/// </summary>
		public override void Close()
		{
			// Stream.Dispose() calls Close, so both routes end here; the disposing flag passed
			// does not change what is released.
			Dispose(false);
		}

		/// <summary>
		/// Completes at most once: IsDisposed stops repeat calls, and an unmap failure throws
		/// before the address is cleared or IsDisposed is set, so a later call tries the unmap
		/// again.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (IsDisposed)
			{
				return;
			}

			if (m_virtualAddress != IntPtr.Zero)
			{
				// free the mapping
				if (!NativeMethods.RtUnmapMemory(m_virtualAddress))
				{
					// check for errors -- will result in a Win32 exception
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}

				// Cleared so the same address is never handed to RtUnmapMemory twice.
				m_virtualAddress = IntPtr.Zero;
			}

			IsDisposed = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns the type of memory caching used with this mapped memory region.
		/// </summary>
		public MemoryCachingType CacheType
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns true if this stream is not accessible.
		/// </summary>
		public bool IsDisposed
		{
			get;
			set;
		}

		/// <summary>
		/// It is possible to read this data stream from memory.
		/// </summary>
		public override bool CanRead
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// You may swap the current location with this object.
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				return true;
			}
		}

		/// <summary> 
		/// It is possible to write to this data stream from memory.
		/// </summary> 
		public override bool CanWrite
		{
			get
			{
				return true;
			}
		}


		/// <summary> 
		/// The length, in bytes, of the  data buffer provided. 
		/// </summary> 
		public override long Length
		{
			get
			{
				// m_length is fixed at construction and SetLength is not supported, so the stream
				// never grows or shrinks.
				return m_length;
			}
		}


		/// <summary> 
		/// The current location in the data buffer provided. This may be changed with the <see cref="Seek(long, SeekOrigin)"/> 
		/// method. 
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

		#endregion

		#region Stream overridden methods.


		/// <summary> 
		/// This api is included for compatability with the Stream class. Since this class writes to memory, 
		/// calling Flush does nothing. 
		/// </summary> 
		public override void Flush()
		{
		}

		/// <summary> 
		/// Reads bytes from the data buffer and copies them at the buffer pointer provided. 
		/// </summary> 
		/// <param name="buffer">The array that this method should read into as a source.</param> 
		/// <param name="offset">The location in the buffer this method should begin reading.</param> 
		/// <param name="count">The number of bytes you wish to read from the provided buffer parameter.</param> 
		/// <returns>The number of bytes read that have been copied to the bufer.</returns>
		/// <exception cref="IOException">An IO exception occurred while attempting to perform this operation.</exception>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException();
			}

			if (buffer.Length == 0)
			{
				throw new ArgumentException("buffer length cannot be zero");
			}

			// Example: a 10-byte buffer with offset 6 allows a count of at most 4.
			if (count > buffer.Length - offset)
			{
				throw new ArgumentException("count is greater than buffer length - offset");
			}

			// A zero count is rejected with an exception instead of returning 0.
			if (count <= 0)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset");
			}

			long newPosition;
			IntPtr base_Renamed;

			int retVal;

			// place a lock around this because we modify data
			lock (m_syncRoot)
			{
				// Example: Position 10, count 4, Length 16 gives 14, so bytes 10..13 are copied
				// and Position becomes 14; count 8 would give 18 and throw before anything is
				// copied.
				newPosition = Position + count;

				if (newPosition > Length)
				{
					throw new IOException("Attempt to read past end of buffer");
				}

				if (newPosition < 0)
				{
					throw new IOException("Attempt to read before beginning of buffer");
				}

				// start and end address
				base_Renamed = new IntPtr(m_virtualAddress.ToInt64() + Position);
				// The source is the mapping's start plus Position; count bytes land in buffer
				// starting at buffer[offset].
				Marshal.Copy(base_Renamed, buffer, offset, count);

				// Position moves only after the copy, so a failed copy leaves it where it was.
				Position = newPosition;

				retVal = count;
			}

			return retVal;
		}

		/// <summary>
		/// Seek to the supplied file position. The seek position starts from the origin as provided by the origin parameter.
		/// </summary>
		/// <param name="offset">Seek byte count.</param>
		/// <param name="origin">enumeration specifying the offset's origin, e.g. FROM_BEGINNING, FROM_CURRENT, or FROM_END.</param>
		/// <returns>The new position as a byte offset from the start of the memory buffer area.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when the resulting position lies outside
		/// the memory buffer area.</exception>
		public override long Seek(long offset, SeekOrigin origin)
		{
			// newPosition is unsigned, so a negative target wraps to a large value that the Length
			// check then rejects for any shorter region.
			UInt32 newPosition = 0;

			switch (origin)
			{
				case SeekOrigin.Begin:
					// Example, with Length 16 and Position 10: Begin with offset 3 gives 3,
					// Current with offset -4 gives 6, and End with offset -16 gives 0.
					newPosition = (UInt32)offset;
					break;
				case SeekOrigin.Current:
					newPosition = (UInt32)(Position + offset);
					break;
				case SeekOrigin.End:
					newPosition = (UInt32)(Length + offset);
					break;
			}

			// A rejected seek throws before the lock, so Position keeps its old value.
			if (newPosition > Length || newPosition < 0)
			{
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
		/// <exception cref="NotSupportedException">This method is not supported by this data structure.</exception> 
		public override void SetLength(long value)
		{

			// The mapped size is fixed when the region is mapped in the constructor.
			throw new NotSupportedException();
		}

		/// <summary> 
		/// Writes into the data buffer from the buffer pointer provided. 
		/// </summary> 
		/// <param name="buffer">The array this method should append to the output buffer.</param> 
		/// <param name="offset">The location to begin reading within the provided buffer returned from RealTime Subsystem.</param> 
		/// <param name="count">The length, in bytes, this method should write to the buffer.</param> 
		/// <exception cref="IOException">An IO exception occurred while attempting to write the supplied buffer.</exception>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException();
			}

			if (buffer.Length == 0)
			{
				throw new ArgumentException("buffer length cannot be zero");
			}

			// Example: a 10-byte buffer with offset 6 allows a count of at most 4.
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

			long newPosition;
			IntPtr base_Renamed;

			// place a lock around this because we modify data
			lock (m_syncRoot)
			{
				// Example: Position 12, count 4, Length 16 gives 16, which is allowed and leaves
				// the stream at its end; count 5 would give 17 and throw before anything is
				// written.
				newPosition = Position + count;

				if (newPosition > Length)
				{
					throw new IOException("Attempt to write past end of buffer");
				}

				if (newPosition < 0)
				{
					throw new IOException("Attempt to write before beginning of buffer");
				}

				base_Renamed = new IntPtr(m_virtualAddress.ToInt64() + Position);

				// Copies count bytes from buffer[offset] onwards straight into the mapped memory
				// at Position; nothing is buffered, which is why Flush is empty.
				Marshal.Copy(buffer, offset, base_Renamed, count);

				// Position moves only after the copy, so a failed copy leaves it unchanged.
				Position = newPosition;
			}
		}

		#endregion
	}
}
