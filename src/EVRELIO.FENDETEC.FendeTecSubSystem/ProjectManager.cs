using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager
{
    /// <summary>
    /// Keeps the projects of the workspace (ProjectsConfiguration.xml in the projects folder) and the
    /// screens configuration of the open project. Each project has a folder named by its id.
    /// </summary>
    public class ProjectManager
    {
        public delegate void ProjectCollectionChangedEventHandler();

        public event ProjectCollectionChangedEventHandler ProjectCollectionChanged;

        private static ProjectManager _instance;

        private ProjectManager()
        {
        }

        public static ProjectManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProjectManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Id of the open project; 0 when none is open.
        /// </summary>
        public long CurrentProjectId { get; set; }

        public ProjectsConfiguration ProjectConfiguration { get; set; }

        /// <summary>
        /// Screens configuration of the open project.
        /// </summary>
        public ScreensConfiguration ScreenConfiguration { get; set; }

        public void LoadProjectConfiguration()
        {
            string configFile = WELDATECApplicationSettings.GetCommonProjectConfigFileName();
            if (File.Exists(configFile))
            {
                ProjectConfiguration = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), configFile) as ProjectsConfiguration;
            }
            else
            {
                ProjectConfiguration = new ProjectsConfiguration();
                SaveProjectConfigurationFile();
            }
        }

        public void SaveProjectConfigurationFile()
        {
            WELDATECSerializer.Serialize(ProjectConfiguration, WELDATECApplicationSettings.GetCommonProjectConfigFileName());
        }

        public void LoadScreenConfiguration(long projectId)
        {
            ScreenConfiguration = ScreenManager.ScreenManager.Instance.GetProjectScreenConfiguration(projectId);
        }

        public void LoadMessageConfiguration()
        {
            MessageManager.MessageManager.Instance.LoadMessageCollection(CurrentProjectId);
        }

        public Project GetProject(long projectId)
        {
            Project project;
            ProjectConfiguration.ProjectCollection.TryGetValue(projectId, out project);
            return project;
        }

        public IEnumerable<Project> GetProjects()
        {
            return ProjectConfiguration.ProjectCollection.Values;
        }

        public Project GetNewProjectInfo()
        {
            return new Project { ProjectId = WELDATECUniqueIDGen.GetUniqueID() };
        }

        /// <summary>
        /// Registers a new project, creates its folders and an empty screens configuration, and opens it.
        /// </summary>
        public void CreateNewProject(Project project)
        {
            string projectId = project.ProjectId.ToString();
            Directory.CreateDirectory(WELDATECApplicationSettings.GetProjectScreensFolderPath(projectId));
            Directory.CreateDirectory(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(projectId));
            CreateNewExportedProject(project);
            CurrentProjectId = project.ProjectId;
            // A new project's variable sets start at the shipped default counts (empty without that file),
            // and are the ones the variable editor shows, as OpenProject's are.
            string defaultCountsFile = WELDATECApplicationSettings.GetPLConfigFilePath("Variables", "DefaultVariableCount.xml");
            DefaultVariableCount defaultCounts = File.Exists(defaultCountsFile) ? (DefaultVariableCount)WELDATECSerializer.DeSerialize(typeof(DefaultVariableCount), defaultCountsFile) : null;
            WELDATECVariableManager.Instance.CreateWELDATECVaraibles(defaultCounts);
            if (defaultCounts != null)
            {
                WELDATECVariableManager.Instance.SaveWELDATECVariables(project.ProjectId);
            }
            LoadMessageConfiguration();
            ScreenConfiguration = new ScreensConfiguration();
            ScreenManager.ScreenManager.Instance.SaveProjectScreenConfiguration(ScreenConfiguration, project.ProjectId);
        }

        /// <summary>
        /// Registers a project whose folder is copied in by the caller.
        /// </summary>
        public void CreateNewExportedProject(Project project)
        {
            ProjectConfiguration.ProjectCollection[project.ProjectId] = project;
            SaveProjectConfigurationFile();
            ProjectCollectionChanged?.Invoke();
        }

        /// <summary>
        /// Replaces the stored project by the edited one (same id).
        /// </summary>
        public void EditProject(Project project)
        {
            ProjectConfiguration.ProjectCollection[project.ProjectId] = project;
            SaveProjectConfigurationFile();
            ProjectCollectionChanged?.Invoke();
        }

        public void OpenProject(long projectId)
        {
            CurrentProjectId = projectId;
            LoadScreenConfiguration(projectId);
            LoadMessageConfiguration();
            WELDATECVariableManager.Instance.LoadWELDATECVariables(projectId);
        }

        public void SaveProject(long projectId)
        {
            SaveProjectConfigurationFile();
            if (projectId == CurrentProjectId && ScreenConfiguration != null)
            {
                ScreenManager.ScreenManager.Instance.SaveProjectScreenConfiguration(ScreenConfiguration, projectId);
                WELDATECVariableManager.Instance.SaveWELDATECVariables(projectId);
            }
        }

        public void UnloadProject()
        {
            CurrentProjectId = 0;
            ScreenConfiguration = null;
        }

        /// <summary>
        /// Drops the project from the workspace list without touching its folder.
        /// </summary>
        public void RemoveProjectFromCollections(long projectId, string projectName)
        {
            if (ProjectConfiguration.ProjectCollection.Remove(projectId))
            {
                if (ProjectConfiguration.AutoStartProjectId == projectId)
                {
                    ProjectConfiguration.AutoStartProjectId = 0;
                }
                SaveProjectConfigurationFile();
                ProjectCollectionChanged?.Invoke();
            }
        }

        /// <summary>
        /// Deletes a project that is not open: its entry and its folder.
        /// </summary>
        public bool DeleteProject(string projectName, long projectId)
        {
            Project project = GetProject(projectId);
            if (project == null || projectId == CurrentProjectId)
            {
                return false;
            }
            RemoveProjectFromCollections(projectId, projectName);
            string projectFolder = Path.Combine(WELDATECApplicationSettings.GetProjectBaseFolderPath(), projectId.ToString());
            if (Directory.Exists(projectFolder))
            {
                Directory.Delete(projectFolder, true);
            }
            return true;
        }

        /// <summary>
        /// True when another project than the given id already has the name.
        /// </summary>
        public bool ProjectNameExist(string projectName, long projectId)
        {
            return ProjectConfiguration.ProjectCollection.Values.Any(p => p.ProjectId != projectId && p.ProjectName == projectName);
        }
    }
}
