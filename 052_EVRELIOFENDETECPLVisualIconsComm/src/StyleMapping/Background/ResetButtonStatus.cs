namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ResetButtonStatus
    {
        True, False
    }
}
