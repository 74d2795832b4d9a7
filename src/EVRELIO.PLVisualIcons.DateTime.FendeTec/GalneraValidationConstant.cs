namespace EVRELIO.PLVisualIcons.DateTime.FendeTec
{
    /// <summary>
    /// Locale key of the docked configuration pane's title (the key the other kinds use).
    /// </summary>
    public static class GalneraValidationConstant
    {
        public const string GALNERA_TITLE = "StyleTabNameString";
    }
}
