/*
 * Date source kind; numbering starts at 1, so 0 names no member.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.DateVariableEntities
{
    public enum DateClassType
    {
        GlobalString = 1,
        SystemDate = 2
    }
}
