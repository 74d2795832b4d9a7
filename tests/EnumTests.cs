/*
 * Checks that GetEnumDictionary keys each FillType it is given by that value's enum name. The keys
 * also keep the order of the list passed in. The validation utility is installed first, as the
 * shell does on start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.PLVisualIcons.GalneraUtility.Common;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using Xunit;

namespace EVRELIO.Tests
{
    public class EnumTests
    {
        [Fact]
        public void TheIndicatorBackgroundPanelListsEveryFillItsFilterLeaves()
        {
            // IndicatorBackgroundStateUC (053) drops two named fills and lists the rest through GetEnumDictionary,
            // with the utility the shell's main window sets on start.
            GalneraValidationUtilityEditMode.Instance.GalneraValidationUtility = new GalneraValidationUtility();
            // Enum.GetValues and Enum.GetNames both go by underlying value. Filtering the same two
            // members from each therefore gives sequences that line up one to one, and
            // Assert.Equal compares them in order.
            List<FillType> fills = Enum.GetValues(typeof(FillType)).Cast<FillType>()
                .Where(f => f != FillType.PictureAndTexture && f != FillType.MultiColorGradient).ToList();

            Dictionary<string, string> listed = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary(fills);

            Assert.Equal(Enum.GetNames(typeof(FillType)).Except(new[] { "PictureAndTexture", "MultiColorGradient" }), listed.Keys);
        }
    }
}
