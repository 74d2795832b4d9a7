using System.Globalization;

namespace EVRELIO.WELDATEC.Framework.PL.Security
{
    /// <summary>
    /// Hidden strings of the security windows: gives the decimal text of the id, decoding nothing.
    /// </summary>
    internal static class StringLookup
    {
        public static string bx(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
