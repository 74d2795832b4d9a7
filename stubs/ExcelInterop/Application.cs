// Stand-in for the Excel interop assembly: the application object's members that the export helper calls.
// Excel itself is not rebuilt; without it the helper's COM creation fails and it reports "not supported".
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        string Version { get; }

        void Quit();
    }
}
