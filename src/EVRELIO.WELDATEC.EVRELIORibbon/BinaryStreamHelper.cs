using System.Globalization;

namespace EVRELIO.WELDATEC.EVRELIORibbon
{
    /// <summary>
    /// Hidden strings of the ribbon: gives the decimal text of the id, decoding nothing.
    /// </summary>
    internal static class BinaryStreamHelper
    {
        public static string bd(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
