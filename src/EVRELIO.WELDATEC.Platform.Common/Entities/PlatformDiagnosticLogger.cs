/*
 * Holds a single process-wide IDiagnosticLogger, reached through the lazily created Instance.
 * Logger is a public field that starts null, so something must assign it before callers such as
 * LicenceKeyManager log through it.
 */
using EVRELIO.WELDATEC.Platform.Common.Interfaces;

namespace EVRELIO.WELDATEC.Platform.Common.Entities
{
    public class PlatformDiagnosticLogger
    {
        #region Fields
        static PlatformDiagnosticLogger _Instance;

        public IDiagnosticLogger Logger;

        #endregion

        #region Constructor
        private PlatformDiagnosticLogger()
        {
        }
        #endregion

        #region Instance
        public static PlatformDiagnosticLogger Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PlatformDiagnosticLogger();
                }
                return _Instance;
            }
        }
        #endregion

    }
}
