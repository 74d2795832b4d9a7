namespace App.Shell
{
    /// <summary>
    /// Names and limits of the designer shell: its component file name (language file, ribbon data),
    /// its log category, help topics and the input lengths of its text boxes.
    /// </summary>
    public static class ResourceIds
    {
        public const string gf = "ScreenStudio.xml";
        public const string OBJECT_SCREEN_STUDIO = "ScreenStudio";
        public const string PROJECT_CREATION = "Project_Creation";
        public const string PROJECT_DELETION = "Project_Deletion";
        public const int PIXEL_WIDTH_MAXLENGTH = 4;
        public const int PIXEL_HEIGHT_MAXLENGTH = 4;
        public const int PROJECT_WIDTH_MAXLENGTH = 5;
        public const int PROJECT_HEIGHT_MAXLENGTH = 5;
        public const int zoomComboBoxMaxLength = 4;
    }
}
