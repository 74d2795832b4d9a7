using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScreenEntity = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager
{
    /// <summary>
    /// Keeps the screens of the projects: each project's ScreensConfiguration.xml in its screens
    /// folder, and a folder per screen id beside it. The open project's configuration is the one
    /// ProjectManager holds.
    /// </summary>
    public class ScreenManager
    {
        public delegate void ScreenCollectionChangedEventHandler();

        public event ScreenCollectionChangedEventHandler ScreenCollectionChanged;

        private static ScreenManager _instance;

        private ScreenManager()
        {
        }

        public static ScreenManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScreenManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The screen being edited in the designer.
        /// </summary>
        public ScreenEntity ActiveScreen { get; set; }

        public ScreenEntity GetScreen(long screenId)
        {
            ScreenEntity screen = null;
            ScreensConfiguration configuration = ProjectManager.ProjectManager.Instance.ScreenConfiguration;
            if (configuration != null)
            {
                configuration.ScreenCollection.TryGetValue(screenId, out screen);
            }
            return screen;
        }

        /// <summary>
        /// Screens of the open project.
        /// </summary>
        public IEnumerable<ScreenEntity> GetScreens()
        {
            ScreensConfiguration configuration = ProjectManager.ProjectManager.Instance.ScreenConfiguration;
            return configuration == null ? Enumerable.Empty<ScreenEntity>() : configuration.ScreenCollection.Values;
        }

        public ScreenEntity GetNewScreenInfo()
        {
            return new ScreenEntity { ScreenId = WELDATECUniqueIDGen.GetUniqueID() };
        }

        /// <summary>
        /// Adds the screen to the project's configuration, creates its folder and saves.
        /// </summary>
        public void CreateNewScreen(ScreenEntity screen, long projectId)
        {
            ScreensConfiguration configuration = GetConfiguration(projectId);
            configuration.ScreenCollection[screen.ScreenId] = screen;
            Directory.CreateDirectory(Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId.ToString()), screen.ScreenId.ToString()));
            SaveProjectScreenConfiguration(configuration, projectId);
            ScreenCollectionChanged?.Invoke();
        }

        /// <summary>
        /// Drops the screen from the project's configuration without touching its folder.
        /// </summary>
        public void RemoveScreenFromCollections(long screenId, string screenName, long projectId)
        {
            ScreensConfiguration configuration = GetConfiguration(projectId);
            if (configuration.ScreenCollection.Remove(screenId))
            {
                SaveProjectScreenConfiguration(configuration, projectId);
                ScreenCollectionChanged?.Invoke();
            }
        }

        /// <summary>
        /// Reads the project's screens configuration from disk; empty when the project has none yet.
        /// </summary>
        public ScreensConfiguration GetProjectScreenConfiguration(long projectId)
        {
            string configFile = WELDATECApplicationSettings.GetCommonScreenConfigFileName(projectId.ToString());
            if (File.Exists(configFile))
            {
                return WELDATECSerializer.DeSerialize(typeof(ScreensConfiguration), configFile) as ScreensConfiguration;
            }
            return new ScreensConfiguration();
        }

        internal void SaveProjectScreenConfiguration(ScreensConfiguration configuration, long projectId)
        {
            WELDATECSerializer.Serialize(configuration, WELDATECApplicationSettings.GetCommonScreenConfigFileName(projectId.ToString()));
        }

        public void MarkAllScreensUncompiled(long projectId)
        {
            ScreensConfiguration configuration = GetConfiguration(projectId);
            foreach (ScreenEntity screen in configuration.ScreenCollection.Values)
            {
                screen.IsCompiled = false;
            }
            SaveProjectScreenConfiguration(configuration, projectId);
        }

        /// <summary>
        /// True when another screen of the open project than the given id already has the name.
        /// </summary>
        public bool ScreenNameExist(string screenName, long screenId)
        {
            return GetScreens().Any(s => s.ScreenId != screenId && s.Name == screenName);
        }

        internal ScreensConfiguration GetConfiguration(long projectId)
        {
            ProjectManager.ProjectManager projectManager = ProjectManager.ProjectManager.Instance;
            if (projectId == projectManager.CurrentProjectId && projectManager.ScreenConfiguration != null)
            {
                return projectManager.ScreenConfiguration;
            }
            return GetProjectScreenConfiguration(projectId);
        }
    }
}
