using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Facts about the running application's processes.
    /// </summary>
    public static class WELDATECApplication
    {
        /// <summary>
        /// Whether a process other than this one runs the program file at the given path (matched by
        /// its process name, the file name without extension).
        /// </summary>
        public static bool IsApplicationRunning(string applicationPath)
        {
            int currentId = Process.GetCurrentProcess().Id;
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(applicationPath)).Any(p => p.Id != currentId);
        }
    }
}
