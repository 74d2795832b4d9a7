namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// appSettings keys of the project name and description lengths.
    /// </summary>
    public static class PlatformConstants
    {
        public const string PROJECT_NAME_MAXLENGTH = "ProjectNameMaxLength";
        public const string PROJECT_DESCRIPTION_MAXLENGTH = "ProjectDescriptionMaxLength";
    }
}
