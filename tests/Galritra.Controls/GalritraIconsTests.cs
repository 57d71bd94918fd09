/*
 * Checks that an icon read from the embedded resources is 18 by 18 pixels.
 */
using Galritra.Controls;
using Xunit;

namespace RalneFen.Tests.GalritraControls
{
    public class GalritraIconsTests
    {
        [Fact]
        public void IconIsReadFromTheEmbeddedResources()
        {
            var icon = GalritraIcons.ic_search_black_18dp;

            Assert.Equal(18, icon.Width);
            Assert.Equal(18, icon.Height);
        }
    }
}
