namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec.Properties
{
    /// <summary>
    /// Resources of the input box: the file name of the default watermark background image.
    /// </summary>
    internal static class Resources
    {
        internal const string DefaultWatermark_PNG = "DefaultWatermark.png";
    }
}
