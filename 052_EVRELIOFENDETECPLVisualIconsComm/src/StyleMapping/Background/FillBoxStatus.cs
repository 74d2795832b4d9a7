namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillBoxStatus
    {
        True, False, NoImage, OnlyImage,

        // Other spellings callers use
        Show = True, Normal = True, FillwithColor = True, CentreCrop = True, Solid = NoImage, Gradient = NoImage, Image = OnlyImage,
        Hide = False, Disable = False, Disabled = False, Unchecked = False, None = False, NONE = False
    }
}
