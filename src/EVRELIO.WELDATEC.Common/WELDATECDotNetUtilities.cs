using System.Linq;

namespace EVRELIO.WELDATEC.Common
{
    public static class WELDATECDotNetUtilities
    {
        /// <summary>
        /// Returns the text without any white-space characters.
        /// </summary>
        public static string RemoveWhitespace(string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
