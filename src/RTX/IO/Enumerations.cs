/*
 * Defines bit masks and codes for reading PCI configuration fields, plus the bus, bus data and
 * caching selectors that RTBus and RTMappedMemory pass to native calls. The PCI values are masks
 * over raw register values. The selector enums reach native code as their int values, so
 * renumbering them changes what the native side receives.
 */
namespace RTX.IO
{
	using System;

	/// <summary>
	/// This enumeration contains the base addresses of a bus.
	/// <see>http://www.ddj.com/windows/184415223;jsessionid=BPJ1HC25FCP05QSNDLRSKH0CJUNN2JVN?pgno=3</see>
	/// </summary>
	public enum PCIBaseAddress : uint
	{
		/// <summary>
		/// This bit is set if the register is memory mapped.
		/// </summary>
		IOSpace = 0x01,

		/// <summary>
		/// This bit determines the allocation type (Bits 10-12).
		/// </summary>
		MemoryTypeMask = 0x06,

		/// <summary>
		/// The memory is pre-fetched if this bit is set.
		/// </summary>
		MemoryPrefetchable = 0x08,
	}

	/// <summary>
	/// This enumeration contains the header types of a 
	/// </summary>
	public enum PCIHeaderType : byte
	{
		/// <summary>
		/// 0x00 and 0x01 are base header types, and 0x80 is an extra bit set on top of them, so
		/// 0x81 is a multi-function bridge; the base type is read after clearing 0x80.
		/// </summary>
		Device = 0x00,

		Bridge = 0x01,

		/// <summary>
		/// Additional value for multi-function device.
		/// </summary>
		Multifunction = 0x80,
	}

	/// <summary>
	/// This enumeration contains the status of a 
	/// </summary>
	[Flags]
	public enum PCIStatus : ushort
	{
		FastBackToBack = 0x0080,

		DataPartiyDetected = 0x0100,

		/// <summary>
		/// 0x600 spans two bits, 0x200 and 0x400, so DevSel is a two-bit field: mask with it and
		/// compare the result instead of testing it as a single flag.
		/// </summary>
		DevSel = 0x600,

		SignaledTargetAbort = 0x0800,

		ReceivedTargetAbort = 0x1000,

		ReceivedMasterAbort = 0x2000,

		SignaledSystemError = 0x4000,

		DetectedParityError = 0x8000
	}

	
	/// <summary>
	/// This enumeration contains the command state of a PCI device.
	/// </summary>
	/// <see>http://www.ddj.com/windows/184415223;jsessionid=BPJ1HC25FCP05QSNDLRSKH0CJUNN2JVN?pgno=3</see>
	[Flags]
	public enum PCICommand : ushort
	{
		/// <summary>
		/// Device can drive IRQ11 when I/O space is accessed.
		/// </summary>
		EnableIOSpace = 0x0001,

		/// <summary>
		/// Device can drive IRQ11 when memory space is accessed.
		/// </summary>
		EnableMemorySpace = 0x0002,

		/// <summary>
		/// Enable bus master capability of the device.
		/// </summary>
		EnableBusMaster = 0x0004,

		/// <summary>
		/// Enable PCI cycles.
		/// </summary>
		EnableSpecialCycles = 0x0008,

		/// <summary>
		/// Like the other members, a single bit to test by ANDing with the raw command value.
		/// </summary>
		EnableWriteAndValidate = 0x0010,

		///<summary>
		/// Verify that the palette addresses are not snooped. Refer to the <see cref="http://www.ddj.com/windows/184415223;jsessionid=BPJ1HC25FCP05QSNDLRSKH0CJUNN2JVN?pgno=2">PCI Specification</see> for more information.
		/// </summary>
		EnableVGACompatiblePalette = 0x0020,

		/// <summary>
		/// This bit controls the Bridge Controller's response to parity errors. When the bit is set, the bridge controller is enabled to drive PERR#. 
		/// </summary>
		EnableParity = 0x0040,

		/// <summary>
		/// This bit controls address/data stepping. A value of 1 indicates that is enabled.
		/// </summary>
		EnableWaitCycle = 0x0080,

		/// <summary>
		/// This bit controls address/data stepping. A value of 1 indicates that is disabled.
		/// </summary>
		EnableSErr = 0x0100,

		/// <summary>
		/// This bit is used to enable/disable a master to perform fast back-to-back transactions to different targets.
		/// </summary>
		EnableFastBackToBack = 0x0200,
	}

	/// <summary>
	/// This enumerations contains the identifier for the system bus that this memory block
	/// resides on.
	/// </summary>
	public enum BusInterfaceType : int
	{
		/// <summary>
		/// Unknown, might be actually InternalPowerBus
		/// </summary>
		Undefined = -1,

		/// <summary>
		/// Numbered upward from 0 and passed to RtTranslateBusAddress as these ints; Undefined is
		/// -1.
		/// </summary>
		Internal = 0,

		ISA = 1,

		EISA = 2,

		MicroChannel = 3,

		TurboChannel = 4,

		PCI = 5,

		VME = 6,

		NuBus = 7,

		PCMCIA = 8,

		CBus = 9,

		MPI = 10,

		MPSA = 11,

		ProcessorInternal = 12,

		InternalPower = 13,

		PNPISA = 14
	}

	/// <summary>
	///  This enumeration contains the available RTSS 
	/// </summary>
	public enum BusDataType : int
	{
		/// <summary>
		/// Passed by value to RtGetBusDataByOffset and RtSetBusDataByOffset through RTBus;
		/// PCIConfiguration is 4.
		/// </summary>
		Undefined = -1,

		Cmos = 0,

		EisaConfiguration = 1,

		Pos = 2,

		CbusConfiguration = 3,

		PCIConfiguration = 4,

		VMEConfiguration = 5,

		NuBusConfiguration = 6,

		PCMCIAConfiguration = 7,

		MPIConfiguration = 8,

		MPSAConfiguration = 9,

		PNPISAConfiguration = 10,
	}

	/// <summary>
	/// Passed to RtMapMemory by RTMappedMemory's constructor and kept there as CacheType.
	/// </summary>
	public enum MemoryCachingType : int
	{
		/// <summary>
		/// Use this to map the memory as uncached.
		/// </summary>
		NonCached = 0,

		/// <summary>
		/// Use this to map the memory as cached.
		/// </summary>
		Cached = 1,

		/// <summary>
		/// Use this to map the memory as write combined.
		/// </summary>
		WriteCombined = 2
	}
}
