namespace EVRELIO.PLVisualIcons.TextControl.Common
{
    /// <summary>
    /// Names of the text galnera's parameter properties, raised on change.
    /// </summary>
    public static class Constants
    {
        public const string BORDER_TAG = "BorderMappingEntity";
        public const string BACKGROUND_TAG = "BackgroundMappingEntity";
        public const string FONT_TAG = "FontMappingEntity";
        public const string TEXTVARIABLE_TAG = "TextVariableMappingEntity";
    }
}
