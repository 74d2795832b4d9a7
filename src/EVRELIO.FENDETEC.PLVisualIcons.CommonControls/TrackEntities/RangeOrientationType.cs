/*
 * Which end holds the minimum; MinOnLeft is 1, MaxOnLeft follows as 2.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TrackEntities
{
    public enum RangeOrientationType
    {
        MinOnLeft = 1,
        MaxOnLeft,

        // Other spellings callers use
        Horizontal = MinOnLeft,
        Vertical = MaxOnLeft
    }
}
