using System.Globalization;

namespace EVRELIO.FENDETEC.FendeTecSubSystem
{
    /// <summary>
    /// Table of the subsystem's hidden strings. The table itself is not part of this code: a string
    /// is given as its id's decimal text.
    /// </summary>
    internal static class StringTable
    {
        public static string GetString(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
