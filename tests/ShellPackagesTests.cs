using System.IO;
using System.IO.Compression;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// What the shell's package, theme and language dialogs end in, through the non-WPF classes they call
    /// (the dialogs themselves are WPF windows and are followed through the code only).
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class ShellPackagesTests : TemporaryRootTests
    {
        readonly ProjectManager _projects = ProjectManager.Instance;

        public ShellPackagesTests()
            : base("shellpackages")
        {
            CopyShippedStylesheet();
            ThemeManager._Instance = null;
            _projects.UnloadProject();
            _projects.LoadProjectConfiguration();
        }

        public override void Dispose()
        {
            _projects.UnloadProject();
            ThemeManager._Instance = null;
            base.Dispose();
        }

        Project CreateProject(string name, int width, int height)
        {
            Project project = _projects.GetNewProjectInfo();
            project.ProjectName = name;
            project.ProjectWidthInResolution = width;
            project.ProjectHeightInResolution = height;
            _projects.CreateNewProject(project);
            return project;
        }

        [Fact]
        public void ProjectPackageIsWrittenBesideItsStagingFolderAndReadsBack()
        {
            // ImportProjectsWindow: staging folder <name>, config <name> + ProjectConfigFile, one folder per project id.
            Project project = CreateProject("Line", 800, 600);
            string staging = Path.Combine(_root, "Export", "Pack");
            Project packed = (Project)project.Clone();
            packed.ProjectId = WELDATECUniqueIDGen.GetUniqueID();
            var configuration = new ProjectsConfiguration();
            configuration.ProjectCollection.Add(packed.ProjectId, packed);
            Directory.CreateDirectory(Path.Combine(staging, packed.ProjectId.ToString(), "Screens"));
            File.WriteAllText(Path.Combine(staging, packed.ProjectId.ToString(), "Screens", "screen.txt"), "main");
            WELDATECSerializer.Serialize(configuration, Path.Combine(staging, "Pack" + VLDResources.ProjectConfigFile));

            new SyncProjectManager(staging, true);

            string package = Path.Combine(_root, "Export", "Pack" + VLDResources.LockFileExtention);
            string extracted = Path.Combine(_root, "Import", "Pack" + VLDResources.ProjectConfigFile);
            using (var zip = new ZipArchive(File.OpenRead(package)))
            {
                Assert.Contains(zip.Entries, e => e.FullName.Replace('\\', '/') == packed.ProjectId + "/Screens/screen.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(extracted));
                using (Stream config = zip.GetEntry("Pack" + VLDResources.ProjectConfigFile).Open())
                using (Stream file = File.Create(extracted))
                {
                    config.CopyTo(file);
                }
            }
            var read = (ProjectsConfiguration)WELDATECSerializer.DeSerialize(typeof(ProjectsConfiguration), extracted);
            Assert.Equal("Line", read.ProjectCollection[packed.ProjectId].ProjectName);
        }

        [Fact]
        public void ScreenCopiedToAnotherProjectTakesItsResolutionAndComesBackWithIt()
        {
            // ScreenImportWindow, mode Project: new screen info, scale when the sizes differ, target configuration saved.
            Project target = CreateProject("Small", 320, 240);
            Project source = CreateProject("Large", 800, 600);
            ScreensConfiguration targetScreens = ScreenManager.Instance.GetProjectScreenConfiguration(target.ProjectId);
            Screen copy = ScreenManager.Instance.GetNewScreenInfo();
            copy.Name = "Main";
            copy.ScreenWidth = source.ProjectWidthInResolution;
            copy.ScreenHeight = source.ProjectHeightInResolution;
            string copyFolder = Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(target.ProjectId.ToString()), copy.ScreenId.ToString());
            Assert.False(ScreenLoader.GetInstance().IsScreenSizeMatching(copy, target));
            ScreenLoader.GetInstance().ScaleAndSaveScreen(copy, target, copyFolder);
            targetScreens.ScreenCollection.Add(copy.ScreenId, copy);
            WELDATECSerializer.Serialize(targetScreens, WELDATECApplicationSettings.GetCommonScreenConfigFileName(target.ProjectId.ToString()));

            _projects.UnloadProject();
            _projects.OpenProject(target.ProjectId);
            Screen reopened = ScreenManager.Instance.GetScreens().Single();
            Assert.Equal("Main", reopened.Name);
            Assert.Equal(320, reopened.ScreenWidth);
            Assert.Equal(240, reopened.ScreenHeight);
        }

        [Fact]
        public void ThemesFileAndFoldersWrittenByTheExportAreImportedIntoAnotherWorkspace()
        {
            // ThemeImportWindow2 writes the themes dictionary with new ids beside a copy of each theme folder;
            // ThemeImportWindow creates each theme through ThemeManager, then copies its folder in.
            ThemeManager themes = ThemeManager.Instance;
            IfFaceTheme dark = themes.GetNewThemeInfo();
            dark.ThemeName = "Dark";
            dark.GalneraThemes[300] = new GalneraThemeRecord { GalneraCode = 300, GalneraParametersString = "style-300" };
            Assert.True(themes.CreateNewTheme(dark));
            string export = Path.Combine(_root, "Export");
            IfFaceTheme exported = (IfFaceTheme)dark.Clone();
            exported.ThemeID = WELDATECUniqueIDGen.GetUniqueID();
            var package = new SerializableDictionary<long, IfFaceTheme>();
            package.Add(exported.ThemeID, exported);
            WELDATECSerializer.Serialize(package, Path.Combine(export, "Themes.app"));
            Directory.CreateDirectory(Path.Combine(export, exported.ThemeID.ToString()));
            File.Copy(Path.Combine(WELDATECApplicationSettings.GetThemeDataFolderPath(), dark.ThemeID.ToString(), "theme.data"), Path.Combine(export, exported.ThemeID.ToString(), "theme.data"));

            WELDATECApplicationSettings.RootFolder = Path.Combine(_root, "Other");
            ThemeManager._Instance = null;
            var read = (SerializableDictionary<long, IfFaceTheme>)WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), Path.Combine(export, "Themes.app"));
            IfFaceTheme imported = ThemeManager.Instance.GetNewThemeInfo();
            imported.ThemeName = read[exported.ThemeID].ThemeName;
            Assert.True(ThemeManager.Instance.CreateNewTheme(imported));
            Assert.False(ThemeManager.Instance.CreateNewTheme((IfFaceTheme)read[exported.ThemeID].Clone()));
            File.Copy(Path.Combine(export, exported.ThemeID.ToString(), "theme.data"), Path.Combine(WELDATECApplicationSettings.GetThemeDataFolderPath(), imported.ThemeID.ToString(), "theme.data"), true);

            ThemeManager._Instance = null;
            ThemeManager.Instance.ApplyTheme(ThemeManager.Instance.GetThemeList().Single(t => t.ThemeName == "Dark").ThemeID);
            Assert.Equal("style-300", ThemeManager.Instance.GetGalneraStyleFromCurrentTheme(300));
        }

        [Fact]
        public void ChosenLanguageIsSavedWithTheProjectsConfiguration()
        {
            // LanguageSelectionWindow sets both cultures; ChangeLanguage saves the projects configuration and reads the language file of the culture.
            _projects.ProjectConfiguration.CurrentCulture = "de-DE";
            WELDATECApplicationSettings.CurrentCulture = "de-DE";
            _projects.SaveProjectConfigurationFile();

            _projects.LoadProjectConfiguration();
            Assert.Equal("de-DE", _projects.ProjectConfiguration.CurrentCulture);
            Assert.Equal(Path.Combine(_root, "Languages", "de-DE", "Shell.xml"), WELDATECApplicationSettings.GetPLLanguageFile("Shell.xml"));
            WELDATECApplicationSettings.CurrentCulture = "en-US";
        }
    }
}
