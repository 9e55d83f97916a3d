/*
 * Collects a text description of the machine once, in the constructor, into public fields. The CPU
 * name, identifier and clock come from the registry key of processor 0, and the OS name and total
 * memory come from WMI Win32_OperatingSystem. The GPU is the first Win32_VideoController whose
 * error code is zero and status is OK. Its driver text uses Catalyst values from the adapter's
 * registry key when present, and otherwise the WMI driver version, reshaped for nv4_disp drivers,
 * plus the driver date.
 */
using System;
using Microsoft.Win32;
using System.Management;
using System.Text.RegularExpressions;

namespace CalriRix
{
    public class SystemInfo
    {
        public string Cpu;
        public string CpuId;
        public int Clock;
        public string SistemaOperacional;
        public string Ram;
        public string Gpu;
        public string DriverVersion;
        public bool IsNVIDIA
        {
            // False when no working video controller was found, because Gpu is then null.
            get { return this.Gpu != null && this.Gpu.ToLower().IndexOf("nvidia") != -1; }
        }

        public SystemInfo()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\Description\System\CentralProcessor\0");
            if (key != null)
            {
                this.Cpu = (string)key.GetValue("ProcessorNameString");
                this.CpuId = (string)key.GetValue("Identifier");
                // The ~MHz value is unboxed as an int, so the cast throws unless the stored value
                // is a 32-bit integer.
                this.Clock = (int)key.GetValue("~MHz");
                key.Close();
            }

            this.SistemaOperacional = this.getSO();
            this.Ram = this.getMemory();
            ManagementClass vc_class = new ManagementClass("Win32_VideoController");
            foreach (ManagementObject vc_obj in vc_class.GetInstances())
            {
                // testa se esta usando o device
                if ((uint)Utils.getProp(vc_obj, "ConfigManagerErrorCode") == 0 && (string)Utils.getProp(vc_obj, "Status") == "OK")
                {
                    uint adapterRam = (uint)Utils.getProp(vc_obj, "AdapterRAM");
                    // AdapterRAM is in bytes and is divided twice by 1024, so 268435456 shows as
                    // 256 MB.
                    this.Gpu = string.Format("{0} {1} MB", Utils.getProp(vc_obj, "Description").ToString(), adapterRam / 1024 / 1024);
                    string catalyst_version = null;
                    string release_version = null;
                    string registrypath;

                    string installeddisplaydrivers = Utils.getProp(vc_obj, "InstalledDisplayDrivers").ToString();
                    string pnpdeviceid = Utils.getProp(vc_obj, "PNPDeviceID").ToString();
                    // The device's registry entry gives the VideoID, which names the Control\Video
                    // key whose 0000 subkey holds the driver values read below.
                    string registrypath2 = string.Format(@"SYSTEM\CurrentControlSet\Enum\{0}\Device Parameters", pnpdeviceid);
                    RegistryKey key2 = Registry.LocalMachine.OpenSubKey(registrypath2);
                    if (key2 != null)
                    {
                        string VideoID = (string)key2.GetValue("VideoID");
                        key2.Close();
                        registrypath = string.Format(@"SYSTEM\CurrentControlSet\Control\Video\{0}\0000", VideoID);
                        key2 = Registry.LocalMachine.OpenSubKey(registrypath);
                        if (key2 != null)
                        {
                            catalyst_version = (string)key2.GetValue("Catalyst_Version");
                            if (catalyst_version != null)
                            {
                                // Only one leading zero is removed, so a stored 08.12 becomes
                                // Catalyst 8.12.
                                Regex rgx = new Regex(@"^0");
                                catalyst_version = string.Format("Catalyst {0}", rgx.Replace(catalyst_version, ""));
                                release_version = (string)key2.GetValue("ReleaseVersion");
                            }
                            key2.Close();
                        }
                    }
                    if (catalyst_version == null)
                    {
                        catalyst_version = Utils.getProp(vc_obj, "DriverVersion").ToString();

                        // Worked example: DriverVersion 6.14.11.7813 loses its dots to become
                        // 614117813. The last two digits give 13 and the three before them give
                        // 178, producing GeForce Release 178 (178.13).
                        if (installeddisplaydrivers.ToLower().IndexOf("nv4_disp") != -1 && catalyst_version != null && catalyst_version.Length > 6)
                        {
                            catalyst_version = catalyst_version.Replace(".", "");
                            string minorVersion = catalyst_version.Substring(catalyst_version.Length - 2);
                            string releaseNumber = catalyst_version.Substring(catalyst_version.Length - 5, 3);
                            catalyst_version = string.Format("GeForce Release {0} ({0}.{1})", releaseNumber, minorVersion);
                        }
                    }
                    if (release_version == null)
                    {
                        release_version = string.Format("{0} ({1})", catalyst_version, Utils.getProp(vc_obj, "DriverDate").ToString());
                    }
                    else
                    {
                        release_version = string.Format("{0} ({1})", catalyst_version, release_version);
                    }

                    this.DriverVersion = release_version;
                    // The break stops at the first working controller, so on a machine with
                    // several only that one is described.
                    break;
                }
            }
        }

        private int getCpuClock()
        {
            int ret = 0;
            ManagementClass cpuclass = new ManagementClass("Win32_Processor");

            ManagementObjectCollection cpu = cpuclass.GetInstances();
            foreach (ManagementObject cpuobj in cpu)
            {
                if (ret == 0)
                {
                    // Only the first processor sets ret, and later ones are skipped unless it
                    // reported zero.
                    ret = System.Convert.ToInt32(cpuobj.Properties["CurrentClockSpeed"].Value.ToString());
                }
            }
            return ret;
        }
        private string getMemory()
        {
            string ret = "";
            ManagementClass memclass = new ManagementClass("Win32_OperatingSystem");
            foreach (ManagementObject memobj in memclass.GetInstances())
            {
                ulong memory = (ulong)Utils.getProp(memobj, "TotalVisibleMemorySize");
                decimal mbytes = memory;
                // TotalVisibleMemorySize is in kilobytes, so two divisions by 1024 give gigabytes,
                // and 8388608 KB shows as 8.00 GB.
                ret = (Decimal.Round(mbytes / 1024 / 1024, 2)).ToString("0.00") + " GB";
                break;
            }
            return ret;
        }

        private string getSO()
        {
            string ret = "Unknown";
            ManagementClass osclass = new ManagementClass("Win32_OperatingSystem");
            foreach (ManagementObject osobj in osclass.GetInstances())
            {
                string servicepack = (string)Utils.getProp(osobj, "CSDVersion");
                string operationSystem = (string)Utils.getProp(osobj, "Caption");
                // OSArchitecture is added only for captions containing vista; otherwise that slot
                // is empty and the result holds two spaces in a row. Each instance overwrites ret,
                // and Unknown remains only when WMI returns none.
                ret = string.Format("{0} {1} {2}", operationSystem, operationSystem.ToLower().IndexOf("vista") != -1 ? Utils.getProp(osobj, "OSArchitecture").ToString() : "", servicepack != null ? servicepack : "");

            }
            return ret;
        }

    }
}
