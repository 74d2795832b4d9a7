namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillBoxStatus
    {
        True, False, NoImage, OnlyImage
    }
}
