namespace EVRELIO.FENDETEC.PLVisualIcons.GalneraBase.Constants
{
    /// <summary>
    /// Fixed data the galneras' configuration editors share.
    /// </summary>
    public static class PreDefinedData
    {
        /// <summary>
        /// File dialog filter of the image formats a background accepts.
        /// </summary>
        public const string BackgroundImageSupportedFormat = "Image files|*.bmp;*.jpg;*.jpeg;*.png;*.gif";
    }
}
