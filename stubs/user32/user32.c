/*
 * Stand-in for user32.dll's display functions (a device), used only off Windows.
 * The build compiles it into libuser32.so beside the binaries, where Mono finds it for
 * DllImport("user32.dll"). It holds a fixed list of modes and a current mode; nothing
 * reaches a real display.
 */

#define ENUM_CURRENT_SETTINGS (-1)
#define DM_BITSPERPEL 0x00040000
#define DM_PELSWIDTH 0x00080000
#define DM_PELSHEIGHT 0x00100000
#define DM_DISPLAYFREQUENCY 0x00400000
#define DISP_CHANGE_SUCCESSFUL 0
#define DISP_CHANGE_BADMODE (-2)

/* Windows' DEVMODEA, display arm of its union. */
typedef struct {
    char dmDeviceName[32];
    short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int dmFields;
    int dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
    short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
    int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType;
    int dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
} DEVMODEA;

_Static_assert(sizeof(DEVMODEA) == 156, "DEVMODEA is 156 bytes");

/* width, height, bits per pixel; every mode runs at 60 Hz */
static const int modes[][3] = { { 800, 600, 32 }, { 1024, 768, 32 }, { 1280, 1024, 32 }, { 1920, 1080, 32 } };
#define MODE_COUNT ((int)(sizeof modes / sizeof modes[0]))
static int current = MODE_COUNT - 1;

int EnumDisplaySettingsA(const char *device, int mode, DEVMODEA *dm)
{
    (void)device;
    if (dm->dmSize != sizeof(DEVMODEA))
        return 0;
    if (mode == ENUM_CURRENT_SETTINGS)
        mode = current;
    else if (mode < 0 || mode >= MODE_COUNT)
        return 0;
    dm->dmPelsWidth = modes[mode][0];
    dm->dmPelsHeight = modes[mode][1];
    dm->dmBitsPerPel = modes[mode][2];
    dm->dmDisplayFrequency = 60;
    dm->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT | DM_DISPLAYFREQUENCY;
    return 1;
}

int ChangeDisplaySettingsA(const DEVMODEA *dm, int flags)
{
    (void)flags;
    for (int i = 0; i < MODE_COUNT; i++) {
        if (dm->dmPelsWidth == modes[i][0] && dm->dmPelsHeight == modes[i][1] && dm->dmBitsPerPel == modes[i][2]) {
            current = i;
            return DISP_CHANGE_SUCCESSFUL;
        }
    }
    return DISP_CHANGE_BADMODE;
}
