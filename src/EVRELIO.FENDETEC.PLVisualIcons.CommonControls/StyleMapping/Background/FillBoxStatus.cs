namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillBoxStatus
    {
        True, False, NoImage, OnlyImage,

        // Other spellings callers use
        Show = True, Normal = True, FillwithColor = True, CentreCrop = True, Image = OnlyImage,
        Hide = False, Disable = False, Disabled = False, Unchecked = False, None = False, NONE = False,

        // the background panel offers a different fill for each
        Solid = 4, Gradient = 5
    }
}
