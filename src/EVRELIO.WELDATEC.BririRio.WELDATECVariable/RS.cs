/*
 * Supplies the prefixes that a new variable's default name starts with; each getter returns a
 * literal equal to its own property name. Because the literal is the id itself, no resource lookup
 * happens here, and callers receive the id text unchanged.
 */
namespace EVRELIO.WELDATEC.BririRio.WELDATECVariable
{
    /// <summary>
    /// Default name prefixes of new variables. The texts are hidden resources: each property
    /// returns its own id.
    /// </summary>
    internal static class RS
    {
        /// <summary>
        /// A getter with no backing state: every read returns the same literal.
        /// </summary>
        internal static string gms030_lbl_b { get { return "gms030_lbl_b"; } }
        internal static string gms030_lbl_c { get { return "gms030_lbl_c"; } }
        internal static string gms030_lbl_d { get { return "gms030_lbl_d"; } }
        internal static string gms030_lbl_e { get { return "gms030_lbl_e"; } }
        internal static string gms030_lbl_f { get { return "gms030_lbl_f"; } }
        internal static string gms030_lbl_g { get { return "gms030_lbl_g"; } }
        internal static string gms030_lbl_l { get { return "gms030_lbl_l"; } }
        internal static string gms030_lbl_m { get { return "gms030_lbl_m"; } }
        internal static string gms030_lbl_n { get { return "gms030_lbl_n"; } }
        internal static string gms030_lbl_s { get { return "gms030_lbl_s"; } }
        internal static string gms030_lbl_t { get { return "gms030_lbl_t"; } }
        internal static string gms030_lbl_x { get { return "gms030_lbl_x"; } }
        internal static string gms030_lbl_y { get { return "gms030_lbl_y"; } }
    }
}
