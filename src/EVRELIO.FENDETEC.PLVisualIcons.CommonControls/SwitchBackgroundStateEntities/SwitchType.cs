namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.SwitchBackgroundStateEntities
{
    public enum SwitchType
    {
        /// <summary>
        /// Latched will become true when mouse is pressed and wont become false even if mouse is released.
        /// and only reverses on double mouse press
        /// </summary>
        Latch,

        /// <summary>
        /// Instant will become true when mouse is pressed and become false when mouse is released.
        /// </summary>
        Instant,

        // Other spellings callers use
        TypeOne = Instant,
        TypeTwo = Latch
    }
}
