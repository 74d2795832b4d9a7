using System;
using System.Configuration;
using System.IO;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Folder and file layout of the application. Every path is built under RootFolder, which
    /// comes from the appSettings key "DataRootFolder" or, without it, the application folder.
    /// </summary>
    public static class WELDATECApplicationSettings
    {
        private static string _rootFolder;

        private static string _currentCulture;

        /// <summary>
        /// Gets or sets the folder that holds every file of the application.
        /// </summary>
        public static string RootFolder
        {
            get
            {
                if (_rootFolder == null)
                {
                    _rootFolder = ConfigurationManager.AppSettings["DataRootFolder"];
                    if (string.IsNullOrEmpty(_rootFolder))
                    {
                        _rootFolder = AppDomain.CurrentDomain.BaseDirectory;
                    }
                }
                return _rootFolder;
            }
            set { _rootFolder = value; }
        }

        /// <summary>
        /// Gets or sets the culture name of the user interface language.
        /// </summary>
        public static string CurrentCulture
        {
            get { return _currentCulture ?? (_currentCulture = ConfigurationManager.AppSettings["CurrentCulture"] ?? "en-US"); }
            set { _currentCulture = value; }
        }

        public static string DiagnosticLoggingPath
        {
            get { return Path.Combine(RootFolder, "Logs"); }
        }

        public static string HelpFileNameWithoutExt
        {
            get { return ConfigurationManager.AppSettings["HelpFileNameWithoutExt"] ?? "Help"; }
        }

        public static string HelpFileTopicsName
        {
            get { return "HelpTopics.xml"; }
        }

        public static string IfFaceHelpFileTopicsName
        {
            get { return "IfFaceHelpTopics.xml"; }
        }

        public static string GetPLConfigFilePath(string componentName, string fileName)
        {
            return Path.Combine(RootFolder, "Config", componentName, fileName);
        }

        public static string GetPLImageFilePath(string folderName, string fileName)
        {
            return Path.Combine(RootFolder, "Images", folderName, fileName);
        }

        public static string GetFileNotFoundImagePath()
        {
            return GetPLImageFilePath("Common", "FileNotFound.png");
        }

        public static string GetPLAssemblyPath(string componentName)
        {
            return Path.Combine(RootFolder, componentName + ".exe");
        }

        public static string GetPLLanguageFile(string fileName)
        {
            return Path.Combine(RootFolder, "Languages", CurrentCulture, fileName);
        }

        public static string GetWELDATECDiagnosticLogConfigFilePath()
        {
            return Path.Combine(RootFolder, "Config", "DiagnosticLogger.xml");
        }

        public static string GetPLHelpFilePath(string helpName)
        {
            return Path.Combine(RootFolder, "Help", CurrentCulture, helpName + ".chm");
        }

        public static string GetPLEnglishHelpFilePath(string helpName)
        {
            return Path.Combine(RootFolder, "Help", "en-US", helpName + ".chm");
        }

        public static string GetPLIfFaceHelpFilePath(string helpName)
        {
            return Path.Combine(RootFolder, "Help", CurrentCulture, helpName + "IfFace.chm");
        }

        public static string GetPLEnglishIfFaceHelpFilePath(string helpName)
        {
            return Path.Combine(RootFolder, "Help", "en-US", helpName + "IfFace.chm");
        }

        public static string GetUserSessionBinFileName()
        {
            return Path.Combine(RootFolder, "Security", "UsersSessions.bin");
        }

        public static string GetSecurityConfigurationBinFileName()
        {
            return Path.Combine(RootFolder, "Security", "SecurityConfiguration.bin");
        }

        public static string GetThemeDataFolderPath()
        {
            return Path.Combine(RootFolder, "Themes");
        }

        public static string GetProjectBaseFolderPath()
        {
            return Path.Combine(RootFolder, "Projects");
        }

        public static string GetCommonProjectConfigFileName()
        {
            return Path.Combine(GetProjectBaseFolderPath(), "ProjectsConfiguration.xml");
        }

        public static string GetProjectScreensFolderPath(string projectId)
        {
            return Path.Combine(GetProjectBaseFolderPath(), projectId, "Screens");
        }

        public static string GetProjectCompiledScreensFolderPath(string projectId)
        {
            return Path.Combine(GetProjectBaseFolderPath(), projectId, "CompiledScreens");
        }

        public static string GetCommonScreenConfigFileName(string projectId)
        {
            return Path.Combine(GetProjectScreensFolderPath(projectId), "ScreensConfiguration.xml");
        }

        public static string GetMessageCollectionFileName(string projectId)
        {
            return Path.Combine(GetProjectBaseFolderPath(), projectId, "MessageCollection.xml");
        }

        private static string GetVariablesFileName(string projectId, string setName)
        {
            return Path.Combine(GetProjectBaseFolderPath(), projectId, "Variables", setName + ".xml");
        }

        private static string GetBLVariablesFileName(string projectId, string setName)
        {
            return Path.Combine(GetProjectBaseFolderPath(), projectId, "Variables", setName + "_BL.xml");
        }

        public static string GetTPINVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "TP_IN"); }
        public static string GetBLTPINVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "TP_IN"); }
        public static string GetTPINTVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "TP_INT"); }
        public static string GetBLTPINTVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "TP_INT"); }
        public static string GetTPDECIMALVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "TP_DECIMAL"); }
        public static string GetBLTPDECIMALVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "TP_DECIMAL"); }
        public static string GetTPBARCODEVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "TP_BARCODE"); }
        public static string GetBLTPBARCODEVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "TP_BARCODE"); }
        public static string GetTPTIMEDATEVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "TP_TIME_DATE"); }
        public static string GetBLTPTIMEDATEVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "TP_TIME_DATE"); }
        public static string GetSioINPUTVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_INPUT"); }
        public static string GetBLSioINPUTVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_INPUT"); }
        public static string GetSioOUTPUTVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_OUTPUT"); }
        public static string GetBLSioOUTPUTVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_OUTPUT"); }
        public static string GetSioETHERVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_ETHER"); }
        public static string GetBLSioETHERVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_ETHER"); }
        public static string GetSioFLAGVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_FLAG"); }
        public static string GetBLSioFLAGVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_FLAG"); }
        public static string GetSioTIMERVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_TIMER"); }
        public static string GetBLSioTIMERVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_TIMER"); }
        public static string GetSioCOUNTERVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_COUNTER"); }
        public static string GetBLSioCOUNTERVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_COUNTER"); }
        public static string GetSioSERIALVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_SERIAL"); }
        public static string GetBLSioSERIALVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_SERIAL"); }
        public static string GetSioBARCODEVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_BARCODE"); }
        public static string GetBLSioBARCODEVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_BARCODE"); }
        public static string GetSioBARCODELOGVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_BARCODELOG"); }
        public static string GetBLSioBARCODELOGVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_BARCODELOG"); }
        public static string GetSioTIMEDATEVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_TIME_DATE"); }
        public static string GetBLSioTIMEDATEVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_TIME_DATE"); }
        public static string GetSioBARCODEMASTERVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_BARCODE_MASTER"); }
        public static string GetBLSioBARCODEMASTERVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_BARCODE_MASTER"); }
        public static string GetSioMATCHNOVariablesFileName(string projectId) { return GetVariablesFileName(projectId, "Sio_MATCH_NO"); }
        public static string GetBLSioMATCHNOVariablesFileName(string projectId) { return GetBLVariablesFileName(projectId, "Sio_MATCH_NO"); }
    }
}
