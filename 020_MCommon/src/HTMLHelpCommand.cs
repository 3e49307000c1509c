/*
 * Command codes for the Windows HTML Help API, such as showing a topic or closing all windows.
 */
namespace MCommon
{
    public enum HTMLHelpCommand : int
    {
        HH_DISPLAY_TOPIC = 0x0000,
        HH_DISPLAY_TOC = 0x0001,
        HH_DISPLAY_INDEX = 0x0002,
        HH_DISPLAY_SEARCH = 0x0003,
        HH_HELP_CONTEXT = 0x000F,
        HH_CLOSE_ALL = 0x0012,
    }
}
