/*
 * Checks that user-interface strings and enum display texts are read from the language file named
 * by LocalizationManager.ResourceFile. A key with no entry there comes back as the key text
 * itself. Each test writes its own Strings.xml under the temporary root before pointing the
 * manager at it.
 */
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
    public class LocalizationTests : TemporaryRootTests
    {
        public LocalizationTests()
            : base("localization")
        {
        }

        [Fact]
        public void StringsAndEnumTextsComeFromTheLanguageFile()
        {
            // The language file's path under the temporary root; its folder is created before
            // writing.
            string languageFile = WELDATECApplicationSettings.GetPLLanguageFile("Strings.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(languageFile));
            File.WriteAllText(languageFile,
                "<AppDataSettings><Setting Key='btnOk' Value='Okay' />" +
                "<Setting Key='AlarmSeverity.Critical' Value='Severe' /></AppDataSettings>");

            // Every later GetString and enum conversion reads from this file.
            LocalizationManager.ResourceFile = languageFile;

            Assert.Equal("Okay", LocalizationManager.GetString("btnOk"));
            // The enum's type converter looks up the key made from the type name and the member
            // name, here AlarmSeverity.Critical.
            Assert.Equal("Severe", TypeDescriptor.GetConverter(typeof(AlarmSeverity)).ConvertToString(AlarmSeverity.Critical));
        }

        [Fact]
        public void AKeyTheLanguageFileLacksShowsAsTheKey()
        {
            string languageFile = WELDATECApplicationSettings.GetPLLanguageFile("Strings.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(languageFile));
            File.WriteAllText(languageFile, "<AppDataSettings><Setting Key='btnOk' Value='Okay' /></AppDataSettings>");

            LocalizationManager.ResourceFile = languageFile;

            // The file holds only btnOk, so the lookup falls back to returning the requested key
            // unchanged.
            Assert.Equal("Title_Assign_Configuration", LocalizationManager.GetString("Title_Assign_Configuration"));
        }
    }
}
