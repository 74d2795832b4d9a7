namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillType
    {
        NoFill = 0,
        Image = 1,
        Color = 2,

        // Other spellings callers use for the same three fills
        None = NoFill, NONE = NoFill, TransparentFill = NoFill, TransparentNoBorder = NoFill, TransparentWithBorder = NoFill,
        ImageFill = Image, Picture = Image, PictureFill = Image, PictureAndTexture = Image, USEIMAGE = Image, ImageBackground = Image, SvgMaskImageBackground = Image, Background = Image,
        Solid = Color, SolidColor = Color, SolidColorFill = Color, PLAINCOLOR = Color, Gradient = Color, MultiColorGradient = Color, WELDATECColor = Color, UserDefined = Color, SaturationBlinking = Color, TransparentBlinking = Color
    }
}
