namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum BackgroundImageSource
    {
        Style,
        Trigger,

        // Other spellings callers use
        None = Style, Default = Style, Custom = Style, External = Style, AICS_SERVER = Style, LOL_logo = Style,

        // the background panel keeps the images of this source apart
        Resources = 2
    }
}
