/*
 * Selects the clock that RtssEnvironment's clock calls read or set.
 */
namespace RTX.Threading
{
	/// <summary>
	/// The timer object used for event signalling.
	/// </summary>
	public enum Clock : int
	{
		/// <summary>
		/// Use this to specifiy the standard system clock.
		/// </summary>
		System = 0x01,

		/// <summary>
		/// Numbered on from System: RealTimeHAL is 2, Clock3 is 3, Clock4 is 4.
		/// </summary>
		RealTimeHAL,

		Clock3,

		Clock4,

		Fastest = 0xFFFF
	}
}
