namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities
{
    public enum ScreenJumperType
    {
        ScreenName = 0,
        ScreenIndex = 1,
    }
}
