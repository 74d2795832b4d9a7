namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Whether a paste takes the galneras on the clipboard (the cut ones among them are deleted
    /// from their screen once pasted) or nothing.
    /// </summary>
    public enum ClipboardAction
    {
        None,
        PasteInplace
    }
}
