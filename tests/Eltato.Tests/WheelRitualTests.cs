/*
 * Checks that the shipped forest wheel settings have eight sections and that angles map to the
 * expected section index.
 */
using Eltato.SceneObjects.WheelRitual;
using Xunit;

namespace Eltato.Tests
{
    public class WheelRitualTests : EngineTest
    {
        [Theory]
        [InlineData(100f, 2)]
        [InlineData(360f, 7)]
        [InlineData(-10f, 0)]
        public void WheelAngleGivesSectionOfShippedSettings(float angle, int section)
        {
            // The expected indices assume eight sections, so the count is checked first.
            Assert.Equal(8, GameSettings.Areas.Forest.WheelRitual.SectionCount);
            Assert.Equal(section, Wheel.GetCurrentIndex(angle));
        }
    }
}
