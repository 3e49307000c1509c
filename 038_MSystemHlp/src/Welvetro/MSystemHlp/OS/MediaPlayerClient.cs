using System;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>The Windows Media Player: starting it (with a media address) and the Windows dialog to install it.</summary>
    public static class MediaPlayerClient
    {
        /// <summary>Starts the player found in the registry's application paths; Error_MediaPlayerNotInstalled when there is none.</summary>
        public static RegistryError StartWmp(string mediaUrl)
        {
            string exe;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\wmplayer.exe"))
                {
                    exe = key == null ? null : key.GetValue(null) as string;
                }
            }
            catch (Exception)
            {
                return RegistryError.Error_OpenClassesSectionOfRegistryCannotBeOpend;
            }
            if (string.IsNullOrEmpty(exe)) return RegistryError.Error_MediaPlayerNotInstalled;
            try
            {
                System.Diagnostics.Process.Start(Environment.ExpandEnvironmentVariables(exe.Trim('"')), string.IsNullOrEmpty(mediaUrl) ? string.Empty : "\"" + mediaUrl + "\"");
                return RegistryError.OK;
            }
            catch (Exception)
            {
                return RegistryError.Error_MediaPlayerNotInstalled;
            }
        }

        /// <summary>Opens the Windows features dialog (where the player is switched on).</summary>
        public static bool LaunchOptionalFeaturesDialogForWMP(bool wait)
        {
            try
            {
                System.Diagnostics.Process p = System.Diagnostics.Process.Start("OptionalFeatures.exe");
                if (wait && p != null) p.WaitForExit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
