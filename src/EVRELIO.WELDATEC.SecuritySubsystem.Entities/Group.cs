/*
 * A security group: its id, name, description and the ids of its member users and privileges,
 * each list joined with ',' by the security manager.
 */
using System;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class Group : ICloneable
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string MemberUserIds { get; set; }

        public string MemberPrivilegeIds { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
