namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Privileges the program checks for the logged-in user. A security privilege grants the
    /// member whose name is its Name.
    /// </summary>
    public enum Privileges
    {
        SecurityAdministration,
        SetUnsetPassword,
        PingIP,
        AddSymbliDirByAppFont,
        Testing,
        EditingSymbolicMode,
        Dependency_Management,
        Plug_In_Configuration
    }
}
