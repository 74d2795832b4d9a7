using System.Reflection;
using Microsoft.Win32;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Application state kept in the current user's registry key of the application.
    /// </summary>
    public static class RegistryUtility
    {
        /// <summary>
        /// The close status kept under the application's key; Normal when none is kept.
        /// </summary>
        public static ApplicationExitStatus GetApplicationCloseStatus()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + Assembly.GetEntryAssembly().GetName().Name))
            {
                object status = key == null ? null : key.GetValue("ApplicationCloseStatus");
                return status != null && status.ToString() == ApplicationExitStatus.Abnormal.ToString() ? ApplicationExitStatus.Abnormal : ApplicationExitStatus.Normal;
            }
        }
    }
}
