using System.Text;

namespace EVRELIO.WELDATEC.Common.CommunicationEncoding
{
    /// <summary>
    /// Turns the text of device frames into bytes, one byte for each character (ISO-8859-1).
    /// </summary>
    public static class ApplicationEncoding
    {
        private static readonly Encoding _encoding = Encoding.GetEncoding(28591);

        public static byte[] GetBytes(string text)
        {
            return _encoding.GetBytes(text);
        }

        public static int GetBytes(string text, int charIndex, int charCount, byte[] bytes, int byteIndex)
        {
            return _encoding.GetBytes(text, charIndex, charCount, bytes, byteIndex);
        }
    }
}
