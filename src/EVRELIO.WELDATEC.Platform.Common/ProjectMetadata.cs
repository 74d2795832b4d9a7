/*
 * A [Serializable] bag of five descriptive strings about a project; the empty constructor sets
 * nothing, so each property starts null.
 */
using System;

namespace EVRELIO.WELDATEC.Platform.Common
{
    [Serializable]
    public class ProjectMetadata
    {
        public ProjectMetadata()
        {

        }

        public string ProjectModel { get; set; }
        public string ProjectPlatform { get; set; }
        public string ProjectManufacturer { get; set; }
        public string ProjectName { get; set; }
        public string ProjectOSVersion { get; set; }
    }
}
