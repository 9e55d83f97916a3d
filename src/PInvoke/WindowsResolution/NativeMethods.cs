/*
 * Declares the two user32 display calls, bound to their ANSI entry points to match DevMode's ANSI
 * name fields.
 */
using System.Runtime.InteropServices;

namespace PInvoke.WindowsResolution
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Returns zero once modeNum passes the last mode.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsA", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DevMode devMode);

        [DllImport("user32.dll", EntryPoint = "ChangeDisplaySettingsA", CharSet = CharSet.Ansi, ExactSpelling = true)]
        internal static extern ReturnCodes ChangeDisplaySettings(ref DevMode devMode, int flags);
    }
}
