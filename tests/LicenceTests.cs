/*
 * Checks licensing and the trial period against a temporary root. XDG_CONFIG_HOME is pointed at
 * that root, so the trial record is written there. Every test works through the one LicenseManager
 * instance and the static TrialManager checks. TrialAt sets up a trial case by writing two tick
 * counts into the record and then asking TrialManager whether the trial still holds. The
 * constructor must redirect the variable before any trial check runs, and Dispose puts it back.
 */
using System;
using System.IO;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using Xunit;

namespace EVRELIO.Tests
{
    /// <summary>
    /// Sharing this collection with the other fixtures that change WELDATECApplicationSettings
    /// makes xUnit run them one after another. That matters here because the environment variable
    /// set below is process-wide.
    /// </summary>
    [Collection("WELDATECApplicationSettings")]
    public class LicenceTests : TemporaryRootTests
    {
        // The trial record lies in the user's application-data folder, which Mono takes from XDG_CONFIG_HOME:
        // the tests point it at their temporary root, inside this process only.
        readonly string _configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly string _trialFile;

        public LicenceTests()
            : base("licence")
        {
            // Field initializers run before this body, so _configHome already holds the value from
            // before this change.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            // The trial record's path once the application-data folder resolves to the temporary
            // root.
            _trialFile = Path.Combine(_root, "EVRELIO.WELDATEC", "Trial.dat");
        }

        public override void Dispose()
        {
            // Restored before base.Dispose, so the next fixture sees the process's own setting
            // again.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
            base.Dispose();
        }

        [Fact]
        public void KeysAreRefusedAndAStoredLicenceDoesNotLicenseTheNextStart()
        {
            LicenseManager licence = LicenseManager.Instance;
            // The registration check refuses this product and licence key pair.
            Assert.False(licence.ValidateRegistrationKey("PRODUCT-KEY", ProductVersion.Enterprise, ProductName.Telco_Premium, "LICENCE-KEY"));

            licence.UpdateProductKey("PRODUCT-KEY");
            licence.UpdateProductName(ProductName.Telco_Premium.ToString());
            licence.UpdateProductVersion(ProductVersion.Enterprise.ToString());
            licence.UpdateLicenseKey("LICENCE-KEY");
            // Passing true lets Activator call the non-public constructor, which gives a second
            // instance next to the singleton. Its values must therefore come from what the updates
            // stored, not from the singleton's fields.
            var restarted = (LicenseManager)Activator.CreateInstance(typeof(LicenseManager), true);

            Assert.Equal("PRODUCT-KEY", restarted.ProductKey);
            Assert.Equal(ProductName.Telco_Premium, restarted.ProductName);
            // The key and name come back as stored, but the version reads Trial although
            // Enterprise was stored, and the trial period still holds.
            Assert.Equal(ProductVersion.Trial, restarted.ProductVersion);
            Assert.True(TrialManager.IsInTrialPeriod());
        }

        [Fact]
        public void TrialStartsOnFirstRunLastsThirtyDaysAndEndsWhenTheClockGoesBack()
        {
            Assert.False(File.Exists(_trialFile));
            // The first check finds no record and creates one, as the next assert shows.
            Assert.True(TrialManager.IsTrialValid());
            Assert.True(File.Exists(_trialFile));

            long now = DateTime.UtcNow.Ticks;
            // With a start 29 days back and a last run one day back, the trial holds. Moving the
            // start to 31 days back ends it. A last-seen time one hour ahead of now, as after the
            // clock is set back, ends it even though the start is only a day old.
            Assert.True(TrialAt(_trialFile, now - TimeSpan.FromDays(29).Ticks, now - TimeSpan.FromDays(1).Ticks));
            Assert.False(TrialAt(_trialFile, now - TimeSpan.FromDays(31).Ticks, now - TimeSpan.FromDays(1).Ticks));
            Assert.False(TrialAt(_trialFile, now - TimeSpan.FromDays(1).Ticks, now + TimeSpan.FromHours(1).Ticks));
        }

        [Fact]
        public void ExpiredTrialIsRefusedAtEveryGateAndAMovedDataRootDoesNotReopenIt()
        {
            long now = DateTime.UtcNow.Ticks;
            Assert.False(TrialAt(_trialFile, now - TimeSpan.FromDays(31).Ticks, now - TimeSpan.FromDays(1).Ticks));

            // The shell's gates, each naming the unlicensed version its own way: Open and the project list
            // (Minicomponent), the start (0) and New (TRIAL).
            ProductVersion? version = LicenseManager.Instance.ProductVersion;
            // These three asserts can all pass only if Minicomponent, (ProductVersion)0 and TRIAL
            // are one value and the version holds it.
            Assert.True(version == ProductVersion.Minicomponent && !TrialManager.IsTrialValid());
            Assert.True(!TrialManager.IsTrialValid() && version == (ProductVersion)0);
            Assert.False(version != ProductVersion.TRIAL || TrialManager.IsTrialValid());

            // The trial record stays under XDG_CONFIG_HOME, not under RootFolder, so moving the
            // data root still finds the expired record.
            WELDATECApplicationSettings.RootFolder = Path.Combine(_root, "moved");
            Assert.False(TrialManager.IsTrialValid());
        }

        [Fact]
        public void ARunReadsAsUnexpectedlyClosedUntilItClosesNormally()
        {
            // The status written is the status read back, first Abnormal and then Normal.
            RegistryUtility.SetApplicationCloseStatus(ApplicationExitStatus.Abnormal);
            Assert.Equal(ApplicationExitStatus.Abnormal, RegistryUtility.GetApplicationCloseStatus());

            RegistryUtility.SetApplicationCloseStatus(ApplicationExitStatus.Normal);
            Assert.Equal(ApplicationExitStatus.Normal, RegistryUtility.GetApplicationCloseStatus());
        }

        /// <summary>
        /// Creates the record's folder first, then writes the start ticks on the first line and the
        /// last-seen ticks on the second, and returns the trial check made against that record.
        /// </summary>
        static bool TrialAt(string file, long start, long lastSeen)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, new[] { start.ToString(), lastSeen.ToString() });
            return TrialManager.IsTrialValid();
        }
    }
}
