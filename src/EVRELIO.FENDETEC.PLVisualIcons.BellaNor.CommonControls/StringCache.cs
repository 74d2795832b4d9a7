using System.Globalization;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls
{
    /// <summary>
    /// Lookup of the assembly's hidden strings; the table is not part of this source, so an id stands for itself.
    /// </summary>
    internal static class StringCache
    {
        internal static string ca(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
