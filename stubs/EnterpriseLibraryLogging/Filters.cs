// Stand-in for Enterprise Library Logging: a filter decides whether an entry is written at all.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    public interface ILogFilter
    {
        bool Filter(LogEntry log);
    }
}
