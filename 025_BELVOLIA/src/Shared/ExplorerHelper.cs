using System;
using System.IO;
using Welvetro.MSystemHlp.OS;

namespace BELVOLIA.Shared
{
    /// <summary>Finding a folder (which may take long on a network share) and opening it in the Windows Explorer.</summary>
    internal static class ExplorerHelper
    {
        /// <summary>ERROR_SUCCESS when the folder exists, ERROR_PATH_NOT_FOUND when not.</summary>
        public static SystemErrorCodes ExploreFindFolder(string path)
        {
            try
            {
                return Directory.Exists(path) ? SystemErrorCodes.ERROR_SUCCESS : SystemErrorCodes.ERROR_PATH_NOT_FOUND;
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
        }

        /// <summary>Opens the folder in the Explorer; ERROR_FILE_NOT_FOUND when there is no Explorer.</summary>
        public static SystemErrorCodes ExploreOpenFolder(string path)
        {
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", "\"" + path + "\"");
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_INVALID_FUNCTION;
            }
        }
    }
}
