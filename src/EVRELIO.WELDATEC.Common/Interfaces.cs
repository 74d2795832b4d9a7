namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// An item that gives the key it is stored under.
    /// </summary>
    public interface IItemKey
    {
        object GetItemKey();
    }

    /// <summary>
    /// An object that can release what it holds before it is dropped.
    /// </summary>
    public interface ICleanup
    {
        void Cleanup();
    }
}
