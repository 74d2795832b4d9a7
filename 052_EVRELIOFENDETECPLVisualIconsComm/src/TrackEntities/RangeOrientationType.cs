namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.TrackEntities
{
    public enum RangeOrientationType
    {
        MinOnLeft = 1,
        MaxOnLeft
    }
}
