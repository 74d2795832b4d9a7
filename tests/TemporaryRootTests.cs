using System;
using System.IO;
using EVRELIO.WELDATEC.Common;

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

        public virtual void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }
    }
}
