namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Localization keys of the released-project package window; each key is its own name.
    /// </summary>
    public static class WELDATECApplicationConstants
    {
        public const string AccessConfig = "AccessConfig";
        public const string ConfigRestored = "ConfigRestored";
        public const string ErrInBlockingOpProj = "ErrInBlockingOpProj";
        public const string ErrorFileSystem = "ErrorFileSystem";
        public const string ExpProjRepError = "ExpProjRepError";
        public const string ImpProjExistsError = "ImpProjExistsError";
        public const string ImpStatus = "ImpStatus";
        public const string InvalidFormat = "InvalidFormat";
        public const string PlzConvProjName = "PlzConvProjName";
        public const string ProjNameLenErr = "ProjNameLenErr";
        public const string ProjRepError = "ProjRepError";
    }
}
