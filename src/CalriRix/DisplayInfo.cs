/*
 * Reads the display modes of the current display device through the Win32 EnumDisplaySettings
 * call. GetDisplaySettings walks mode indexes upward from zero with one reused DevMode until the
 * call returns zero. GetCurrentSettings passes index -1 to get the active mode, and CurrentMode
 * reads it the same way through the held Display instance. Each query starts from the DevMode
 * property, which sets dmSize first.
 */
using System;
using System.Collections.Generic;
using PInvoke.WindowsResolution;

namespace CalriRix
{
    public class DisplayInfo
    {
        private Display display;

        public Display Display
        {
            get { return this.display; }
        }

        public DevMode CurrentMode
        {
            get
            {
                DevMode dm = this.display.DevMode;
                this.display.GetCurrentSettings(ref dm);
                return dm;
            }
        }

        public DisplayInfo()
        {
            this.display = new Display();
        }

        public List<DevMode> GetDisplaySettings()
        {
            List<DevMode> ret = new List<DevMode>();

            DevMode dm = this.DevMode;
            int modenum = 0;

            // The loop stops when the call returns zero; only the modes it returned are added.
            while (GetSettings(ref dm, modenum++) != 0)
            {
                ret.Add(dm);
            }
            return ret;
        }

        public int GetCurrentSettings(ref DevMode devmode)
        {
            return (GetSettings(ref devmode, -1));
        }
        private int GetSettings(ref DevMode devmode, int iModeNum)
        {
            return (NativeMethods.EnumDisplaySettings(null, iModeNum, ref devmode));
        }
        public DevMode DevMode
        {
            get
            {
                DevMode dm = new DevMode();
                dm.dmDeviceName = new String(new char[32]);
                dm.dmFormName = new String(new char[32]);
                // EnumDisplaySettings reads dmSize to learn the structure size, so it is filled in
                // before any call.
                dm.dmSize = (short)System.Runtime.InteropServices.Marshal.SizeOf(dm);
                return dm;
            }
        }
    }
}
