using System.IO;
using System.IO.Compression;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager
{
    /// <summary>
    /// Packs a staging folder of exported projects into the package file beside it
    /// (folder name + PackageExtension), replacing an older package.
    /// </summary>
    public class SyncProjectManager
    {
        public const string PackageExtension = ".fmip";

        public SyncProjectManager(string folder, bool pack)
        {
            if (pack)
            {
                string package = folder.TrimEnd(Path.DirectorySeparatorChar) + PackageExtension;
                if (File.Exists(package))
                {
                    File.Delete(package);
                }
                ZipFile.CreateFromDirectory(folder, package);
            }
        }
    }
}
