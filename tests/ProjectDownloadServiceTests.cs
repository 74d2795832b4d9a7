/*
 * Exercises the download service end to end. The service is opened on a free port, and the
 * executor-side client fetches the project configuration text and a zip of the compiled screens
 * for the listed project ids. Each test lays out its files under the temporary root before opening
 * the service. Dispose closes the host so the next test can open it again.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using EVRELIO.EXECUTOR.Subsystem.BusinessFramework.Managers;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class ProjectDownloadServiceTests : TemporaryRootTests
    {
        public ProjectDownloadServiceTests()
            : base("download")
        {
        }

        public override void Dispose()
        {
            // Closes the singleton's host, which every test here opens.
            ProjectDownloadWSHCommunicationHandler.Instance.CloseWebServiceHost();
            base.Dispose();
        }

        [Fact]
        public void ExecutorDownloadsTheProjectConfigurationAndTheZippedCompiledScreensOfTheProjectsItNames()
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            string config = WELDATECApplicationSettings.GetCommonProjectConfigFileName();
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            // The configuration is returned as written, so the first download can be compared
            // against this text.
            File.WriteAllText(config, "<Projects />");
            foreach (string id in new[] { "P1", "P2" })
            {
                string screens = Path.Combine(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(id), "Main");
                Directory.CreateDirectory(screens);
                // Each project gets one file under Main in its compiled-screens folder, holding
                // the project id as its text.
                File.WriteAllText(Path.Combine(screens, id + ".bin"), id);
            }

            // The shell's start opens the service at the configured address and the project port.
            string port = OpenDownloadServiceOnFreePort();

            // The executor's client; a name that leaves the compiled screens folder is skipped.
            var client = CommunicationHelperManager.Instance;
            // The configuration download returns a stream, which is read whole here.
            Assert.Equal("<Projects />", new StreamReader(client.DownloadProjectConfigurationFile("127.0.0.1", port)).ReadToEnd());
            // The ids are sent as a JSON array; the ".." entry would resolve outside the
            // compiled-screens folder.
            using (var zip = new ZipArchive(client.DownloadCompiledScreenFiles("127.0.0.1", port, "[\"P1\",\"P2\",\"..\"]")))
            {
                // Separators are made uniform before comparing, since entry names may use
                // backslashes.
                Assert.Equal(new[] { "Files/P1/Main/P1.bin", "Files/P2/Main/P2.bin" },
                    zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));
            }
        }

        [Fact]
        public void ProjectWithNothingCompiledYetLeavesTheOtherProjectsInTheDownload()
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            string screens = Path.Combine(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath("P1"), "Main");
            Directory.CreateDirectory(screens);
            File.WriteAllText(Path.Combine(screens, "P1.bin"), "P1");
            // P2's folder exists but holds no files.
            Directory.CreateDirectory(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath("P2"));
            string port = OpenDownloadServiceOnFreePort();

            using (var zip = new ZipArchive(CommunicationHelperManager.Instance.DownloadCompiledScreenFiles("127.0.0.1", port, "[\"P1\",\"P2\"]")))
            {
                // Only P1's file is zipped; the empty P2 folder adds no entry and does not stop
                // the download.
                Assert.Equal(new[] { "Files/P1/Main/P1.bin" }, zip.Entries.Select(e => e.FullName.Replace('\\', '/')));
            }
        }
    }
}
