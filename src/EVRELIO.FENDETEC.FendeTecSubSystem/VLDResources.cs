namespace EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager
{
    /// <summary>
    /// Names of the project package: its projects configuration file and the package file SyncProjectManager writes.
    /// </summary>
    public static class VLDResources
    {
        public const string ProjectConfigFile = ".xml";
        public const string LockFileExtention = SyncProjectManager.PackageExtension;
    }
}
