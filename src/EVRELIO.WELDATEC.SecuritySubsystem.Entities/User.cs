/*
 * A security user: its id, login name, password and the ids of the groups it belongs to, joined
 * with ',' by the security manager.
 */
using System;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class User : ICloneable
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Password { get; set; }

        public string MemberGroupIds { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
