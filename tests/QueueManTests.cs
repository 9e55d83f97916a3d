/*
 * Checks QueueMan's text form. Save followed by Load must reproduce the same ToString, and
 * FromString must keep only the lines it accepts, in their text form.
 */
using System.IO;
using Xunit;

namespace CalriRix.Tests
{
    public class QueueManTests
    {
        [Fact]
        public void SavedQueueLoadsBackWithTheSameText()
        {
            QueueMan queue = new QueueMan();
            queue.AddRun("1920 x 1080", "crossroads", "", 3, 0, "DEMO", "4x", "dx10");
            queue.AddRun("1280 x 1024", "harbor", "night", 1, 8, "GAME", "0x", "dx9");
            string file = Path.GetTempFileName();
            try
            {
                queue.Save(file);
                QueueMan loaded = new QueueMan();
                loaded.Load(file);
                Assert.Equal(queue.ToString(), loaded.ToString());
                // Each run is written as "resolution AA label countX @ map
                // options/api/mode/number" and ends with CRLF. Empty options add nothing after the
                // map name, so the first line reads "crossroads/".
                Assert.Equal("1920 x 1080 AA 4x 3X @ crossroads/dx10/DEMO/0\r\n1280 x 1024 AA 0x 1X @ harbor night/dx9/GAME/8\r\n", loaded.ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FromStringReadsMatchingLinesAndWritesThemBack()
        {
            QueueMan queue = new QueueMan();
            queue.AddRun("800 x 600", "dropped", "", 1, 1, "DEMO", "2x", "dx9");
            // FromString replaces the queue: the 800 x 600 run added above is gone afterwards.
            queue.FromString(
                "1920 x 1080 AA 4x 3X @ crossroads/dx10/DEMO/5\r\n" +
                "1024 x 768 AA 2x 2X @ harbor rain fog/dx9/GAME/0\r\n" +
                "1280 x 1024 AA 16xQ 2X @ harbor/dx10/DEMO/3\r\n" +
                "1280 x 720 AA 4x 1X @ map2/dx9/GAME/1\r\n");
            // The GAME line's trailing 0 comes back as 8, and the 1280 x 720 line does not appear
            // in the output.
            Assert.Equal(
                "1920 x 1080 AA 4x 3X @ crossroads/dx10/DEMO/5\r\n" +
                "1024 x 768 AA 2x 2X @ harbor rain fog/dx9/GAME/8\r\n" +
                "1280 x 1024 AA 16xQ 2X @ harbor/dx10/DEMO/3\r\n", queue.ToString());
        }
    }
}
