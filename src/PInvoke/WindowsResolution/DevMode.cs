/*
 * Mirrors the Win32 DEVMODEA structure field for field so the marshaller can pass it by reference
 * to the user32 display calls. Field order and types fix every native offset, so reordering or
 * retyping one field shifts all the fields after it.
 */
using System.Runtime.InteropServices;

namespace PInvoke.WindowsResolution
{
    /// <summary>
    /// Windows' DEVMODEA: 156 bytes when marshalled, with ANSI name fields of 32 characters.
    /// The union after dmFields is laid out as its display arm.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DevMode
    {
        /// <summary>
        /// SizeConst counts characters, and under the ANSI charset that is also 32 bytes, matching
        /// the native array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// Windows reads dmSize to tell which structure layout it was handed, so callers set it to
        /// Marshal.SizeOf(typeof(DevMode)), which is 156, before a call.
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        /// <summary>
        /// Bit mask telling which of the following fields hold meaningful values.
        /// </summary>
        public int dmFields;
        public int dmPositionX;
        public int dmPositionY;
        public int dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }
}
