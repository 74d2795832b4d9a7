using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace App.Shell
{
    /// <summary>
    /// The designer's start: readies the platform the main window relies on (diagnostic log, language
    /// saved with the projects, language file, help, security subsystem, licence), then creates and shows
    /// the main window and, once it is loaded, runs what it offers at start. The run is marked under the
    /// close status the next start reads (ShowUnexpectedCloseMessage) and marked ended when it closes normally.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            DiagnosticLogger.LoggerConfigurationFile = WELDATECApplicationSettings.GetWELDATECDiagnosticLogConfigFilePath();
            ProjectManager.Instance.LoadProjectConfiguration();
            if (!string.IsNullOrEmpty(ProjectManager.Instance.ProjectConfiguration.CurrentCulture))
            {
                WELDATECApplicationSettings.CurrentCulture = ProjectManager.Instance.ProjectConfiguration.CurrentCulture;
            }
            Thread.CurrentThread.CurrentCulture = new CultureInfo(WELDATECApplicationSettings.CurrentCulture);
            LocalizationManager.ResourceFile = WELDATECApplicationSettings.GetPLLanguageFile(ResourceIds.gf);
            WELDATECHelpProvider.Initialize();
            SecurityManager.Instance.UpdateSecurityInformation();
            // The stored licence counts only with keys that pass its check; without one the product runs as Trial.
            PlatformDiagnosticLogger.Instance.Logger.Info(ResourceIds.OBJECT_SCREEN_STUDIO, "Product version: " + LicenseManager.Instance.ProductVersion);

            // The service executors download compiled projects from (closed again by MainWindow2.CloseServices),
            // at the address the settings give and the project port.
            ProjectDownloadWSHCommunicationHandler.Instance.WHSIPAddress = ConfigurationManager.AppSettings["ProjectHostAddress"];
            ProjectDownloadWSHCommunicationHandler.Instance.WHSPortNumber = PortManager.GetInstance().GetPort().ToString(CultureInfo.InvariantCulture);
            ProjectDownloadWSHCommunicationHandler.Instance.OpenWebServiceHostForProjectDownload();

            var application = new Application();
            // Font size and family of the ribbon buttons, looked up by their hidden keys.
            application.Resources["-347652360"] = 12.0;
            application.Resources["-347652462"] = new FontFamily("Segoe UI");
            var window = new MainWindow2();
            application.MainWindow = window;
            window.InitializeWindow(true);
            window.Loaded += (sender, e) =>
            {
                window.ShowUnexpectedCloseMessage();
                RegistryUtility.SetApplicationCloseStatus(ApplicationExitStatus.Abnormal);
                window.AutoStartProject();
            };
            application.Run(window);
            RegistryUtility.SetApplicationCloseStatus(ApplicationExitStatus.Normal);
        }
    }
}
