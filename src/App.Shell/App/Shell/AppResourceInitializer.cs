using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;

namespace App.Shell
{
    /// <summary>
    /// Loads the application's theme resources again after the themes on disk changed (an import
    /// rewrote theme.info): the theme manager reads its themes anew and applies the current theme again,
    /// or the one it starts with when the current theme is gone.
    /// </summary>
    public static class AppResourceInitializer
    {
        public static void LoadAppResource()
        {
            long currentThemeId = ThemeManager.Instance.CurrentTheme.ThemeID;
            ThemeManager._Instance = null;
            if (ThemeManager.Instance.GetTheme(currentThemeId) != null)
            {
                ThemeManager.Instance.ApplyTheme(currentThemeId);
            }
        }
    }
}
