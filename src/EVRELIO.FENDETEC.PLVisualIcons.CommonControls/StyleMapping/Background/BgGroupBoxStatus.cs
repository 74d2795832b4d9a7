/*
 * Two-state group box status; every alias folds onto True (0) or False (1), so the default reads
 * True.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum BgGroupBoxStatus
    {
        True,
        False,

        // Other spellings callers use
        Show = True, Normal = True, Background = True,
        Hide = False, Disabled = False, Unchecked = False, Off = False, NONE = False
    }
}
