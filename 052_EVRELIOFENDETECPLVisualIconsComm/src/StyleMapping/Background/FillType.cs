namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background
{
    public enum FillType
    {
        NoFill = 0,
        Image = 1,
        Color = 2
    }
}
