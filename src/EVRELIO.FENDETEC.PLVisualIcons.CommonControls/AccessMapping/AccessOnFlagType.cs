/*
 * Two-valued flag; True is 0, so an unset field reads True.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping
{
    public enum AccessOnFlagType
    {
        True,
        False
    }
}
