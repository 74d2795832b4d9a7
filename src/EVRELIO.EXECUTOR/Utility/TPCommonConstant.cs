using EVRELIO.WELDATEC.Common;

namespace EVRELIO.EXECUTOR.Utility.Constants
{
    /// <summary>
    /// Variable classes that the controller's frames are stored in (each a ClassType name, which
    /// WELDATECVariableManager.SetValue matches), and the "on" value of a bit variable.
    /// </summary>
    public static class TPCommonConstant
    {
        public const string BIN_STATUS = nameof(ClassType.Sio_INPUT);
        public const string BOUT_STATUS = nameof(ClassType.Sio_OUTPUT);
        public const string DLAMP_STATUS = nameof(ClassType.Sio_FLAG);
        public const string DNET_STATUS = nameof(ClassType.Sio_ETHER);
        public const string DINT_INTVARS = nameof(ClassType.Sio_COUNTER);
        public const string DDINT_INTVARS = nameof(ClassType.Sio_TIMER);
        public const string DTIME_TIMEVARS = nameof(ClassType.Sio_TIME_DATE);
        public const string DERROR_VARS = nameof(ClassType.Sio_MATCH_NO);
        public const string SINT_INTVARS = nameof(ClassType.Sio_SERIAL);
        public const string LIST_INT = nameof(ClassType.Sio_BARCODE);
        public const string WTAG_NAME = nameof(ClassType.Sio_BARCODE_MASTER);
        public const string ONE = "1";
    }
}
