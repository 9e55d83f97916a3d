/*
 * Gives SystemInfo a known machine from two sources: registry keys in a private folder, and a data
 * file of Win32_VideoController and Win32_OperatingSystem instances. It then checks the CPU, OS,
 * RAM, GPU and driver text that SystemInfo builds. The static constructor sets the CPU key that
 * every test shares, and each test adds its own video keys before Describe writes that test's data
 * file.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace CalriRix.Tests
{
    // Off Windows, SystemInfo reads Mono's registry, pointed here at a folder of the tests' own,
    // and the WMI stand-in's data file, which each test writes.
    public class SystemInfoTests
    {
        /// <summary>
        /// A GUID in the name keeps each run's files apart from other runs.
        /// </summary>
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "calririx-" + Guid.NewGuid());

        static SystemInfoTests()
        {
            // The static constructor runs before any test here touches the registry, so every key
            // goes under this folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            SetValues(@"HARDWARE\Description\System\CentralProcessor\0",
                "ProcessorNameString", "AMD Phenom(tm) II X4 940 Processor", "Identifier", "AMD64 Family 16 Model 4 Stepping 2", "~MHz", 3000);
        }

        /// <summary>
        /// Takes alternating names and values. An odd count would index past the end of the array.
        /// </summary>
        private static void SetValues(string path, params object[] namesAndValues)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    // An int value such as 3000 is stored as a DWORD.
                    key.SetValue((string)namesAndValues[i], namesAndValues[i + 1]);
                }
            }
        }

        private static SystemInfo Describe(string instances)
        {
            // A new file per call keeps each test's instances from overwriting another's.
            string file = Path.Combine(folder, Guid.NewGuid() + ".xml");
            // Every element under the root is read as one instance, named by its WMI class.
            File.WriteAllText(file, "<wmi>" + instances + "</wmi>");
            Environment.SetEnvironmentVariable("CALRIRIX_WMI_DATA", file);
            return new SystemInfo();
        }

        /// <summary>
        /// Typed properties carry a type attribute so they arrive as UInt32. The others arrive as
        /// strings. AdapterRAM is 536870912 bytes, which is 512 MB, as the GPU text shows.
        /// </summary>
        private static string VideoController(uint errorCode, string description, string drivers, string pnpDeviceId, string driverVersion)
        {
            return string.Format(
                "<Win32_VideoController><ConfigManagerErrorCode type='System.UInt32'>{0}</ConfigManagerErrorCode><Status>OK</Status>" +
                "<AdapterRAM type='System.UInt32'>536870912</AdapterRAM><Description>{1}</Description>" +
                "<InstalledDisplayDrivers>{2}</InstalledDisplayDrivers><PNPDeviceID>{3}</PNPDeviceID>" +
                "<DriverVersion>{4}</DriverVersion><DriverDate>20091124000000.000000-000</DriverDate></Win32_VideoController>",
                errorCode, description, drivers, pnpDeviceId, driverVersion);
        }

        [Fact]
        public void DescribesAnAtiMachine()
        {
            SetValues(@"SYSTEM\CurrentControlSet\Enum\PCI\VEN_1002&DEV_9440\4&1&0&0010\Device Parameters", "VideoID", "{ATI-VIDEO}");
            // The expected driver text shows Catalyst_Version "09.12" as "9.12", followed by
            // ReleaseVersion in parentheses.
            SetValues(@"SYSTEM\CurrentControlSet\Control\Video\{ATI-VIDEO}\0000", "Catalyst_Version", "09.12", "ReleaseVersion", "8.681-091124a");

            SystemInfo info = Describe(
                VideoController(0, "ATI Radeon HD 4870", "atiumdag.dll", @"PCI\VEN_1002&amp;DEV_9440\4&amp;1&amp;0&amp;0010", "8.681.0.0") +
                "<Win32_OperatingSystem><Caption>Microsoft Windows Vista Ultimate</Caption><CSDVersion>Service Pack 2</CSDVersion>" +
                "<OSArchitecture>64-bit</OSArchitecture><TotalVisibleMemorySize type='System.UInt64'>8388608</TotalVisibleMemorySize></Win32_OperatingSystem>");

            Assert.Equal("AMD Phenom(tm) II X4 940 Processor", info.Cpu);
            Assert.Equal(3000, info.Clock);
            Assert.Equal("Microsoft Windows Vista Ultimate 64-bit Service Pack 2", info.SistemaOperacional);
            // TotalVisibleMemorySize is in kilobytes: 8388608 / 1048576 gives "8.00 GB".
            Assert.Equal("8.00 GB", info.Ram);
            Assert.Equal("ATI Radeon HD 4870 512 MB", info.Gpu);
            Assert.Equal("Catalyst 9.12 (8.681-091124a)", info.DriverVersion);
            Assert.False(info.IsNVIDIA);
        }

        [Fact]
        public void PassesOverAFailingControllerToAnNvidiaOne()
        {
            SetValues(@"SYSTEM\CurrentControlSet\Enum\PCI\VEN_10DE&DEV_0614\4&2&0&0018\Device Parameters", "VideoID", "{NV-VIDEO}");

            SystemInfo info = Describe(
                VideoController(22, "Disabled Adapter", "vga", @"PCI\VEN_0000", "1.0") +
                VideoController(0, "NVIDIA GeForce 9800 GT", "nv4_disp", @"PCI\VEN_10DE&amp;DEV_0614\4&amp;2&amp;0&amp;0018", "6.14.11.9062") +
                "<Win32_OperatingSystem><Caption>Microsoft Windows XP Professional</Caption>" +
                "<TotalVisibleMemorySize type='System.UInt64'>2096632</TotalVisibleMemorySize></Win32_OperatingSystem>");

            Assert.Equal("NVIDIA GeForce 9800 GT 512 MB", info.Gpu);
            // The expected text pairs "190.62" with driver version 6.14.11.9062, whose last five
            // digits are 19062, and appends DriverDate in parentheses.
            Assert.Equal("GeForce Release 190 (190.62) (20091124000000.000000-000)", info.DriverVersion);
            Assert.True(info.IsNVIDIA);
            // With no OSArchitecture or CSDVersion, two trailing spaces remain after the caption.
            Assert.Equal("Microsoft Windows XP Professional  ", info.SistemaOperacional);
            // 2096632 KB / 1048576 is about 1.9995, which rounds to "2.00 GB".
            Assert.Equal("2.00 GB", info.Ram);
        }
    }
}
