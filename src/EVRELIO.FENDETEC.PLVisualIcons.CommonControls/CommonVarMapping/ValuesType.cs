/*
 * Whether a value is given directly or by variable; Direct and Variable alias these.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping
{
    public enum ValuesType
    {
        DirectValue,
        VariableValue,

        // Other spellings callers use
        Direct = DirectValue,
        Variable = VariableValue
    }
}
