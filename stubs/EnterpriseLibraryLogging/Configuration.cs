// Stand-in for Enterprise Library Logging: the logger imports this namespace but uses none of its members;
// a namespace only exists in an assembly through a type, hence this empty one.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    internal static class NamespaceHolder
    {
    }
}
