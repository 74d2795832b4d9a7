namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping
{
    public enum ValuesType
    {
        DirectValue,
        VariableValue
    }
}
