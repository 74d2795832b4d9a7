/*
 * Single font style; values run 0 to 3, not combinable flags.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font
{
    public enum GalneraFontStyleEnum
    {
        Bold,
        Italic,
        Regular,
        Underline
    }
}
