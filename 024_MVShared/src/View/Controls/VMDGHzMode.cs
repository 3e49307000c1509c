/*
 * WLAN frequency band: GHz24 = 0 is the default, GHz5 = 1.
 */
namespace MVShared.View.Controls
{
    public enum VMDGHzMode
    {
        GHz24,
        GHz5
    }
}
