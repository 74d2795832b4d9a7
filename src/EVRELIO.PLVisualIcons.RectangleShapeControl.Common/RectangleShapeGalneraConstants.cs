namespace EVRELIO.PLVisualIcons.RectangleShapeControl.Common
{
    /// <summary>
    /// Resource keys of the rectangle shape galnera.
    /// </summary>
    public static class RectangleShapeGalneraConstants
    {
        public const string EditModeGalneraTemplateName = "RectangleShapeEditModeTemplate";
    }

    /// <summary>
    /// Help topic keys of the rectangle shape galnera.
    /// </summary>
    public static class RectangleShapeHelpIDs
    {
        public const string RectangleSectionShapeID = "RectangleSectionShapeID";
    }
}
