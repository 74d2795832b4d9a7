namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities
{
    public enum ScreenJumperType
    {
        ScreenName = 0,
        ScreenIndex = 1,

        // Other spellings callers use: a fixed screen, or the screen a variable names
        Static = ScreenName, ScreenID = ScreenName,
        Dynamic = ScreenIndex, ScreenVariable = ScreenIndex, SettingBaseControl = ScreenIndex,
    }
}
