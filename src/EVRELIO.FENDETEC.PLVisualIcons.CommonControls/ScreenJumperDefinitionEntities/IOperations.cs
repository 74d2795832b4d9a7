namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.ScreenJumperDefinitionEntities
{

    public interface IOperations
    {
        /// <summary>
        /// Performs validation of ScreenJumperMapping
        /// </summary>
        /// <param name="screenJumperDefinitionMapping">ScreenJumperMapping Instance</param>
        /// <param name="propertyName">Name of the property</param>
        string CollectError(ScreenJumperDefinitionMapping screenJumperDefinitionMapping, string propertyName);

        /// <summary>
        /// Sets screen name, id and default v alue in ScreenJumperMapping based on screen type
        /// </summary>
        /// <param name="screenJumperDefinitionMapping">ScreenJumperMapping Instance</param>
        void UpdateScreenLists(ScreenJumperDefinitionMapping screenJumperDefinitionMapping);
    }
}
