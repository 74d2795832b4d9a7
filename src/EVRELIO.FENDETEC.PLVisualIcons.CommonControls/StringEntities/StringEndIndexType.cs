/*
 * How a string end is found; TerminatingCharacters aliases TermCharacter, value 0.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities
{
    public enum StringEndIndexType
    {
        TermCharacter = 0,
        ReturnCharacter = 1,
        TerminatingCharacters = TermCharacter
    }
}
