/*
 * The ring of remote login sessions, each with the metadata of the project the remote user came
 * from.
 */
using System;
using System.Collections.Generic;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class RemoteUsersSessions
    {
        public List<RemoteSession> Sessions { get; set; } = new List<RemoteSession>();

        public int CurrentIndex { get; set; }
    }

    [Serializable]
    public class RemoteSession
    {
        public string UserName { get; set; }

        public string Login { get; set; }

        public Dictionary<string, string> ProjectMetadata { get; set; }
    }
}
