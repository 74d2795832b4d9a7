/*
 * Graph shape choice, numbered from 1, so default 0 matches nothing.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls
{
    public enum GraphType
    {
        Line = 1,
        Pie = 2,
        Bar = 3,
    }
}
