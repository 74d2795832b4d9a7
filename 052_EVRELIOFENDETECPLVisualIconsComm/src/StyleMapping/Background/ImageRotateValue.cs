namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ImageRotateValue
    {
        True,
        False
    }
}
