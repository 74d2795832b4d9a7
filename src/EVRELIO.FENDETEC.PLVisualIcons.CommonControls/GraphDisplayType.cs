/*
 * Graph axis pairing; values start at 1, leaving default 0 unnamed.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls
{
    public enum GraphDisplayType
    {
        VariableVsTime = 1,
        VariableVsVariable = 2,
    }
}
