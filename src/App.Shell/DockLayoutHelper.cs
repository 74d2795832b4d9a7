/*
 * Gathers static helpers for the designer shell: mode and flag values shared process-wide through
 * static fields, unit conversion and formatting for timing values, creation and removal of a
 * RunOnly startup shortcut, localized dock captions, a forced garbage collection and a fixed list
 * of allowed sizes. The static constructor runs once before any member is used and seeds both
 * modes from application defaults. CreateStartupShortcut and RemoveStartupShortcut derive the same
 * link path, so they must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using Divelements.SandDock;

public sealed class DockLayoutHelper
{
    private static Boolean isEnabled;
    private static Byte firstMode;
    private static Byte secondMode;
    private static String label;
    private static Boolean shortcutEnabled;
    /// <summary>
    /// Readonly fixes only the reference; the list itself is handed out by GetAllowedSizes, and
    /// callers can change its contents.
    /// </summary>
    private static readonly List<int> allowedSizes;

    static DockLayoutHelper()
    {
        allowedSizes = new List<int>() { 8, 10, 16, 32 };

        // Byte.TryParse sets the out value to 0 when parsing fails, so an unparsable default
        // leaves that mode at 0; the second parse overwrites the reused variable either way.
        Byte @result = 0;
        Byte.TryParse(ApplicationComponents.FirstModeDefault, out @result);
        SetFirstMode(@result);
        Byte.TryParse(ApplicationComponents.SecondModeDefault, out @result);
        SetSecondMode(@result);
    }

    public static Boolean GetIsEnabled()
    {
        return isEnabled;
    }

    public static void SetIsEnabled(Boolean @isEnabled)
    {
        DockLayoutHelper.isEnabled = @isEnabled;
    }

    public static Byte GetFirstMode()
    {
        return firstMode;
    }

    public static void SetFirstMode(Byte @mode)
    {
        firstMode = @mode;
    }

    public static Byte GetSecondMode()
    {
        return secondMode;
    }

    public static void SetSecondMode(Byte @mode)
    {
        secondMode = @mode;
    }

    public static String GetLabel()
    {
        return label;
    }

    public static void SetLabel(String @label)
    {
        DockLayoutHelper.label = @label;
    }

    public static String BuildMessage(int @freq, String @fromUnit)
    {
        // Builds text only, e.g. freq 50 and fromUnit "ms" give "1/(50ms)s".
        return "1/(" + @freq.ToString() + @fromUnit + ")s";
    }

    public static Double TruncateToMillis(Double @speed)
    {
        // Truncates toward zero at three decimals by scaling through an int, e.g. 1.23456 becomes
        // 1234 and then 1.234, and -1.2349 becomes -1.234.
        return (int)(@speed * 1000) / 1000.0d;
    }

    public static Double ConvertTimespan(Double @speed, TimespanUnit @fromUnit, TimespanUnit @toUnit)
    {
        Double @returnValue = (Double)0.0;

        // Equal units return the input unchanged, which is why the inner switches have no
        // same-unit case.
        if (@fromUnit == @toUnit)
            return @speed;

        // Converting to a smaller unit multiplies and converting to a larger one divides, e.g. 2
        // Hours to Seconds gives 2*60*60 = 7200, and 1500 Millisecond to Seconds gives 1.5; any
        // pair not listed leaves the result at 0.0.
        switch (@fromUnit)
        {
            case TimespanUnit.Hours:
                switch(@toUnit)
                {
                    case TimespanUnit.Minutes:
                        @returnValue = @speed * (Double)60.0;
                        break;
                    case TimespanUnit.Seconds:
                        @returnValue = @speed * (Double)60.0 * (Double)60.0;
                        break;
                    case TimespanUnit.Millisecond:
                        @returnValue = @speed * (Double)60.0 * (Double)60.0 * (Double)1000.0;
                        break;
                }

                break;
            case TimespanUnit.Minutes:
                switch (@toUnit)
                {
                    case TimespanUnit.Hours:
                        @returnValue = @speed / (Double)60.0;
                        break;
                    case TimespanUnit.Seconds:
                        @returnValue = @speed * (Double)60.0;
                        break;
                    case TimespanUnit.Millisecond:
                        @returnValue = @speed * (Double)60.0 * (Double)1000.0;
                        break;
                }

                break;
            case TimespanUnit.Seconds:
                switch (@toUnit)
                {
                    case TimespanUnit.Hours:
                        @returnValue = @speed / (Double) 3600.0;
                        break;
                    case TimespanUnit.Minutes:
                        @returnValue = @speed / (Double)60.0;
                        break;
                    case TimespanUnit.Millisecond:
                        @returnValue = @speed * (Double)1000.0;
                        break;
                }
                break;

            case TimespanUnit.Millisecond:
                switch (@toUnit)
                {
                    case TimespanUnit.Hours:
                        @returnValue = @speed / (Double)3600000.0;
                        break;
                    case TimespanUnit.Minutes:
                        @returnValue = @speed / (Double)60000.0;
                        break;
                    case TimespanUnit.Seconds:
                        @returnValue = @speed / (Double)1000.0;
                        break;
                }
                break;
        }

        return @returnValue;
    }

    public static String ResolveShortcutPath(String @path)
    {
        return null;
    }

    public static String ResolveLinkTarget(String @path)
    {
        return null;
    }

    public static Boolean GetShortcutEnabled()
    {
        return shortcutEnabled;
    }

    public static void SetShortcutEnabled(Boolean @enabled)
    {
        shortcutEnabled = @enabled;
    }

    public static void CreateStartupShortcut()
    {
        // A missing Bin setting makes the link name just "-RunOnly.lnk", because concatenating
        // null adds nothing.
        String @binPath = ConfigurationManager.AppSettings["Bin"];
        // CommonStartup is the all-users Startup folder, so the link applies to every user who
        // signs in.
        String @startUpdDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
        string @linkName = @binPath + "-RunOnly.lnk";
        String @shotcutFilePath = System.IO.Path.Combine(@startUpdDirPath, @linkName);
        // An existing link is left untouched, so new target, icon or argument values take effect
        // only after RemoveStartupShortcut has run.
        if (!File.Exists(@shotcutFilePath))
        {
            String @applicationPath = WELDATECApplicationSettings.GetPLAssemblyPath(@"UOAZMqAyZujhIdnUyVaS");
            string @description = @binPath;
            String @iconFilePath = WELDATECApplicationSettings.GetPLImageFilePath(@"UOAZMqAyZujhIdnUyVaS", @"PLProjectDownloader_Light.ico");
            var @shortcut = new ShellLink();
            try
            {
                @shortcut.Arguments = @"-profile=""RunOnly""";
                @shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(@applicationPath);
                @shortcut.Target = @applicationPath;
                @shortcut.Description = @description;
                @shortcut.IconPath = @iconFilePath;
                @shortcut.Save(@shotcutFilePath);
            }
            finally
            {
                @shortcut.Dispose();
            }
        }
    }

    public static void RemoveStartupShortcut()
    {
        // This must build exactly the same path as CreateStartupShortcut, or the created link
        // would not be found and deleted.
        String @binPath = ConfigurationManager.AppSettings["Bin"];
        String @startUpdDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
        string @linkName = @binPath + "-RunOnly.lnk";
        String @shotcutFilePath = System.IO.Path.Combine(@startUpdDirPath, @linkName);
        if (File.Exists(@shotcutFilePath))
        {
            File.Delete(@shotcutFilePath);
        }
    }

    /// <summary>
    /// localized default window border caption texts.
    /// </summary>
    public static void LocalizeDockSite(DockSite @dockSite)
    {
        // A null site is ignored; otherwise five caption strings are replaced with text looked up
        // by key.
        if (@dockSite != null)
        {
            @dockSite.LanguageStrings.ActiveFiles = LocalizationManager.GetString("INSqEa7f");
            @dockSite.LanguageStrings.ActiveToolWindows = LocalizationManager.GetString("2sXHsNRx");
            @dockSite.LanguageStrings.AutoHide = LocalizationManager.GetString("hgvjKymT");
            @dockSite.LanguageStrings.Close = LocalizationManager.GetString("vFhjGMsF");
            @dockSite.LanguageStrings.WindowOptions = LocalizationManager.GetString("qjvoybFf");
        }
    }

    public static void CollectGarbage()
    {
        // The first collections queue objects that have finalizers and wait for those finalizers
        // to run. The next pass reclaims what they released, and the last call forces a blocking
        // collection of every generation.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
    }

    public static List<int> GetAllowedSizes()
    {
        // Returns the shared list itself, not a copy, so adding 64 here makes 64 visible to all
        // later callers.
        return allowedSizes;
    }
}
