// Example: the security dialogs (040) opened in turn, as a caller opens them. The security subsystem
// is set up from the designer's shipped data (src/App.Shell's Config, Languages, Security, Images and
// App.config, copied to the output) with the calls App.Shell.Program makes. WPF: runs on Windows.
using System;
using System.Windows;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Security;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace SecurityExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // As App.Shell.Program: the log the windows write their errors to, the language file of
            // their texts (the shell's ScreenStudio.xml), the help topics of F1, the security subsystem.
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            DiagnosticLogger.LoggerConfigurationFile = WELDATECApplicationSettings.GetWELDATECDiagnosticLogConfigFilePath();
            LocalizationManager.ResourceFile = WELDATECApplicationSettings.GetPLLanguageFile("ScreenStudio.xml");
            WELDATECHelpProvider.Initialize();
            SecurityManager.Instance.UpdateSecurityInformation();

            // The windows' messages go to Application.Current.MainWindow: an application is needed,
            // and closing one dialog must not shut it down before the next.
            new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            if (!LogIn())
            {
                return;
            }

            // A new group and a new user: each window saves on OK and has no result to act on.
            new GroupWindow().ShowDialog();
            new UserWindow().ShowDialog();
            new UsersSessionsList().ShowDialog();

            Window export = new ImportExportWindow(true, LocalizationManager.GetString("EXPORT_USER_WINDOW_TITLE"));
            export.Title = LocalizationManager.GetString("EXPORT_USER_WINDOW_TITLE_TEXT");
            export.ShowDialog();

            // An import replaces the users and groups: as the shell does, log in again after it.
            Window import = new ImportExportWindow(false, LocalizationManager.GetString("IMPORT_USER_WINDOW_TITLE"));
            import.Title = LocalizationManager.GetString("IMPORT_USER_WINDOW_TITLE_TEXT");
            if (import.ShowDialog() == true && !LogIn())
            {
                return;
            }

            new ChangePasswordWindow().ShowDialog();
        }

        /// <summary>
        /// As the shell's login flow: logs the present user out and shows the login window; only a
        /// true result is a log-in (of a user with privileges).
        /// </summary>
        private static bool LogIn()
        {
            SecurityManager.Instance.Logout();
            return new LoginWindow().ShowDialog() == true;
        }
    }
}
