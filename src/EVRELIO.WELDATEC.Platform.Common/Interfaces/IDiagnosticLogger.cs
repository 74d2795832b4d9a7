/*
 * A logging contract with four severity levels, where each call names the reporting assembly and
 * Error and Critical also take a stack trace.
 */
namespace EVRELIO.WELDATEC.Platform.Common.Interfaces
{
    public interface IDiagnosticLogger
    {
        void Info(string assemblyName, string message);
        void Warning(string assemblyName, string message);
        void Error(string assemblyName, string message, string stackTrace);
        void Critical(string assemblyName, string message, string stackTrace);
    }
}
