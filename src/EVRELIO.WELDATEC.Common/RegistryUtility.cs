using System;
using Microsoft.Win32;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Application state kept in the current user's registry key of the application, named after the
    /// application's domain (the program's file name).
    /// </summary>
    public static class RegistryUtility
    {
        private static string ApplicationKey
        {
            get { return @"Software\" + AppDomain.CurrentDomain.FriendlyName; }
        }

        /// <summary>
        /// The close status kept under the application's key; Normal when none is kept.
        /// </summary>
        public static ApplicationExitStatus GetApplicationCloseStatus()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ApplicationKey))
            {
                object status = key == null ? null : key.GetValue("ApplicationCloseStatus");
                return status != null && status.ToString() == ApplicationExitStatus.Abnormal.ToString() ? ApplicationExitStatus.Abnormal : ApplicationExitStatus.Normal;
            }
        }

        /// <summary>
        /// Keeps the close status under the application's key: Abnormal while a run lasts, Normal once it has closed normally.
        /// </summary>
        public static void SetApplicationCloseStatus(ApplicationExitStatus status)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ApplicationKey))
            {
                key.SetValue("ApplicationCloseStatus", status.ToString());
            }
        }
    }
}
