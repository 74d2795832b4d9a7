using System.Globalization;

namespace App.Shell
{
    /// <summary>
    /// Table of the shell's hidden strings. The table itself is not part of this code: a string
    /// is given as its id's decimal text.
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static string jd(int id)
        {
            return Get(id);
        }
    }
}
