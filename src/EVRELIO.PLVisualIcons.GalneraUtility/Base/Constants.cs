namespace EVRELIO.PLVisualIcons.GalneraUtility.Base
{
    /// <summary>
    /// Keys the galnera editors look up in the language file.
    /// </summary>
    public static class Constants
    {
        public static class PreDefinedData_Temp
        {
            public const string KeyError = "KeyError";
        }
    }
}
