using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using ScreenEntity = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen.Screen;

namespace EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager
{
    /// <summary>
    /// Fits screens to the resolution of the project that holds them.
    /// </summary>
    public class ScreenLoader
    {
        private static ScreenLoader _instance;

        public static ScreenLoader GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ScreenLoader();
            }
            return _instance;
        }

        public bool IsScreenSizeMatching(ScreenEntity screen, Project project)
        {
            return screen.ScreenHeight == project.ProjectHeightInResolution && screen.ScreenWidth == project.ProjectWidthInResolution;
        }

        /// <summary>
        /// Gives the screen the project's resolution and saves it in the project's screens configuration.
        /// </summary>
        public void ScaleAndSaveScreen(ScreenEntity screen, Project project, string screenFolder)
        {
            screen.ScreenHeight = project.ProjectHeightInResolution;
            screen.ScreenWidth = project.ProjectWidthInResolution;
            ScreensConfiguration configuration = ScreenManager.Instance.GetConfiguration(project.ProjectId);
            configuration.ScreenCollection[screen.ScreenId] = screen;
            ScreenManager.Instance.SaveProjectScreenConfiguration(configuration, project.ProjectId);
        }
    }
}
