using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.ProjectDownloadWSHCommunication;

namespace EVRELIO.Tests
{
    /// <summary>
    /// Base of the tests that run the application on a fresh temporary root folder, deleted after each test.
    /// </summary>
    public abstract class TemporaryRootTests : IDisposable
    {
        protected readonly string _root;

        protected TemporaryRootTests(string name)
        {
            _root = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            WELDATECApplicationSettings.RootFolder = _root;
        }

        /// <summary>
        /// Copies the stylesheet that the variable manager loads, which ships beside the main code, under the root.
        /// </summary>
        protected static void CopyShippedStylesheet()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "NamespaceName", "PLSchemaPath");
            string stylesheet = WELDATECApplicationSettings.GetPLConfigFilePath("NamespaceName", "PLSchemaPath");
            Directory.CreateDirectory(Path.GetDirectoryName(stylesheet));
            File.Copy(shipped, stylesheet);
        }

        /// <summary>
        /// Opens the designer's project download service on 127.0.0.1 and a free port, which it returns.
        /// </summary>
        protected static string OpenDownloadServiceOnFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            var host = ProjectDownloadWSHCommunicationHandler.Instance;
            host.WHSIPAddress = "127.0.0.1";
            host.WHSPortNumber = port;
            host.OpenWebServiceHostForProjectDownload();
            return port;
        }

        public virtual void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }
    }
}
