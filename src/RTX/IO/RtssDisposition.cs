namespace RTX.IO
{
	/// <summary>
	/// Specifies how to return from an interrupt routine.
	/// </summary>
	public enum InterruptDisposition
	{
		/// <summary>
		/// Pass the interrupt to the next 
		/// </summary>
		PassToNextDevice = 0,

		/// <summary>
		/// Dismiss the interrupt 
		/// </summary>
		Dismiss,

		/// <summary>
		/// Queue a DPC so that the Interrupt Thread is run at a later time to process
		/// the Interrupt event.
		/// </summary>
		CallInterruptThread
	}

	/// <summary>
	/// Specifies the mode the interrupt is to be set to.
	/// </summary>
	public enum InterruptMode
	{
		/// <summary>
		/// The interrupt will trigger when the interrupt level goes high 
		/// </summary>
		LevelSensitive = 0,

		/// <summary>
		/// The interrupt will be triggered on a rising edge.
		/// </summary>
		Latched,
	};
}
