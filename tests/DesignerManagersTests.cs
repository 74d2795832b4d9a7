using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Serializer;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class DesignerManagersTests : TemporaryRootTests
    {
        public DesignerManagersTests()
            : base("designer")
        {
            ThemeManager._Instance = null;
        }

        public override void Dispose()
        {
            ThemeManager._Instance = null;
            base.Dispose();
        }

        static SerializableDictionary<long, IfFaceTheme> ThemeInfoOnDisk()
        {
            string file = Path.Combine(WELDATECApplicationSettings.GetThemeDataFolderPath(), "theme.info");
            return (SerializableDictionary<long, IfFaceTheme>)WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<long, IfFaceTheme>), file);
        }

        [Fact]
        public void ThemesAreCreatedRenamedAppliedAndDeletedOnAFreshFolder()
        {
            ThemeManager themes = ThemeManager.Instance;
            Assert.True(themes.IsDefaultTheme());
            Assert.Null(themes.GetGalneraStyleFromCurrentTheme(100));

            IfFaceTheme dark = themes.GetNewThemeInfo();
            dark.ThemeName = "Dark";
            Assert.True(themes.CreateNewTheme(dark));
            IfFaceTheme light = themes.GetNewThemeInfo();
            light.ThemeName = "Light";
            Assert.True(themes.CreateNewTheme(light));
            Assert.False(themes.RenameTheme(light.ThemeID, "Dark"));
            Assert.True(themes.RenameTheme(light.ThemeID, "Bright"));
            Assert.Equal(new[] { "Bright", "Classic", "Dark" }, ThemeInfoOnDisk().Values.Select(t => t.ThemeName).OrderBy(n => n));

            string darkData = Path.Combine(WELDATECApplicationSettings.GetThemeDataFolderPath(), dark.ThemeID.ToString(), "theme.data");
            var records = new SerializableDictionary<int, GalneraThemeRecord>();
            records[300] = new GalneraThemeRecord { GalneraCode = 300, GalneraParametersString = "style-300" };
            WELDATECSerializer.Serialize(records, darkData);
            themes.ApplyTheme(dark.ThemeID);
            Assert.Equal("style-300", themes.GetGalneraStyleFromCurrentTheme(300));
            Assert.True(themes.RemoveGalneraStyleFromCurrentTheme(300));
            Assert.Empty((SerializableDictionary<int, GalneraThemeRecord>)WELDATECSerializer.DeSerialize(typeof(SerializableDictionary<int, GalneraThemeRecord>), darkData));

            Assert.False(themes.DeleteTheme(100));
            Assert.True(themes.DeleteTheme(dark.ThemeID));
            Assert.True(themes.IsDefaultTheme());
            Assert.False(Directory.Exists(Path.GetDirectoryName(darkData)));
            ThemeManager._Instance = null;
            Assert.Equal(new[] { "Bright", "Classic" }, ThemeManager.Instance.GetThemeList().Select(t => t.ThemeName));
        }

        [Fact]
        public void CompilationErrorsAndWarningsAreListedAndRaised()
        {
            // AddErrors and AddWarnings hand these delegates to the WPF dispatcher, which Mono lacks.
            IfFaceCompilationLog log = IfFaceCompilationLog.Instance;
            log.ClearAll();
            var raised = new List<string>();
            IfFaceCompilationLog.CompilationErrorAddedEventHandler onError = e => raised.Add("error " + e.Message);
            IfFaceCompilationLog.CompilationErrorAddedEventHandler onWarning = e => raised.Add("warning " + e.Message);
            log.CompilationErrorAdded += onError;
            log.CompilationWarningAdded += onWarning;
            try
            {
                Dispatched(log, "addErrorDelegate")(new IfFaceCompilationLogEntry { Message = "no variable", ScreenId = 3 });
                Dispatched(log, "addWarningDelegate")(new IfFaceCompilationLogEntry { Message = "unused" });

                Assert.Equal(new[] { "error no variable", "warning unused" }, raised);
                Assert.Equal(3, Assert.Single(log.CompilationErrors).ScreenId);
                Assert.Equal("unused", Assert.Single(log.CompilationWarnings).Message);
                log.ClearAll();
                Assert.Empty(log.CompilationErrors);
            }
            finally
            {
                log.CompilationErrorAdded -= onError;
                log.CompilationWarningAdded -= onWarning;
            }
        }

        static Action<IfFaceCompilationLogEntry> Dispatched(IfFaceCompilationLog log, string field)
        {
            return (Action<IfFaceCompilationLogEntry>)typeof(IfFaceCompilationLog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
        }
    }
}
