using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Base;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.Common.Convertors;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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

        /// <summary>
        /// Screens of the open project that are compiled.
        /// </summary>
        public List<ScreenEntity> GetCompiledScreens()
        {
            return GetScreens().Where(s => s.IsCompiled).ToList();
        }

        /// <summary>
        /// Stores the screen in its project's screens configuration. While the screen is open in the
        /// designer, the galneras of its layers are written into their serializable form first.
        /// </summary>
        public void SaveScreen(ScreenEntity screen, long projectId)
        {
            if (screen.ScreenLoadingStatus == ScreenLoadStatus.Loaded)
            {
                foreach (Layer layer in screen.ScreenLayers)
                {
                    ObservableCollection<IGalneraControlBase> galneras = new ObservableCollection<IGalneraControlBase>(layer.ScreenElements.OfType<IGalneraControlBase>());
                    UpdateParameterStrings(galneras);
                    layer.SerializableScreenElements = GalneraToSerializableGalneraConvertor.Convert(galneras);
                }
            }
            ScreensConfiguration configuration = GetConfiguration(projectId);
            configuration.ScreenCollection[screen.ScreenId] = screen;
            SaveProjectScreenConfiguration(configuration, projectId);
            screen.IsDirty = false;
        }

        private static void UpdateParameterStrings(IEnumerable<IGalneraControlBase> galneras)
        {
            foreach (IGalneraControlBase galnera in galneras)
            {
                ((IEditGalnera)galnera).UpdateGalneraParametersAsString();
                if (galnera.GetIsContainerGalnera())
                {
                    UpdateParameterStrings(galnera.GetContentVisconsCollection());
                }
            }
        }

        /// <summary>
        /// Drops the designer's hold on the screen (selection, cut galneras, active screen) and marks
        /// its view closed, so that a run that closed it knows to reopen it.
        /// </summary>
        public void UnLoadScreen(ScreenEntity screen)
        {
            screen.DeSelectAllViscons();
            screen.ResetCutViscons();
            screen.ScreenLoadingStatus = ScreenLoadStatus.ScreenCloseInCOrF;
            if (ActiveScreen == screen)
            {
                ActiveScreen = null;
            }
        }

        public void UnloadScreensFromProject()
        {
            foreach (ScreenEntity screen in GetScreens())
            {
                UnLoadScreen(screen);
            }
        }

        /// <summary>
        /// Deletes the folders of screens that are no longer in the open project.
        /// </summary>
        public void DeleteScreenUnusedResources()
        {
            string screensFolder = WELDATECApplicationSettings.GetProjectScreensFolderPath(ProjectManager.ProjectManager.Instance.CurrentProjectId.ToString());
            if (Directory.Exists(screensFolder))
            {
                foreach (string folder in Directory.GetDirectories(screensFolder))
                {
                    long screenId;
                    if (long.TryParse(Path.GetFileName(folder), out screenId) && GetScreen(screenId) == null)
                    {
                        Directory.Delete(folder, true);
                    }
                }
            }
        }

        public void Cleanup()
        {
            ActiveScreen = null;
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

        /// <summary>
        /// The screen whose background and drawings the screen shows: the project's master screen
        /// when the screen uses the master background, else the screen itself.
        /// </summary>
        public long GetBackgroundLayerOwnerScreenID(ScreenEntity screen)
        {
            Project project = ProjectManager.ProjectManager.Instance.GetProject(ProjectManager.ProjectManager.Instance.CurrentProjectId);
            return screen.ShouldUseMasterBackground && project != null && project.MasterScreenId != 0 ? project.MasterScreenId : screen.ScreenId;
        }

        public ObservableCollection<IGalneraControlBase> ConvertIEditGalneraToGalneraControlBase(ObservableCollection<IEditGalnera> galneras)
        {
            return new ObservableCollection<IGalneraControlBase>(galneras.OfType<IGalneraControlBase>());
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
