namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// The seventeen variable classes of a project, and MassVariable: a message's variable class before one is chosen;
    /// then other classes the galneras name.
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
        MassVariable,

        // The classes the assign galnera's type checks and read lists name, told apart there
        Analog, AnalogStructure, Digital, DigitalStructure, WordStatusList, String, StringStructure,
        Timer, Map, Sort, Average, Total, Boolean, Expression, Integer, TimerVariable, Counter,
        Real, NumberExpression, None, Object, Complex, Any, DateTime, DINT, DINT_REAL, Alpha, SIMATIC_STRING, SIMATIC_WSTRING,
        REAL = Real, STRING = String
    }
}
