using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
            ProjectDownloadWSHCommunicationHandler.Instance.CloseWebServiceHost();
            base.Dispose();
        }

        [Fact]
        public void ServiceSendsTheProjectConfigurationAndZippedCompiledScreens()
        {
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            string config = WELDATECApplicationSettings.GetCommonProjectConfigFileName();
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "<Projects />");
            foreach (string id in new[] { "P1", "P2" })
            {
                string screens = Path.Combine(WELDATECApplicationSettings.GetProjectCompiledScreensFolderPath(id), "Main");
                Directory.CreateDirectory(screens);
                File.WriteAllText(Path.Combine(screens, id + ".bin"), id);
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var handler = ProjectDownloadWSHCommunicationHandler.Instance;
            handler.WHSIPAddress = "127.0.0.1";
            handler.WHSPortNumber = port.ToString();
            handler.OpenWebServiceHostForProjectDownload();

            string baseUri = "http://127.0.0.1:" + port;
            Assert.Equal("<Projects />", Encoding.UTF8.GetString(Post(baseUri + "/DownloadProjectConfigurationFile/", "application/octet-stream", "")));
            using (var zip = new ZipArchive(new MemoryStream(Post(baseUri + "/DownloadCompiledScreenFiles/", "application/json", "[\"P1\",\"P2\",\"..\"]"))))
            {
                Assert.Equal(new[] { "Files/P1/Main/P1.bin", "Files/P2/Main/P2.bin" },
                    zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));
            }
        }

        // Mono's WCF fails on an empty body sent as JSON, so the call without data names no JSON type.
        static byte[] Post(string uri, string contentType, string body)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = contentType;
                return client.UploadData(uri, "POST", Encoding.UTF8.GetBytes(body));
            }
        }
    }
}
