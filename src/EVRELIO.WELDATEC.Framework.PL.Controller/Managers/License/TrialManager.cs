using System;
using System.IO;
using EVRELIO.WELDATEC.Common;

namespace EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License
{
    /// <summary>
    /// Trial of an unlicensed installation. The trial starts on the first check, which writes its
    /// start time to EVRELIO.WELDATEC\Trial.dat in the user's application-data folder (which no setting of
    /// the program moves), and lasts TrialDays. The file also keeps the last time seen: a clock set back
    /// before it, or an unreadable file, ends the trial.
    /// </summary>
    public static class TrialManager
    {
        private const int TrialDays = 30;

        private static string TrialFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EVRELIO.WELDATEC", "Trial.dat"); }
        }

        /// <summary>
        /// Whether the product runs unlicensed, as a trial.
        /// </summary>
        public static bool IsInTrialPeriod()
        {
            return LicenseManager.Instance.ProductVersion == ProductVersion.Trial;
        }

        /// <summary>
        /// Whether the trial has not ended.
        /// </summary>
        public static bool IsTrialValid()
        {
            long now = DateTime.UtcNow.Ticks;
            long start = now;
            long lastSeen = now;
            if (File.Exists(TrialFilePath))
            {
                string[] lines = File.ReadAllLines(TrialFilePath);
                if (lines.Length != 2 || !long.TryParse(lines[0], out start) || !long.TryParse(lines[1], out lastSeen) || now < lastSeen || lastSeen < start)
                {
                    return false;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(TrialFilePath));
            File.WriteAllLines(TrialFilePath, new[] { start.ToString(), now.ToString() });
            return new TimeSpan(now - start) < TimeSpan.FromDays(TrialDays);
        }
    }
}
