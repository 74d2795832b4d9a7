namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ImageSizeType
    {
        Large,
        ExtraLarge,

        // Other spellings callers use: actual size, or stretched to the galnera
        ShowActualSize = Large, Absolute = Large, NONE = Large, EMF = Large,
        Stretch = ExtraLarge, Stretched = ExtraLarge, StretchedToFill = ExtraLarge, ImageStretch = ExtraLarge, Fit = ExtraLarge, BestFit = ExtraLarge
    }
}
