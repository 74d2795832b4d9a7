/*
 * Number of graph axes; each member's value equals its axis count.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.GraphVariableMappingEntity
{
    public enum AxisType
    {
        OneAxis = 1,
        TwoAxis = 2
    }
}
