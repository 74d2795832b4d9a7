namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Names of the layer properties the designer binds its layer canvases to.
    /// </summary>
    public static class NameofConstants
    {
        public const string IsShowingPropertyName = "IsShowing";
        public const string OpacityPropertyName = "Opacity";
    }
}
