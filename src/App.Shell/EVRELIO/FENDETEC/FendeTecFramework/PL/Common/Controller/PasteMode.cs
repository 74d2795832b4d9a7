namespace EVRELIO.FENDETEC.FendeTecFramework.PL.Common.Controller
{
    /// <summary>
    /// Why galneras are added to a screen: a drop from the catalog, a paste, an undone delete, the
    /// children of one of these, or a screen being loaded (Switch: the screen data is not changed).
    /// </summary>
    public enum PasteMode
    {
        None,
        Add,
        Paste,
        Undelete,
        Nested,
        Switch
    }
}
