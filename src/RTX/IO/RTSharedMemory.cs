/*
 * Exposes a native shared memory region as a seekable byte Stream. The create constructor
 * allocates a region of known size, while OpenExisting maps a region by name and leaves Length at
 * -1. Read and Write copy between managed arrays and the mapped base address at the current
 * position, and the Position setter enforces the bounds. Nothing is buffered, so writes reach
 * shared memory at once.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;

namespace RTX.IO
{
    ///<summary>
    /// Datatype and API to support RtCreateSharedMemory, RtOpenSharedMemory.
    ///</summary>
    ///
    public class RTSharedMemory : Stream
    {
        /// <summary>
        /// Base of the mapped view, filled in by the native create or open call; every read and
        /// write is an offset from it.
        /// </summary>
        IntPtr m_targetBaseAddress;
        IntPtr m_handle;
        /// <summary>
        /// Region size in bytes for created regions, or -1 for opened ones, which turns off the
        /// upper-bound checks.
        /// </summary>
        long   m_length;
        long   m_position;

        public RTSharedMemory(int size)
            : this(size, null)
        {
        }

        /// <summary>
        /// Size must be positive, and the name, null included, is passed on unchanged. A zero
        /// handle or a zero base address counts as failure.
        /// </summary>
        public RTSharedMemory(int size, string name)
        {
            if (size <= 0)
            {
                throw new ArgumentOutOfRangeException("size");
            }
            m_targetBaseAddress = IntPtr.Zero;
            m_handle = NativeMethods.RtCreateSharedMemory(0, 0, size, name, ref m_targetBaseAddress);
            if ((m_handle == IntPtr.Zero) ||
                (m_targetBaseAddress == IntPtr.Zero))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            m_length = size;
            Name = name;
        }

        RTSharedMemory(string name)
        {
            m_handle = NativeMethods.RtOpenSharedMemory(0, /*inherit?*/ false, name, ref m_targetBaseAddress);
            if ((m_handle == IntPtr.Zero) ||
                (m_targetBaseAddress == IntPtr.Zero))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            // We don't know the size, so we can't return a valid length,
            // and seeking from the end is not possible. Otherwise, seek and
            // position work as usual.
            m_length = -1;
            Name = name; 
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public static RTSharedMemory OpenExisting(string name)
        {
            return new RTSharedMemory(name);
        }

        public String Name { get; private set; }

        public override long Length { get { return m_length; } }
        
        public override long Position
        {
            get
            {
                return m_position;
            }
            set
            {
                long newPosition = value;
                // Position may equal Length, the end of the region, but not pass it; with Length
                // -1 only negative values are rejected. With Length 16, 0 to 16 is accepted.
                if (newPosition < 0 ||
                    ( Length > 0 && newPosition > Length))
                {
                    throw new ArgumentOutOfRangeException();
                }
                m_position = newPosition;
            }
        }

        public override void Flush()
        {
            // No-op
        }

        /// <summary>
        /// Every origin goes through the Position setter, so the same bounds apply, and
        /// SeekOrigin.End needs a known length. With Length 16, Seek(-4, End) gives 12.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    Position = offset;
                    break;

                case SeekOrigin.Current:
                    Position += offset;
                    break;

                case SeekOrigin.End:
                    if (Length < 0 )
                    {
                        throw new ArgumentException("Cannot seek from the end of an Opened (i.e. not Created) SharedMemory region");
                    }
                    else
                    {
                        Position = Length + offset;
                    }
                    break;
            }
            return Position;
        }


        public override int Read(byte[] buffer, int offset, int count)
        {
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset + count > buffer.Length)
            {
                throw new ArgumentException("Read request is larger than supplied buffer");
            }
            // The region bound is checked only when the length is known. With Length 16 and
            // position 12, count 4 copies bytes 12 to 15 and leaves position at 16, and so does
            // count 8, which is cut to the 4 bytes left.
            var len = Length;
            if (len > 0 && m_position + count > len)
            {
                count = (int)(len - m_position);
            }

            IntPtr addr = new IntPtr(((IntPtr)m_targetBaseAddress).ToInt64() + m_position);
            Marshal.Copy(addr, buffer, offset, count);
            Position += count;
            // Returns the count copied, short at the end of a region of known length and 0 there.
            return count;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count");
            }
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset + count > buffer.Length)
            {
                throw new ArgumentException("Write request is larger than supplied buffer");
            }
            var len = Length;
            // A write that does not fit throws: position 12 plus count 8 throws for Length 16.
            if (len > 0 && m_position + count > len)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            IntPtr addr = new IntPtr(((IntPtr)m_targetBaseAddress).ToInt64() + m_position);
            Marshal.Copy(buffer, offset, addr, count);
            Position += count;
            return ;
        }

        /// <summary>
        /// Unmaps the view at the base address; Stream.Dispose calls Close, so disposing the stream
        /// does the same.
        /// </summary>
        public override void Close()
        {
            NativeMethods.RtUnmapSharedMemory(m_targetBaseAddress);
        }

        /// <summary>
        /// Reading, writing and seeking are supported, all synchronously; timeouts and the
        /// Begin/End asynchronous methods throw NotSupportedException.
        /// </summary>
        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanTimeout
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        /// <summary>
        /// The region size is fixed when the region is created.
        /// </summary>
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override int WriteTimeout
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int ReadTimeout
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
        {
            throw new NotSupportedException();
        }

        public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
        {
            throw new NotSupportedException();
        }

        public override int EndRead(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public override void EndWrite(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

    } // RTSharedMemory

    // Helper class to compute PCI address from device/function
    public class RTPCISlot
    {
        public int DeviceNumber { get; private set; }
        public int FunctionNumber { get; private set; }

        /// <summary>
        /// Valid ranges are 0 to MaxDevice and 0 to MaxFunction inclusive; the constructor throws
        /// ArgumentOutOfRangeException for anything outside them.
        /// </summary>
        public const int MaxDevice = 31;
        public const int MaxFunction = 7;

        public RTPCISlot(int deviceNumber, int functionNumber)
        {
            // Check bounds
            if (deviceNumber < 0 || deviceNumber >= (MaxDevice + 1))
            {
                throw new ArgumentOutOfRangeException("deviceNumber");
            }
            if (functionNumber < 0 || functionNumber >= (MaxFunction + 1))
            {
                throw new ArgumentOutOfRangeException("functionNumber");
            }
            this.DeviceNumber = deviceNumber;
            this.FunctionNumber = functionNumber;
        }

        public int AsInt()
        {
            // Shift binds tighter than OR, so this is DeviceNumber | (FunctionNumber << 5): the
            // device takes the low 5 bits. Device 2, function 1 gives 2 | 32 = 34.
            return DeviceNumber | FunctionNumber << 5 ;
        }

    } // Class RTPCISlot

} // RTX.IO
