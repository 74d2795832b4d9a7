/*
 * Thumb drawing mode; Pointer is 0 and so the default.
 */
namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum ThumbType
    {
        Pointer,
        Stretch
    }
}
