/*
 * Border line pattern numbered from 1; default 0 matches no member.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders
{
    public enum BorderStyle
    {
        Solid = 1,
        Dashed = 2,
        Dotted = 3
    }
}
