namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders
{
    public enum BorderWidthSizeType
    {
        Small = 1,
        Medium = 2,
        Large = 3,

        // Other spellings callers use
        Minimum = Small, Maximum = Large, Thick = Large,

        // the run mode's line widths tell it apart from Thick
        ExtraThick = 4
    }
}
