/*
 * Checks how FSAA turns an antialiasing label, plus the NVIDIA and DX10 flags, into a sample count
 * and a quality level.
 */
using CalriRix;
using Xunit;

namespace CalriRix.Tests
{
    public class FSAATests
    {
        [Theory]
        [InlineData("16x", true, true, 4, 16)]
        [InlineData("16x", true, false, 4, 4)]
        [InlineData("8x", false, true, 8, 0)]
        public void MapsLabelToSamplesAndQuality(string label, bool isNVIDIA, bool isDX10, int samples, int quality)
        {
            FSAA aa = new FSAA(label, isNVIDIA, isDX10);
            Assert.True(aa.Enabled);
            Assert.Equal(samples, aa.Samples);
            Assert.Equal(quality, aa.Quality);
        }

        [Fact]
        public void ZeroXIsDisabled()
        {
            FSAA aa = new FSAA("0x", true, true);
            Assert.False(aa.Enabled);
            Assert.Equal(0, aa.Samples);
        }
    }
}
