namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities
{
    public enum TermCharacterType
    {
        Hex = 0,
        Decimal = 1
    }
}
