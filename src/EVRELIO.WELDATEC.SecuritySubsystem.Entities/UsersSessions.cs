/*
 * The ring of local login sessions kept in the user sessions file, and one session of it.
 */
using System;
using System.Collections.Generic;

namespace EVRELIO.WELDATEC.SecuritySubsystem.Entities
{
    [Serializable]
    public class UsersSessions
    {
        public List<Session> Sessions { get; set; } = new List<Session>();

        public int CurrentIndex { get; set; }
    }

    [Serializable]
    public class Session
    {
        public string UserName { get; set; }

        public string Login { get; set; }

        public string LogOff { get; set; }

        /// <summary>
        /// The Login text read back as a time (it is written with DateTime.Now.ToString()), so
        /// sessions sort by date rather than by text; DateTime.MinValue if it does not parse.
        /// </summary>
        public DateTime LoginTime
        {
            get
            {
                DateTime loginTime;
                return DateTime.TryParse(Login, out loginTime) ? loginTime : DateTime.MinValue;
            }
        }
    }
}
