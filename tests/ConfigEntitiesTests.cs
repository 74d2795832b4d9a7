/*
 * Checks one background mapping entity from start to end. Its by-name error lookup flags bad
 * values and clears them once they are fixed. Which properties it checks depends on FillType. A
 * clone carries the constructor and initializer values. A compiled clone survives a
 * Newtonsoft.Json round trip.
 */
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using Newtonsoft.Json;
using Xunit;

namespace EVRELIO.Tests
{
    public class ConfigEntitiesTests
    {
        [Fact]
        public void BackgroundMappingValidatesClonesAndCompilesToRunModeJson()
        {
            var entity = new BackgroundMappingEntity(ImageRotateValue.Enable, BgGroupBoxStatus.Show, ResetButtonStatus.Show,
                "BG_TEXT", FillBoxStatus.Show, ImageSizeType.Stretch, BackgroundImageSource.Style)
            {
                FillType = FillType.Color,
                BackgroundColorToString = "#FF112233",
                ImageAngle = 90,
                Opacity = 2
            };

            // The indexer returns an error text for a property name and null when that property is
            // fine. An opacity of 2 is reported, and 0.5 is not.
            Assert.NotNull(entity["Opacity"]);
            entity.Opacity = 0.5;
            Assert.Null(entity["Opacity"]);
            // An image fill brings BackgroundImageFullPath under check, and it is never set here.
            // Going back to a colour fill drops that error again, so the entity is valid.
            entity.FillType = FillType.Image;
            Assert.NotNull(entity["BackgroundImageFullPath"]);
            entity.FillType = FillType.Color;
            Assert.True(entity.IsValid);

            var clone = (BackgroundMappingEntity)entity.Clone();
            Assert.NotSame(entity, clone);
            Assert.Equal("BG_TEXT", clone.BgText);
            Assert.Equal(90, clone.ImageAngle);
            Assert.Equal(ImageRotateValue.Enable, clone.EnableRotate);

            // The colour given through BackgroundColorToString comes back after serializing as
            // BackgroundColor, with the same text.
            Assert.True(clone.Compile());
            string json = JsonConvert.SerializeObject(clone);
            var read = JsonConvert.DeserializeObject<BackgroundMappingEntity>(json);
            Assert.Equal(FillType.Color, read.FillType);
            Assert.Equal(ImageSizeType.Stretch, read.ImageSizeType);
            Assert.Equal(0.5, read.Opacity);
            Assert.Equal(90, read.ImageAngle);
            Assert.Equal("#FF112233", read.BackgroundColor);
        }
    }
}
