using System.IO;

namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Image folders of the compiled screens that run-mode galneras read from.
    /// </summary>
    public static class GalneraHelperManager
    {
        public static string GetfieldsetImageFolderPath()
        {
            return Path.Combine(ExecutorFilePathBuilder.CompiledScreensFolderFullPath, "FieldSetImages");
        }

        public static string GetGraphImagesFolderPath()
        {
            return Path.Combine(ExecutorFilePathBuilder.CompiledScreensFolderFullPath, "GraphImages");
        }
    }
}
