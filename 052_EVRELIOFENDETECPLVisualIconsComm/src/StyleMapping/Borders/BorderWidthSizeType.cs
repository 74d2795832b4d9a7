namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders
{
    public enum BorderWidthSizeType
    {
        Small = 1,
        Medium = 2,
        Large = 3
    }
}
