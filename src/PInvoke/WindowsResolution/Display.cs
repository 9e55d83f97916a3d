/*
 * Wraps the Win32 display calls for the current display device: EnumDisplaySettings to list modes
 * or read the active one, and ChangeDisplaySettings to switch to a given DevMode. Listing walks
 * indexes upward from zero until the call returns zero, and -1 reads the active mode.
 * ChangeSettings turns the call's return code into a message and returns an empty string on
 * success.
 */
using System;
using System.Collections.Generic;

namespace PInvoke.WindowsResolution
{
    public class Display
    {

        public Display()
        {
        }

        public List<DevMode> GetDisplaySettings()
        {
            List<DevMode> ret = new List<DevMode>();

            DevMode dm = this.DevMode;
            int modenum = 0;
           
            // Enumeration runs until EnumDisplaySettings returns zero; only the modes that
            // succeeded are added.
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

        public string ChangeSettings(DevMode devmode)
        {
            string ret = "";
            // A flags value of 0 changes the mode for the current session only, without writing it
            // to the registry.
            ReturnCodes iRet = NativeMethods.ChangeDisplaySettings(ref devmode, 0);
            switch (iRet)
            {

                case ReturnCodes.DISP_CHANGE_RESTART:
                    ret = "Please restart your system";
                    break;

                case ReturnCodes.DISP_CHANGE_FAILED:
                    ret = "ChangeDisplaySettigns API failed";
                    break;

                case ReturnCodes.DISP_CHANGE_BADMODE:
                    ret = "The graphics mode is not supported.";
                    break;

                case ReturnCodes.DISP_CHANGE_BADDUALVIEW:
                    ret = "The settings change was unsuccessful because system is DualView capable.";
                    break;

                case ReturnCodes.DISP_CHANGE_BADFLAGS:
                    ret = "An invalid set of flags was passed in.";
                    break;

                case ReturnCodes.DISP_CHANGE_BADPARAM:
                    ret = "An invalid parameter was passed in. This can include an invalid flag or combination of flags.";
                    break;

                case ReturnCodes.DISP_CHANGE_NOTUPDATED:
                    ret = "Unable to write settings to the registry.";
                    break;

                // Success leaves ret empty, so callers test for an empty string rather than a
                // status code.
                case ReturnCodes.DISP_CHANGE_SUCCESSFUL:

                    break;

                default:
                    ret = "Unknown return value from ChangeDisplaySettings API";
                    break;
            }
            return ret;
        }

        public DevMode DevMode
        {
            get
            {
                DevMode dm = new DevMode();
                dm.dmDeviceName = new String(new char[32]);
                dm.dmFormName = new String(new char[32]);
                // dmSize must be set before the structure is passed to EnumDisplaySettings or
                // ChangeDisplaySettings.
                dm.dmSize = (short)System.Runtime.InteropServices.Marshal.SizeOf(dm);
                return dm;
            }
        }

        private int GetSettings(ref DevMode devmode, int iModeNum)
        {
            // A null device name selects the current display device.
            return (NativeMethods.EnumDisplaySettings(null, iModeNum, ref devmode));
        }
    }
}
