/*
 * Wraps a block of real-time memory of one of three kinds behind a single object. Alloc is the
 * only way to create one. The private constructor picks the RTMarshal allocator matching
 * RTHandleType and keeps the returned address. Free later calls the matching RTMarshal free
 * routine, which is why the type is stored, and then clears the address so IsAllocated reports
 * false.
 */
namespace RTX.Runtime.InteropServices
{
	using System;

	/// <summary>
	/// This class represents an opaque structure that can be used as a handle.
	/// </summary>
	/// <remarks>This class is responsible for creating, freeing and resizing memory structures to be used as handles
	/// for multiple data structures.</remarks>
	public class RTHandle
	{
		#region Inner Variable(s)

		/// <summary>
		/// The type of handle.
		/// </summary>
		RTHandleType m_handleType;

		/// <summary>
		/// The size of the memory the handle points to.
		/// </summary>
		int m_size;

		/// <summary>
		/// The virtual address of where this handle points to.
		/// </summary>
		IntPtr m_virtualAddress;

		#endregion

		#region Constructor(s) / Destructor(s)

		/// <summary>
		/// Constructor of this class. Initialized the member variables of this class.
		/// </summary>
		/// <param name="size">The size of the memory the handle points to.</param>
		/// <param name="handleType">The type of memory.</param>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the an error occurs while
		/// performing the memory operation.</exception>
		/// <exception cref="System.ArgumentException">Thrown when the <paramref name="size"/> parameter 
		/// is less than or equal to zero.</exception>
		private RTHandle(int size, RTHandleType handleType)
		{
			// Zero and negative sizes are rejected before any allocation is attempted.
			if (size <= 0)
			{
				throw new ArgumentException();
			}

			m_handleType = handleType;
			m_size = size;

			// A type value outside the three cases leaves the address at IntPtr.Zero, so
			// IsAllocated reports false.
			switch (m_handleType)
			{
				case RTHandleType.Local:
					m_virtualAddress = RTMarshal.AllocHLocal(m_size);
					break;

				case RTHandleType.Contiguous:
					m_virtualAddress = RTMarshal.AllocHContiguous(m_size);
					break;

				case RTHandleType.Locked:
					m_virtualAddress = RTMarshal.AllocHLocked(m_size);
					break;
			}
		}

		#endregion

		#region Method(s)



		/// <summary>
		/// Creates a handle of the specified size in local memory.
		/// </summary>
		/// <param name="size">The size, in bytes, to allocate for the array.</param>
		/// <param name="handleType">The type of handle to create.</param>
		/// <returns>An object of this class representing a handle in local memory.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the an error occurs while
		/// performing the memory operation.</exception>
		/// <exception cref="System.ArgumentException">Thrown when the <paramref name="size"/> parameter 
		/// is less than or equal to zero.</exception>
		public static RTHandle Alloc(int size, RTHandleType handleType)
		{
			// All creation goes through here because the constructor is private.
			return new RTHandle(size, handleType);
		}

		/// <summary>
		/// Frees the handle from memory.
		/// </summary>
		/// <remarks>
		/// Calling this method when the handle has not been allocated will result in a NULL
		/// pointer exception.
		/// </remarks>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when the an error occurs while
		/// performing the memory operation.</exception>
		public void Free()
		{
			// The free routine must match the allocator the constructor used; the stored
			// m_handleType selects it.
			switch (m_handleType)
			{
				case RTHandleType.Local:
					RTMarshal.FreeHLocal(m_virtualAddress);
					break;

				case RTHandleType.Contiguous:
					RTMarshal.FreeHContiguous(m_virtualAddress);
					break;

				case RTHandleType.Locked:
					RTMarshal.FreeHLocked(m_virtualAddress);
					break;
			}

			// Cleared after freeing so IsAllocated turns false.
			m_virtualAddress = IntPtr.Zero;
		}

		/// <summary>
		/// Returns a pointer to the address that this handle points to.
		/// </summary>
		/// <returns>The virtual address of the handle.</returns>
		/// <exception cref="System.ComponentModel.Win32Exception">Thrown when an error occurs while
		/// performing the memory operation.</exception>
		public IntPtr GetVirtualAddress()
		{
			// make a copy of this first
			return new IntPtr(m_virtualAddress.ToInt64());
		}

		#endregion

		#region Property(ies)

		/// <summary>
		/// The validity of this object.
		/// </summary>
		/// <remarks>This variable is published for initialization debugging, it should be true under most conditions.</remarks> 
		public bool IsAllocated
		{
			get
			{
				// Only tests for a non-zero address; the native allocator is not consulted.
				return (m_virtualAddress != IntPtr.Zero);
			}
		}

		#endregion
	}
}
