/*
 * Two-state reset button status; each alias shares True (0) or False (1), so default reads True.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ResetButtonStatus
    {
        True, False,

        // Other spellings callers use
        Show = True, Normal = True, Enable = True,
        Hide = False, Disable = False, Disabled = False, OffDisabled = False, NONE = False
    }
}
