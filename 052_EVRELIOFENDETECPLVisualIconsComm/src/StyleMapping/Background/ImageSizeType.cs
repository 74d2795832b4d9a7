namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ImageSizeType
    {
        Large,
        ExtraLarge
    }
}
