using System;
using System.IO;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Framework.PL.Controller;
using EVRELIO.WELDATEC.Framework.PL.Controller.Managers.License;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class LicenceTests : TemporaryRootTests
    {
        public LicenceTests()
            : base("licence")
        {
        }

        [Fact]
        public void KeysAreRefusedAndAStoredLicenceDoesNotLicenseTheNextStart()
        {
            LicenseManager licence = LicenseManager.Instance;
            Assert.False(licence.ValidateRegistrationKey("PRODUCT-KEY", ProductVersion.Enterprise, ProductName.Telco_Premium, "LICENCE-KEY"));

            licence.UpdateProductKey("PRODUCT-KEY");
            licence.UpdateProductName(ProductName.Telco_Premium.ToString());
            licence.UpdateProductVersion(ProductVersion.Enterprise.ToString());
            licence.UpdateLicenseKey("LICENCE-KEY");
            var restarted = (LicenseManager)Activator.CreateInstance(typeof(LicenseManager), true);

            Assert.Equal("PRODUCT-KEY", restarted.ProductKey);
            Assert.Equal(ProductName.Telco_Premium, restarted.ProductName);
            Assert.Equal(ProductVersion.Trial, restarted.ProductVersion);
            Assert.True(TrialManager.IsInTrialPeriod());
        }

        [Fact]
        public void TrialStartsOnFirstRunLastsThirtyDaysAndEndsWhenTheClockGoesBack()
        {
            string file = Path.Combine(_root, "Security", "Trial.dat");
            Assert.False(File.Exists(file));
            Assert.True(TrialManager.IsTrialValid());
            Assert.True(File.Exists(file));

            long now = DateTime.UtcNow.Ticks;
            Assert.True(TrialAt(file, now - TimeSpan.FromDays(29).Ticks, now - TimeSpan.FromDays(1).Ticks));
            Assert.False(TrialAt(file, now - TimeSpan.FromDays(31).Ticks, now - TimeSpan.FromDays(1).Ticks));
            Assert.False(TrialAt(file, now - TimeSpan.FromDays(1).Ticks, now + TimeSpan.FromHours(1).Ticks));
        }

        static bool TrialAt(string file, long start, long lastSeen)
        {
            File.WriteAllLines(file, new[] { start.ToString(), lastSeen.ToString() });
            return TrialManager.IsTrialValid();
        }
    }
}
