/*
 * Binds RTPort to a single-byte port number and adds byte-wide reads and writes to that port. The
 * constructor stores the number before calling Initialize, which reads it through GetPortNumber to
 * open the ports. Write sends one byte or a slice of an array to PortNumber, and Read takes one
 * byte from it.
 */
namespace RTX.IO
{
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// This class represents a 8-bit port that can perform I/O.
	/// </summary>
	public class RTPort8 : RTPort
	{
		#region Inner Variable

		/// <summary>
		/// The I/O port number this device represents.
		/// </summary>
		byte m_portNumber;

		#endregion

		#region Constructor(s) / Destructor(s)

		/// <summary>
		/// This method creates an RtPort object from the specified port number.
		/// </summary>
		/// <param name="portNumber">The port number to create the port from.</param>
		/// <param name="portCount">The number of ports kto open.</param>
		public RTPort8(Byte portNumber, int portCount)
			: base(portCount)
		{
			// Must come before Initialize, which reads the number through GetPortNumber.
			PortNumber = portNumber;
			Initialize();
		}

		#endregion

		#region Property(ies)

		/// <summary>
		/// Byte value representing the I/O port number.
		/// </summary>
		public byte PortNumber
		{
			get
			{
				return m_portNumber;
			}
			private set
			{
				m_portNumber = value;
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// This method returns the <see cref="System.Type"/> that was given as a template argument to this class.
		/// </summary>
		/// <returns>The <see cref="System.Type"/> that was given to this class.</returns>
		protected override Type GetPortType()
		{
			// Makes Initialize and Dispose in RTPort choose the Byte overloads.
			return typeof(Byte);
		}

		/// <summary>
		/// This method returns the number of the port that this object represents.
		/// </summary>
		/// <returns>The number that this particular object represents.</returns>
		protected override Object GetPortNumber()
		{
			// Boxed as Byte, the exact type RTPort unboxes it as.
			return PortNumber;
		}


		/// <summary>
		/// This method writes a byte to the ports specified by <see cref="RTPort.PortLength"/>.
		/// </summary>
		/// <param name="data">An <see cref="System.Byte"/> to write to the ports.</param> 
		public void Write(Byte data)
		{
			// Writes to PortNumber alone; PortLength plays no part here.
			NativeMethods.RtWritePortUchar(m_portNumber, data);
		}

		/// <summary>
		/// This method writes the data specified to the port represented by this object.
		/// </summary>
		/// <param name="data">A byte array with the data to write to the port.</param>
		public void Write(Byte[] data)
		{
			// Sends the whole array.
			Write(data, 0, data.Length);
		}
		/// <summary> 
		/// Writes unsigned bytes to the port represeted by this object. 
		/// </summary> 
		/// <param name="data">A byte array with data to write to the ports represented by this object. </param>
		/// <param name="offset">The index into <paramref name="data"/> to start the write.</param>
		/// <param name="count">The number of bytes to write to the port.</param> 
		unsafe public void Write(Byte[] data, int offset, int count)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// offset must index an existing element, so an empty array fails here even with a
			// count of 0.
			if (offset < 0 || offset > data.Length - 1)
			{
				throw new ArgumentOutOfRangeException("offset");
			}

			// Example: with 4 bytes and offset 1, count may be 0 to 3; a count of 4 throws.
			if (count < 0 || count > data.Length - offset)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			// Pinned so the native call reads from a stable address.
			fixed (Byte* pData = data)
			{
				Byte* pStart = pData;
				pStart += offset;
				// All count bytes go to the same port number, starting at data[offset].
				NativeMethods.RtWritePortBufferUchar(PortNumber, pStart, count);
			}
		}


		/// <summary> 
		/// Reads a single unsigned byte from the port represeted by this object. 
		/// </summary> 
		public byte Read()
		{
			// Reads PortNumber alone; PortLength plays no part here.
			return NativeMethods.RtReadPortUchar(m_portNumber);
		}

		#endregion
	}
}
