/*
 * Static helpers that turn virtual addresses into physical ones, and that allocate and free local,
 * locked and contiguous native memory through the real-time API. Each Alloc method has a matching
 * Free method that calls the corresponding native release.
 */
namespace RTX.Runtime.InteropServices
{
    public static class RTMarshal
    {
        public static uint PhysicalAddressFromVirtualAddress(System.IntPtr virtualAddress)
        {
            ulong v = (ulong)virtualAddress.ToInt64();
            return (uint)NativeMethods.RtGetPhysicalAddress(ref v);
        }

        public static uint PhysicalAddressFromVirtualAddress(uint virtualAddress)
        {
            // The address is widened to ulong for the by-reference native call, and the result is
            // cut to its low 32 bits.
            ulong v = virtualAddress;
            return (uint)NativeMethods.RtGetPhysicalAddress(ref v);
        }

        public static System.IntPtr AllocHLocal(int size)
        {
            // Only local allocation rejects a size of zero or less; the locked and contiguous
            // allocators pass the size on without checks.
            if (size <= 0)
            {
                throw new System.ArgumentException();
            }
            return NativeMethods.RtAllocateLocalMemory(size);
        }

        public static void FreeHLocal(System.IntPtr hlocal)
        {
            // All three Free methods throw ArgumentException for a zero pointer instead of calling
            // native code.
            if (hlocal == System.IntPtr.Zero)
            {

                throw new System.ArgumentException();
            }
            NativeMethods.RtFreeLocalMemory(hlocal);
        }

        public static System.IntPtr AllocHLocked(int size)
        {
            return NativeMethods.RtAllocateLockedMemory(size);
        }

        public static void FreeHLocked(System.IntPtr hlocked)
        {
            if (hlocked == System.IntPtr.Zero)
            {

                throw new System.ArgumentException();
            }
            NativeMethods.RtFreeLockedMemory(hlocked);
        }

        public static System.IntPtr AllocHContiguous(int size)
        {
            // The contiguous allocator always gets 0xFFFFFFFF as its second argument.
            return NativeMethods.RtAllocateContiguousMemory(size, 0xFFFFFFFF);
        }

        public static void FreeHContiguous(System.IntPtr hcontiguous)
        {
            if (hcontiguous == System.IntPtr.Zero)
            {

                throw new System.ArgumentException();
            }
            NativeMethods.RtFreeContiguousMemory(hcontiguous);
        }


    }
} // RTX.Runtime.InteropServices
