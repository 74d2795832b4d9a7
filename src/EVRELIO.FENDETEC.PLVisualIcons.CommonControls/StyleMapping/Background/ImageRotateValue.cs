/*
 * Two-state rotation flag: True is 0 and False is 1, so an unset value reads True.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ImageRotateValue
    {
        True,
        False,

        // Other spellings callers use
        Enable = True, Rotate90 = True,
        /// <summary>
        /// Every name on this line equals False (1).
        /// </summary>
        Normal = False, NONE = False, One = False, Screen = False, Rotate0 = False, rotate0 = False, RotateNoneFlipNone = False
    }
}
