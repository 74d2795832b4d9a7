namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Names and file filter the galnera background settings compare with.
    /// </summary>
    public static class GalneraConstantString
    {
        public const string DEFAULT_FOLDER_FILE_PATH = "Resources";
        public const string NO_BACKGROUND_IMAGE_SET_STRING_VALUE_PLACEHOLDER = "DefaultImage.png";
        public const string IMAGE_FILTER_FILE_SELECTION_DIALOG = "Image files|*.png;*.jpg;*.gif;*.bmp";
    }

    /// <summary>
    /// Galnera codes whose background settings differ.
    /// </summary>
    public enum GalneraIdentificationCode
    {
        SolidTrafficLight = 103,
        AnimationDataCount = 104,
        FalseColour = 201,
        IncreaseSymbol = 305,
        DecreaseSymbol = 306
    }

    /// <summary>
    /// Localization keys of the image checks.
    /// </summary>
    public static class StringLiterals
    {
        public const string TitleInvalidImage = "TitleInvalidImage";
        public const string ImageExceedsMaxDimension = "ImageExceedsMaxDimension";
        public const string ImageExceedsproportionalMaxDimension = "ImageExceedsproportionalMaxDimension";
    }
}
