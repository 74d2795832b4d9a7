/*
 * Writes a logger configuration with two file listeners and two categories, routes messages
 * through PlatformDiagnosticLogger, and reads the resulting files back. The test checks which
 * severities reach each file, the format each listener applies, and that an unknown category
 * writes nothing. The configuration file must be set on DiagnosticLogger before the adapter is
 * created and used.
 */
using System;
using System.IO;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Logger;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class LoggingTests : TemporaryRootTests
    {
        public LoggingTests()
            : base("logging")
        {
        }

        [Fact]
        public void ConfiguredCategoriesAreWrittenToTheirFilesAtTheirLevel()
        {
            string config = WELDATECApplicationSettings.GetWELDATECDiagnosticLogConfigFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            // Listeners are numbered by their position, 0 and 1. A component's listenerid names
            // one of them, or several separated by |, and sourcelevel sets the lowest severity the
            // component lets through.
            File.WriteAllText(config,
                "<LoggerConfiguration><Listeners>" +
                "<listener type='rollingflatfile' filename='Platform.log' rollfileexistbehaviour='increment' rollinterval='day'" +
                " rollsizekb='1024' timestamppattern='yyyy-MM-dd'><formatter format='{severity}|{category}|{message}'/></listener>" +
                "<listener type='flatfile' filename='Errors.log'><formatter format='{message}'/></listener>" +
                "</Listeners><Components>" +
                "<Component name='Platform' listenerid='0' sourcelevel='1' autoflush='true'/>" +
                "<Component name='Security' listenerid='0|1' sourcelevel='3' autoflush='true'/>" +
                "</Components></LoggerConfiguration>");

            DiagnosticLogger.LoggerConfigurationFile = config;
            PlatformDiagnosticLogger.Instance.Logger = new DiagnosticLoggerAdapter();
            var logger = PlatformDiagnosticLogger.Instance.Logger;
            logger.Info("Platform", "started");
            logger.Warning("Platform", "slow");
            logger.Error("Platform", "failed", "at A");
            logger.Critical("Platform", "broken", "at B");
            // Security's sourcelevel of 3 lets Error through but drops Info, so this line appears
            // in neither file.
            logger.Info("Security", "hidden by level");
            logger.Error("Security", "denied", "at C");
            // A category missing from Components writes nowhere.
            logger.Info("Unknown", "no such category");

            // An Error or Critical call joins its message and its second argument with " \t "
            // before the listener's format is applied.
            Assert.Equal(new[]
            {
                "Information|Platform|started",
                "Warning|Platform|slow",
                "Error|Platform|failed \t at A",
                "Critical|Platform|broken \t at B",
                "Error|Security|denied \t at C"
            }, ReadLines(Path.Combine(WELDATECApplicationSettings.DiagnosticLoggingPath, "Platform.log")));
            // Only Security lists listener 1, and that listener's format is the bare message.
            Assert.Equal(new[] { "denied \t at C" },
                ReadLines(Path.Combine(WELDATECApplicationSettings.DiagnosticLoggingPath, "Errors.log")));
        }

        static string[] ReadLines(string path)
        {
            // FileShare.ReadWrite lets the file be opened while the logger may still hold it open
            // for writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // TrimEnd drops the final line break, so the split yields no empty last entry.
                return reader.ReadToEnd().TrimEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
        }
    }
}
