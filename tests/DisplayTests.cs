/*
 * Checks the display API against four fixed modes, all 32-bit at 60 Hz, with 1920x1080 as the
 * starting mode. DisplayInfo and Display must list the same modes in the same order.
 * ChangeSettings must accept a listed mode and refuse an unlisted one, leaving the current mode as
 * it was.
 */
using System.Collections.Generic;
using System.Linq;
using PInvoke.WindowsResolution;
using Xunit;

namespace CalriRix.Tests
{
    // Runs through user32.dll, which off Windows is the stand-in in stubs/user32.
    public class DisplayTests
    {
        private static string Size(DevMode dm)
        {
            // Builds keys such as "1024x768x32@60" from width, height, bits per pixel and
            // frequency.
            return string.Format("{0}x{1}x{2}@{3}", dm.dmPelsWidth, dm.dmPelsHeight, dm.dmBitsPerPel, dm.dmDisplayFrequency);
        }

        [Fact]
        public void ListsExactlyTheDisplaysModes()
        {
            string[] expected = { "800x600x32@60", "1024x768x32@60", "1280x1024x32@60", "1920x1080x32@60" };
            Assert.Equal(expected, new DisplayInfo().GetDisplaySettings().Select(Size));
            Assert.Equal(expected, new Display().GetDisplaySettings().Select(Size));
        }

        [Fact]
        public void ChangesToListedModesOnly()
        {
            DisplayInfo info = new DisplayInfo();
            Assert.Equal("1920x1080x32@60", Size(info.CurrentMode));

            List<DevMode> modes = info.GetDisplaySettings();
            // An empty string from ChangeSettings means the change succeeded.
            Assert.Equal("", info.Display.ChangeSettings(modes[1]));
            Assert.Equal("1024x768x32@60", Size(info.CurrentMode));

            // DevMode is a struct, so editing this copy leaves modes[0] unchanged.
            DevMode unlisted = modes[0];
            unlisted.dmPelsWidth = 1000;
            Assert.NotEqual("", info.Display.ChangeSettings(unlisted));
            DevMode current = info.Display.DevMode;
            // A nonzero result means current was filled with the active mode.
            Assert.NotEqual(0, info.GetCurrentSettings(ref current));
            Assert.Equal("1024x768x32@60", Size(current));
        }
    }
}
