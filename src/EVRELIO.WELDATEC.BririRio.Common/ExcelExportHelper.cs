/*
 * Starts an Excel instance through COM by its class ID, reads the version string it reports and
 * maps it to a yes/no answer, then closes that instance. The public check quits the application
 * before passing the COM reference to the private release helper, which frees it and forces a
 * garbage collection. Failures on either path go to the diagnostic logger instead of being thrown.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using EVRELIO.WELDATEC.Logger;

namespace EVRELIO.WELDATEC.BririRio.Common
{
    /// <summary>
    /// Represents a helper class to export data to Excel application.
    /// </summary>
    public class ExcelExportHelper
    {
        #region Instance Methods
        /// <summary>
        /// Method to release the ComObject and garbage collect.
        /// </summary>
        /// <param name="obj">Com object to be released.</param>
        private static void ReleaseObject(object obj)
        {
            try
            {
                // Drops this runtime wrapper's reference to the COM object; any exception here is
                // logged, not propagated to the caller.
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                Logger.DiagnosticLogger.Critical("ExcelExportError.", "Exception occurred while releasing the com object. Exception:" + ex.Message, ex.StackTrace);
            }
            finally
            {
                // Runs whether or not the release succeeded, forcing collection of any remaining
                // COM wrappers.
                GC.Collect();
            }
        }

        /// <summary>
        /// This method validates the version of excel interop installed.
        /// </summary>
        /// <returns></returns>
        public static bool IsExcelVersionSupported()
        {
            bool result = true;
            try
            {
                // If Excel is not registered under this class ID, creation throws and the catch
                // below returns false.
                Excel.Application excelApplicationObj =
                    ((Excel.Application)Activator.CreateInstance(
                     Type.GetTypeFromCLSID(
                     new Guid("00024500-0000-0000-C000-000000000046"))));
                //Get the installed version of Excel
                string strVersion = excelApplicationObj.Version;
                // Exact string match: a listed version such as "16.0" gives false, while any other
                // value, e.g. "17.0" or null, falls to default and gives true.
                switch (strVersion)
                {
                    case "9.0":                        
                    case "10.0":                        
                    case "11.0":                        
                    case "12.0":                        
                    case "14.0":                        
                    case "15.0":                        
                    case "16.0":                        
                    case "90.1":
                        result= false;
                        break;
                    default:
                        result = true;
                        break;
                }
                // Quit is called while the reference is still held, before the release helper
                // frees it.
                excelApplicationObj.Quit();
                ReleaseObject(excelApplicationObj);
                excelApplicationObj = null;
            }
            catch (Exception ex)
            {
                // Any exception in creation, version reading or Quit turns the answer to false.
                result = false;
                Logger.DiagnosticLogger.Critical("ExcelVersionValidationError.", "Exception occurred while validatiing excel version. Exception:" + ex.Message, ex.StackTrace);
            }
            return result;
        }
        #endregion
    }
}
