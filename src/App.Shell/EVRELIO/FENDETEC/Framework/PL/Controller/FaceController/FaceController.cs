using System.IO;
using System.Linq;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;

namespace EVRELIO.FENDETEC.Framework.PL.Controller.FaceController
{
    /// <summary>
    /// Brings released projects back into the workspace.
    /// </summary>
    public class FaceController
    {
        private static FaceController _instance;

        private FaceController()
        {
        }

        public static FaceController Instance
        {
            get { return _instance ?? (_instance = new FaceController()); }
        }

        /// <summary>
        /// Takes the projects a release folder holds: its projects configuration file names them, and
        /// each one's compiled screens (the COMPILED folder in the folder named by its project id) become
        /// the project's compiled screens; the projects are then added to the workspace's projects
        /// configuration.
        /// </summary>
        public void ImportReleaseProjectFilles(string sourceFolderPath)
        {
            if (ProjectManager.Instance.ProjectConfiguration == null)
            {
                ProjectManager.Instance.LoadProjectConfiguration();
            }
            foreach (string file in Directory.GetFiles(sourceFolderPath))
            {
                ProjectsConfiguration released;
                try
                {
                    released = WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), file) as ProjectsConfiguration;
                }
                catch (System.InvalidOperationException)
                {
                    continue;
                }
                foreach (Project project in released.ProjectCollection.Values.Where(p => Directory.Exists(Path.Combine(sourceFolderPath, p.ProjectId.ToString(), WeldaTecConstants.COMPILED))))
                {
                    CopyFolder(Path.Combine(sourceFolderPath, project.ProjectId.ToString(), WeldaTecConstants.COMPILED), WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(project.ProjectId.ToString()));
                    ProjectManager.Instance.ProjectConfiguration.ProjectCollection[project.ProjectId] = project;
                }
            }
            ProjectManager.Instance.SaveProjectConfigurationFile();
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }
    }
}
