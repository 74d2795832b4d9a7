namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// The seventeen variable classes of a project, and MassVariable: a message's variable class before one is chosen.
    /// </summary>
    public enum ClassType
    {
        TP_IN,
        TP_INT,
        TP_DECIMAL,
        TP_BARCODE,
        TP_TIME_DATE,
        Sio_INPUT,
        Sio_OUTPUT,
        Sio_ETHER,
        Sio_FLAG,
        Sio_TIMER,
        Sio_COUNTER,
        Sio_SERIAL,
        Sio_BARCODE,
        Sio_BARCODE_MASTER,
        Sio_BARCODELOG,
        Sio_TIME_DATE,
        Sio_MATCH_NO,
        MassVariable
    }
}
