/*
 * How a variable is named; GenericName is 0, the default.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping
{
    public enum InputType
    {
        GenericName,
        UserDefinedName
    }
}
