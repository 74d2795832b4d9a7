/*
 * The platform's privileges keyed by privilege id, as read from the privileges file.
 */
using System;
using System.Collections.Generic;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class PrivilegeList
    {
        public Dictionary<string, Privilege> Privileges { get; set; } = new Dictionary<string, Privilege>();
    }
}
