/*
 * Builds the executor's file paths, each recomputed on every call from
 * WELDATECApplicationSettings.RootFolder so they follow that setting. Every runtime variable class
 * maps to one JSON file named after its ClassType, and the message collection sits beside them.
 * Both live inside the compiled screens folder, which a project download deletes and replaces
 * whole, while the backup and log files sit beside that folder and survive a download. No method
 * here creates a folder or checks that a file exists.
 */
using System.IO;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Files of the executor runtime, all under the "Executor" folder of the application root: the
    /// compiled screens of the project downloaded from the designer, unpacked as the designer compiled
    /// them (a folder per screen, the runtime variable files Variables/&lt;class&gt;.json and the message
    /// collection among them), the backup of the values written from the screens and the log data.
    /// </summary>
    public static class ExecutorFilePathBuilder
    {
        private static string ExecutorFolderFullPath
        {
            get { return Path.Combine(WELDATECApplicationSettings.RootFolder, "Executor"); }
        }

        /// <summary>
        /// Target of NetworkProjectDownload.UnpackCompiledScreenFiles, which deletes this folder
        /// and moves the project's Files/&lt;project id&gt; folder into its place.
        /// </summary>
        public static string CompiledScreensFolderFullPath
        {
            get { return Path.Combine(ExecutorFolderFullPath, "CompiledScreens"); }
        }

        /// <summary>
        /// Adding an enum to a string yields the member name, so ClassType.Sio_INPUT gives
        /// RootFolder/Executor/CompiledScreens/Variables/Sio_INPUT.json; renaming a ClassType
        /// member therefore renames the file the executor looks for.
        /// </summary>
        private static string GetVariableFilePath(ClassType classType)
        {
            return Path.Combine(CompiledScreensFolderFullPath, "Variables", classType + ".json");
        }

        public static string GetTP_INFilePath() { return GetVariableFilePath(ClassType.TP_IN); }
        public static string GetTP_INTFilePath() { return GetVariableFilePath(ClassType.TP_INT); }
        public static string GetTP_DECIMALFilePath() { return GetVariableFilePath(ClassType.TP_DECIMAL); }
        public static string GetTP_BARCODEFilePath() { return GetVariableFilePath(ClassType.TP_BARCODE); }
        public static string GetTP_TIME_DATEFilePath() { return GetVariableFilePath(ClassType.TP_TIME_DATE); }
        public static string GetSio_INPUTFilePath() { return GetVariableFilePath(ClassType.Sio_INPUT); }
        public static string GetSio_OUTPUTFilePath() { return GetVariableFilePath(ClassType.Sio_OUTPUT); }
        public static string GetSio_ETHERFilePath() { return GetVariableFilePath(ClassType.Sio_ETHER); }
        public static string GetSio_FLAGFilePath() { return GetVariableFilePath(ClassType.Sio_FLAG); }
        public static string GetSio_TIMERFilePath() { return GetVariableFilePath(ClassType.Sio_TIMER); }
        public static string GetSio_COUNTERFilePath() { return GetVariableFilePath(ClassType.Sio_COUNTER); }
        public static string GetSio_SERIALFilePath() { return GetVariableFilePath(ClassType.Sio_SERIAL); }
        public static string GetSio_BARCODEFilePath() { return GetVariableFilePath(ClassType.Sio_BARCODE); }
        public static string GetSio_BARCODE_MASTERFilePath() { return GetVariableFilePath(ClassType.Sio_BARCODE_MASTER); }
        public static string GetSio_BARCODELOGFilePath() { return GetVariableFilePath(ClassType.Sio_BARCODELOG); }
        public static string GetSio_TIME_DATEFilePath() { return GetVariableFilePath(ClassType.Sio_TIME_DATE); }
        public static string GetSio_MATCH_NOFilePath() { return GetVariableFilePath(ClassType.Sio_MATCH_NO); }

        /// <summary>
        /// Kept outside CompiledScreens, so the values written from the screens outlast the next
        /// download of compiled screens.
        /// </summary>
        public static string GetWELDATEC_BACKUP_VARIABLESFilePath()
        {
            return Path.Combine(ExecutorFolderFullPath, "Backup", "WELDATECBackupVariables.xml");
        }

        public static string GetMessageCollectionFileName()
        {
            return Path.Combine(CompiledScreensFolderFullPath, "MessageCollection.xml");
        }

        /// <summary>
        /// Appended to by ExecutorUIController.SaveExecutorSiOSDLogDataToFile, which creates the
        /// Logs folder first.
        /// </summary>
        public static string GetSiOSDLogDataFilePath()
        {
            return Path.Combine(ExecutorFolderFullPath, "Logs", "SiOSDLogData.txt");
        }
    }
}
