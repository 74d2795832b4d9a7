/*
 * Tests of what the shell's package and screen-import dialogs do on disk, run on a fresh root
 * through the project manager singleton. The constructor unloads and reloads the project
 * configuration, and Dispose unloads it again, so no project state carries between tests. One test
 * packs a staging folder into a zip package. The other fits a screen from a larger project to a
 * smaller one and reopens it.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// What the shell's package and import dialogs end in, through the deepest non-WPF classes they call
    /// (the dialogs themselves are WPF windows and are followed through the code only).
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class ShellPackagesTests : TemporaryRootTests
    {
        /// <summary>
        /// This is a process-wide singleton shared with the other test classes; hence the unload
        /// calls around each test.
        /// </summary>
        readonly ProjectManager _projects = ProjectManager.Instance;

        public ShellPackagesTests()
            : base("shellpackages")
        {
            // The variable manager loads this stylesheet when projects are created or opened.
            CopyShippedStylesheet();
            _projects.UnloadProject();
            _projects.LoadProjectConfiguration();
        }

        public override void Dispose()
        {
            _projects.UnloadProject();
            base.Dispose();
        }

        /// <summary>
        /// CreateNewProject must set ProjectId, because callers use it to find the project's
        /// folders.
        /// </summary>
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
        public void StagingFolderIsPackedBesideItselfUnderTheNameTheImportLooksForReplacingAnOlderPackage()
        {
            // ImportProjectsWindow packs its staging folder <name> with SyncProjectManager and reads <name> + LockFileExtention back.
            string staging = Path.Combine(_root, "Export", "Pack");
            Directory.CreateDirectory(Path.Combine(staging, "42", "Screens"));
            File.WriteAllText(Path.Combine(staging, "Pack" + VLDResources.ProjectConfigFile), "<ProjectsConfiguration />");
            File.WriteAllText(Path.Combine(staging, "42", "Screens", "screen.txt"), "main");
            string package = Path.Combine(_root, "Export", "Pack" + VLDResources.LockFileExtention);
            // A stale file already sits at the package path, so the assertion also checks that
            // packing replaces it.
            File.WriteAllText(package, "older package");

            // The constructor alone does the packing; the instance is not kept.
            new SyncProjectManager(staging, true);

            using (var zip = new ZipArchive(File.OpenRead(package)))
            {
                // Entry names are relative to the staging folder. Ordinal order puts "42/..."
                // before "Pack..." because '4' sorts before 'P'.
                Assert.Equal(new[] { "42/Screens/screen.txt", "Pack" + VLDResources.ProjectConfigFile },
                    zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n, System.StringComparer.Ordinal));
            }
        }

        [Fact]
        public void ScreenCopiedToAProjectOfAnotherResolutionTakesItsResolutionAndComesBackWithIt()
        {
            // ScreenImportWindow, mode Project: the copy, of the source project's size, is fitted to the target through ScreenLoader.
            Project target = CreateProject("Small", 320, 240);
            // The source is 800x600 and the target 320x240, so the size check below must report a
            // mismatch.
            Project source = CreateProject("Large", 800, 600);
            Screen copy = ScreenManager.Instance.GetNewScreenInfo();
            copy.Name = "Main";
            copy.ScreenWidth = source.ProjectWidthInResolution;
            copy.ScreenHeight = source.ProjectHeightInResolution;
            Assert.False(ScreenLoader.GetInstance().IsScreenSizeMatching(copy, target));
            // The screen is saved under the target's screens folder, in a subfolder named after
            // its id.
            ScreenLoader.GetInstance().ScaleAndSaveScreen(copy, target,
                Path.Combine(WELDATECApplicationSettings.GetProjectScreensFolderPath(target.ProjectId.ToString()), copy.ScreenId.ToString()));

            // Unloading and reopening forces the screen to be read back from disk rather than from
            // memory.
            _projects.UnloadProject();
            _projects.OpenProject(target.ProjectId);
            // Single also checks that the target holds no screen other than the scaled copy.
            Screen reopened = ScreenManager.Instance.GetScreens().Single();
            Assert.Equal("Main", reopened.Name);
            Assert.Equal(320, reopened.ScreenWidth);
            Assert.Equal(240, reopened.ScreenHeight);
        }
    }
}
