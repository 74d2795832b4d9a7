/*
 * Checks that loading variables for a project with no stored variable files leaves the sets empty,
 * even after counts were created. The shipped stylesheet is copied in first. Dispose disposes the
 * shared manager so the next test starts from a new instance.
 */
using EVRELIO.WELDATEC.BririRio.Entities.PL.Variables;
using EVRELIO.WELDATEC.BririRio.WELDATECVariable;
using Xunit;

namespace EVRELIO.Tests
{
    [Collection("WELDATECApplicationSettings")]
    public class PlatformVariablesTests : TemporaryRootTests
    {
        public PlatformVariablesTests()
            : base("variables")
        {
            CopyShippedStylesheet();
        }

        public override void Dispose()
        {
            // WELDATECVariableManager is a singleton, so its state would otherwise carry into the
            // next fixture.
            WELDATECVariableManager.Instance.Dispose();
            base.Dispose();
        }

        [Fact]
        public void ProjectWithoutFilesLoadsEmptySets()
        {
            var manager = WELDATECVariableManager.Instance;
            manager.CreateWELDATECVaraibles(new DefaultVariableCount { TP_IN = 2 });
            // Project 7 has no files under the temporary root, so loading finds nothing; TP_IN is
            // empty despite its count of 2.
            manager.LoadWELDATECVariables(7);

            Assert.Empty(manager.TP_IN.BooleanVariableCollection);
            Assert.Empty(manager.Sio_BARCODE_MASTER.StringVariableCollection);
        }
    }
}
