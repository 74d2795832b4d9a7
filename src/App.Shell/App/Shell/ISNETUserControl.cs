namespace App.Shell
{
    /// <summary>
    /// Content of the main window's content grid. Unload releases it and returns true when it
    /// refuses to go (the user cancelled), false once it is unloaded.
    /// </summary>
    public interface ISNETUserControl
    {
        bool Unload();
    }
}
