/*
 * Translates a numeric icon index into an ImagesEnum image. Indices 1 through 12 each have one
 * image, and any other index gives null, which leaves the fallback to the caller.
 */
namespace MVShared.View.Helper
{
    public class NetworkDeviceUserInfoIconHelper
    {
        /// <summary>
        /// The checks test distinct values, so their order does not change the result; for example
        /// 3 gives ModemRouter_14, 9 gives UnbekanntesNetzwerkgeraet1_38a, and 0 or 13 give null.
        /// </summary>
        public static ImagesEnum? GetImageFromIconIndex(int iconIndex)
        {
            if (iconIndex == 8)
            {
                return ImagesEnum.Konsole_23;
            }
            else if (iconIndex == 6)
            {
                return ImagesEnum.Settopbox_20;
            }
            else if (iconIndex == 7)
            {
                return ImagesEnum.NAS_24;
            }
            else if (iconIndex == 2)
            {
                return ImagesEnum.Computer_12;
            }
            else if (iconIndex == 1)
            {
                return ImagesEnum.Eigener_Computer_12a;
            }
            else if (iconIndex == 4)
            {
                return ImagesEnum.Drucker_26;
            }
            else if (iconIndex == 3)
            {
                return ImagesEnum.ModemRouter_14;
            }
            else if (iconIndex == 5)
            {
                return ImagesEnum.Scanner_25;
            }
            else if (iconIndex == 9)
            {
                return ImagesEnum.UnbekanntesNetzwerkgeraet1_38a;
            }
            else if (iconIndex == 10)
            {
                return ImagesEnum.Webcam_113;
            }
            else if (iconIndex == 11)
            {
                return ImagesEnum.Radio_71;
            }
            else if (iconIndex == 12)
            {
                return ImagesEnum.TV_70;
            }
            return null;
        }
    }
}
