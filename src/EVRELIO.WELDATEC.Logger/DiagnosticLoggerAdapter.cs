/*
 * Each method forwards its arguments unchanged to the static DiagnosticLogger method of the same
 * name, with no filtering or formatting of its own.
 */
namespace EVRELIO.WELDATEC.Logger
{
    using EVRELIO.WELDATEC.Platform.Common.Interfaces;

    /// <summary>
    /// Hands the platform's IDiagnosticLogger calls to the static DiagnosticLogger;
    /// the start code sets it as PlatformDiagnosticLogger.Instance.Logger.
    /// </summary>
    public class DiagnosticLoggerAdapter : IDiagnosticLogger
    {
        public void Info(string assemblyName, string message)
        {
            DiagnosticLogger.Info(assemblyName, message);
        }

        public void Warning(string assemblyName, string message)
        {
            DiagnosticLogger.Warning(assemblyName, message);
        }

        /// <summary>
        /// Error and Critical carry a stack trace; Info and Warning take only a message.
        /// </summary>
        public void Error(string assemblyName, string message, string stackTrace)
        {
            DiagnosticLogger.Error(assemblyName, message, stackTrace);
        }

        public void Critical(string assemblyName, string message, string stackTrace)
        {
            DiagnosticLogger.Critical(assemblyName, message, stackTrace);
        }
    }
}
