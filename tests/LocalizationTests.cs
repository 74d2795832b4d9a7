using System;
using System.ComponentModel;
using System.IO;
using EVRELIO.WELDATEC.BririRio.Entities.PL;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Localization;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class LocalizationTests : IDisposable
    {
        readonly string _root = Path.Combine(Path.GetTempPath(), "localization-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void StringsAndEnumTextsComeFromTheLanguageFile()
        {
            WELDATECApplicationSettings.RootFolder = _root;
            string languageFile = WELDATECApplicationSettings.GetPLLanguageFile("Strings.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(languageFile));
            File.WriteAllText(languageFile,
                "<AppDataSettings><Setting Key='btnOk' Value='Okay' />" +
                "<Setting Key='AlarmSeverity.Critical' Value='Severe' /></AppDataSettings>");

            LocalizationManager.ResourceFile = languageFile;

            Assert.Equal("Okay", LocalizationManager.GetString("btnOk"));
            Assert.Equal("Severe", TypeDescriptor.GetConverter(typeof(AlarmSeverity)).ConvertToString(AlarmSeverity.Critical));
        }
    }
}
