namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// File names, extensions and settings keys of the released-project package.
    /// DATE_TIME_FORMAT is the package's own extension: an existing package of that name is unpacked and added to.
    /// </summary>
    public static class WeldaTecConstants
    {
        public const string PATH_LENGTH_LIMIT = "MaxPathLength";
        public const string PROJECT_CONFIG_EXtNSION = ".xml";
        public const string DATE_TIME_FORMAT = WeldaTecDefaultValues.PROJECT_FILES_EXTN;
        public const string COMPILED = "COMPILED";
        public const string SOURCE_INFO_XML = "SourceInfo.json";
        public const string IMPORT_RELEASE_PROJECT = "IMPORT_RELEASE_PROJECT";
    }
}
