/*
 * One platform privilege: its id, its name (also the localization key shown for it) and the index
 * the privileges are listed by.
 */
using System;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class Privilege
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int Index { get; set; }
    }
}
