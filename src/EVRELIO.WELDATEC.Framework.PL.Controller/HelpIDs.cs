namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Help topic keys of the security windows.
    /// </summary>
    public static class HelpIDs
    {
        public const string FrameworkUsersSessionsList = "FrameworkUsersSessionsList";
        public const string UserWindowAddUser = "UserWindowAddUser";
    }
}
