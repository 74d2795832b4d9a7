/*
 * Plain holder pairing a project id with its name. The id is a string, not the Int64 that Project
 * uses, and no change notifications are raised.
 */
using System;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    public class ProjectIDNameInfo
    {
        #region Variables
        private String _ProjectID;
        private String _ProjectName;
        #endregion Variable

        #region Constructor
        public ProjectIDNameInfo()
        {
        }
        #endregion Constructor

        public String ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        public String ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }

    }
}
