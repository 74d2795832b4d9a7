namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillType
    {
        NoFill = 0,
        Image = 1,
        Color = 2,

        // The fills the galneras name: each its own value, as the fill lists and their filters tell them apart
        None = 3, NONE, TransparentFill, TransparentNoBorder, TransparentWithBorder,
        ImageFill, Picture, PictureFill, PictureAndTexture, USEIMAGE, ImageBackground, SvgMaskImageBackground, Background,
        Solid, SolidColor, SolidColorFill, PLAINCOLOR, Gradient, MultiColorGradient, WELDATECColor, UserDefined, SaturationBlinking, TransparentBlinking
    }
}
