namespace EVRELIO.FENDETEC.Framework.PL.Controller.Managers.UndoRedo
{
    /// <summary>
    /// Designer actions that can be undone and redone.
    /// </summary>
    public enum ActionEnum
    {
        UNDEFINED,
        ADD_GALNERA,
        REMOVE_GALNERA,
        MOVE_GALNERA,
        RESIZE_GALNERA,
        ROTATE_GALNERA,
        MOVE_RESIZE_GALNERA,
        REORDER_IN_Z_AXIS,

        // names some callers register under, one value with the action they stand for
        Paste = ADD_GALNERA,
        Delete = REMOVE_GALNERA,
        RotateDoubleClick = ROTATE_GALNERA,
        GroupPropertyChange = MOVE_RESIZE_GALNERA
    }

    /// <summary>
    /// Request to the controller to carry out the undo or redo of an action on one galnera.
    /// </summary>
    public delegate void ProcessUndoRedoOperationHandler(object sender, ActionEnum action, GalneraSpecificActionParams galneraSpecificActionParams);

    /// <summary>
    /// Request to bring the screen of an undone or redone galnera in focus.
    /// </summary>
    public delegate void BringScreenInFocusHandler(long screenId);
}
