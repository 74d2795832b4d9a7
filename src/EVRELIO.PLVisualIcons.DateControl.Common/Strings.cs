using EVRELIO.FENDETEC.PLVisualIcons.CommonControls;

namespace EVRELIO.PLVisualIcons.DateControl.Common
{
    /// <summary>
    /// The date's background chooser text (locale key) and the property names it raises.
    /// </summary>
    public static class Strings
    {
        public const string Text = Constants.LocaleKeys.BACKGROUND_IMAGE_CHOOSER_DEFAULT_TEXT;
        public const string BorderMappingEntityNotification = "BorderMappingEntity";
        public const string BackgroundMappingEntityNotification = "BackgroundMappingEntity";
        public const string FontMappingEntityNotification = "FontMappingEntity";
        public const string DateVariableMapping = "DateVariableMappingEntity";
    }
}
