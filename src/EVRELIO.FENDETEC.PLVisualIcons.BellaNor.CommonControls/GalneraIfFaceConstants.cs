namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls
{
    //Constants that are used in this assembly goes here
    public class GalneraIfFaceConstants
    {

        #region Assembly Name
        /// <summary>
        /// Name of the current Assembly
        /// </summary>
        public const string ASSEMBLY_NAME = "EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls";
        #endregion

    }
}
