/*
 * Gives the clock's background chooser texts. All three constants resolve to the same locale key,
 * so changing that key changes every one of them.
 */
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;

namespace EVRELIO.PLVisualIcons.ClockControl.Common
{
    /// <summary>
    /// Default texts of the clock's background chooser (locale keys).
    /// </summary>
    public static class DefaultValues
    {
        public const string DefaultTouchTitle_StrType = Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT;
        public const string Default_DefaultTextBlockText = Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT;
    }

    public static class DefaultTouchConstants
    {
        public const string defaultTouchbackgroundText = Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT;
    }
}
