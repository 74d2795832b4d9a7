namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum BackgroundImageSource
    {
        Style,
        Trigger
    }
}
