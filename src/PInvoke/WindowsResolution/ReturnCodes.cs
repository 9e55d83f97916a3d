/*
 * Win32 display-change result codes: 0 means success, 1 means a restart is needed, and negative
 * values are failures.
 */
namespace PInvoke.WindowsResolution
{
    public enum ReturnCodes
    {
        DISP_CHANGE_SUCCESSFUL = 0,
        DISP_CHANGE_BADDUALVIEW = -6,
        DISP_CHANGE_BADFLAGS = -4,
        DISP_CHANGE_BADMODE = -2,
        DISP_CHANGE_BADPARAM = -5,
        DISP_CHANGE_FAILED = -1,
        DISP_CHANGE_NOTUPDATED = -3,
        DISP_CHANGE_RESTART = 1,
    }
}
