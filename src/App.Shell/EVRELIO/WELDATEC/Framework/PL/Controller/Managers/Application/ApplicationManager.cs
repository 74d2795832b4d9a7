using System.IO;
using System.Reflection;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Languages;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;

namespace EVRELIO.WELDATEC.Framework.PL.Controller.Managers.Application
{
    /// <summary>
    /// State of the running designer: whether it runs a project in HMI mode (and was started so by the
    /// auto-start project), whether another instance runs, the languages it offers
    /// (Config\Languages\WELDATECLanguages.xml under the settings root) and the projects configuration.
    /// </summary>
    public class ApplicationManager
    {
        private static ApplicationManager _instance;

        private WELDATECLanguages _languages;

        private ApplicationManager()
        {
        }

        public static ApplicationManager Instance
        {
            get { return _instance ?? (_instance = new ApplicationManager()); }
        }

        public bool IsHMIMode { get; set; }

        public bool IsHMIAtoStart { get; set; }

        public bool IsAnotherInstanceRunning
        {
            get { return WELDATECApplication.IsApplicationRunning(Assembly.GetEntryAssembly().Location); }
        }

        public WELDATECLanguages WELDATECLanguages
        {
            get
            {
                string file = WELDATECApplicationSettings.GetPLConfigFilePath("Languages", "WELDATECLanguages.xml");
                return _languages ?? (_languages = File.Exists(file) ? (WELDATECLanguages)WELDATECSerializer.DeSerialize(typeof(WELDATECLanguages), file) : new WELDATECLanguages());
            }
        }

        public ProjectsConfiguration ProjectsConfiguration
        {
            get
            {
                if (ProjectManager.Instance.ProjectConfiguration == null)
                {
                    ProjectManager.Instance.LoadProjectConfiguration();
                }
                return ProjectManager.Instance.ProjectConfiguration;
            }
        }
    }
}
