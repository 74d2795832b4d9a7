namespace EVRELIO.PLVisualIcons.ScreenJumper.Constants
{
    /// <summary>
    /// Localization keys of the screen jumper texts.
    /// </summary>
    public static class Resources
    {
        public const string ScreenJumper_Caption = "ScreenJumper_Caption";
        public const string ScreenJumper_VarMappingHeader = "ScreenJumper_VarMappingHeader";
    }
}
