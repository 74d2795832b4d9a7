/*
 * Where a string start index comes from; Variable is 0, the default.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities
{
    public enum StartIndexOption
    {
        Variable,
        DirectValue
    }
}
