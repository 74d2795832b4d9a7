namespace EVRELIO.WELDATEC.Platform.Common
{
    /// <summary>
    /// Entity CRUD Operations.
    /// </summary>
    public enum CRUDOperations
    {
        ADD = 1,
        EDIT = 2,
        DELETE = 3
    }
}
