/*
 * Runs the ThemeManager singleton against an empty temporary root. It creates, renames, applies,
 * edits and deletes themes. Between steps it drops the singleton, so each new Instance has to
 * rebuild its state from what the earlier steps saved. The xUnit collection keeps these tests from
 * running in parallel with others that share the static application settings.
 */
using System.IO;
using System.Linq;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Theme;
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
            // The singleton is static, so clearing it here and in Dispose keeps a manager built by
            // another test from leaking into this one.
            ThemeManager._Instance = null;
        }

        public override void Dispose()
        {
            ThemeManager._Instance = null;
            base.Dispose();
        }

        // The designer's next start reads the themes from disk again.
        static ThemeManager Restarted()
        {
            ThemeManager._Instance = null;
            return ThemeManager.Instance;
        }

        [Fact]
        public void ThemesAreCreatedRenamedAppliedAndDeletedOnAFreshFolder()
        {
            ThemeManager themes = ThemeManager.Instance;
            Assert.True(themes.IsDefaultTheme());
            // On a fresh folder the current theme is the default one, and it holds no style for
            // code 100.
            Assert.Null(themes.GetGalneraStyleFromCurrentTheme(100));

            // ThemeWindow and ThemeImportWindow create themes with their styles through CreateNewTheme.
            IfFaceTheme dark = themes.GetNewThemeInfo();
            dark.ThemeName = "Dark";
            dark.GalneraThemes[300] = new GalneraThemeRecord { GalneraCode = 300, GalneraParametersString = "style-300" };
            Assert.True(themes.CreateNewTheme(dark));
            IfFaceTheme light = themes.GetNewThemeInfo();
            light.ThemeName = "Dark";
            // A second theme named "Dark" is refused on creation. A rename onto an existing name
            // is refused in the same way, and renaming to a free name succeeds.
            Assert.False(themes.CreateNewTheme(light));
            light.ThemeName = "Light";
            Assert.True(themes.CreateNewTheme(light));
            Assert.False(themes.RenameTheme(light.ThemeID, "Dark"));
            Assert.True(themes.RenameTheme(light.ThemeID, "Bright"));

            themes = Restarted();
            // The list is compared in order. It holds the built-in "Classic" theme plus the two
            // created themes, with "Light" now under its new name.
            Assert.Equal(new[] { "Bright", "Classic", "Dark" }, themes.GetThemeList().Select(t => t.ThemeName));
            themes.ApplyTheme(dark.ThemeID);
            Assert.Equal("style-300", themes.GetGalneraStyleFromCurrentTheme(300));
            // The removal is saved. After another restart, applying Dark again finds no style for
            // 300.
            Assert.True(themes.RemoveGalneraStyleFromCurrentTheme(300));
            themes = Restarted();
            themes.ApplyTheme(dark.ThemeID);
            Assert.Null(themes.GetGalneraStyleFromCurrentTheme(300));

            // Deleting ID 100 is refused. Deleting the applied Dark theme succeeds, makes the
            // default current again and removes the folder named after Dark's ID.
            Assert.False(themes.DeleteTheme(100));
            Assert.True(themes.DeleteTheme(dark.ThemeID));
            Assert.True(themes.IsDefaultTheme());
            Assert.False(Directory.Exists(Path.Combine(WELDATECApplicationSettings.GetThemeDataFolderPath(), dark.ThemeID.ToString())));
            Assert.Equal(new[] { "Bright", "Classic" }, Restarted().GetThemeList().Select(t => t.ThemeName));
        }
    }
}
