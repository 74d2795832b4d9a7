namespace RTX.Runtime.InteropServices
{
    /// <summary>
    /// Specifies the type of memory to be allocated using the Marshal.AllocHandle method. 
    /// </summary> 
    public enum RTHandleType
    {
		/// <summary>
		/// Allocates non-locked, contiguous memory. This memory type assures that the memory block will reside in
		/// contiguous host memory between calls to RtAllocateHandle. 
		/// </summary>
        Contiguous = 0, 

		/// <summary>
		/// Locks the memory block into host memory. 
		/// </summary>
        Local = 1, 

		/// <summary>
		/// Locks the memory and prevents the host from touching the physical memory.
		/// </summary>
        Locked = 2 
    }
}
