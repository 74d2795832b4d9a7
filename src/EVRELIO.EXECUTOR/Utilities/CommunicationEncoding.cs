using System.Text;

namespace EVRELIO.EXECUTOR.Utilities
{
    /// <summary>
    /// Encoding of the executor files and device frames: one byte for each character (ISO-8859-1),
    /// the same as EVRELIO.WELDATEC.Common.CommunicationEncoding.ApplicationEncoding.
    /// </summary>
    public static class CommunicationEncoding
    {
        public static Encoding ApplicationEncoding { get; } = Encoding.GetEncoding(28591);
    }
}
