/*
 * A [Serializable] holder for one registration key entry, and RemoteProjectsManager fills one from
 * each entry of its collection. The constructor gives ProjectMetadata an empty dictionary so that
 * it is non-null by default, and leaves LastLoginReqSuccessTime null.
 */
using System;
using System.Collections.Generic;

namespace EVRELIO.WELDATEC.Platform.Common.Entities
{
    [Serializable]
    public class SerializableRegistrationKeyMetadata
    {
        #region Constructor
        public SerializableRegistrationKeyMetadata()
        {
            ProjectMetadata = new Dictionary<string, string>();
            LastLoginReqSuccessTime = null;
        }
        #endregion

        #region Properties
        public string ProjectUniqueId { get; set; }

        public string ProjectAliasName { get; set; }

        public Dictionary<string, string> ProjectMetadata { get; set; }

        public string ActualKey { get; set; }

        public DateTime? LastLoginReqSuccessTime { get; set; }

        public string RegistrationKey { get; set; }
        #endregion
    }
}
