/*
 * Number base for a terminating character; Skip and Value alias Hex and Decimal.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities
{
    public enum TermCharacterType
    {
        Hex = 0,
        Decimal = 1,

        // Other spellings callers use
        Skip = Hex,
        Value = Decimal
    }
}
