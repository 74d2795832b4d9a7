namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum BgGroupBoxStatus
    {
        True,
        False
    }
}
