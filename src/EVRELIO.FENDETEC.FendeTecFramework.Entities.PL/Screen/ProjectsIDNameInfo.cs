/*
 * XML shape for a list of project id and name pairs plus the auto-start id, all held as strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen
{
    [XmlRoot("ProjectInfoCollection")]
    public class ProjectsIDNameInfo
    {
        #region Variables

        private String _AutoStartProjectId;
        private List<ProjectIDNameInfo> _ProjectsInfo = new List<ProjectIDNameInfo>();

        #endregion Variable

        #region Constructor
        public ProjectsIDNameInfo()
        {
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// XmlElement on the list writes each entry as a repeated ProjectInfo element directly
        /// under the root, with no wrapper element.
        /// </summary>
        [XmlElement("ProjectInfo")]
        public List<ProjectIDNameInfo> Projects
        {
            get { return _ProjectsInfo; }
            set { _ProjectsInfo = value; }
        }

        /// <summary>
        /// IsNullable makes a null id appear as an empty element marked nil instead of being
        /// omitted.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public String AutoStartProjectId
        {
            get { return _AutoStartProjectId; }
            set { _AutoStartProjectId = value; }
        }
        #endregion Properties
    }
}
