namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls
{
    public static class Constants
    {
        /// <summary>
        /// Default Image
        /// </summary>
        public const string IFFACE_IMAGE_NOT_FOUND = "ImageNotFound.png";
    }
}
