namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.AssignControlEntities
{
    // Holders of hidden strings (a property name, a binding path, two localization keys).
    // Their text is not part of this source: each stands for its own name.
    public partial class AssignVariableMappingUC
    {
        private const string WXAxRvdf = nameof(WXAxRvdf);
    }

    internal static class WXAxVDwcObMkbB
    {
        internal const string WXA3EJkdCBX = nameof(WXA3EJkdCBX);
    }

    internal static class WXAVyBGhjuk2A
    {
        internal const string Wt9Xnufxtz4 = nameof(Wt9Xnufxtz4);
    }

    internal static class WXAVyBG3DNyDG
    {
        internal const string Wt9a8TF3p8a = nameof(Wt9a8TF3p8a);
    }
}
