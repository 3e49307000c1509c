using System;
using System.IO;
using System.Xml;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Import and export of router WLAN profile files (<see cref="WlanObleNorProfile"/>).
    /// </summary>
    public partial class WlanApiHelper
    {
        /// <summary>
        /// Reads a router WLAN profile file. A missing file gives ERROR_FILE_NOT_FOUND, a file of
        /// another kind ERROR_INVALID_DATA; profile is then null.
        /// </summary>
        public static SystemErrorCodes WlanGetObleNorProfile(string fileName, out WlanObleNorProfile profile)
        {
            profile = null;
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            }
            try
            {
                profile = WlanObleNorProfile.Load(fileName);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception exc) when (exc is XmlException || exc is FormatException || exc is ArgumentException || exc is OverflowException)
            {
                return SystemErrorCodes.ERROR_INVALID_DATA;
            }
            catch (Exception exc) when (exc is IOException || exc is UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
        }

        /// <summary>
        /// Writes a router WLAN profile file (overwriting it).
        /// </summary>
        public static SystemErrorCodes WlanSetObleNorProfile(string fileName, WlanObleNorProfile profile)
        {
            if (string.IsNullOrEmpty(fileName) || profile == null)
            {
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            try
            {
                profile.Save(fileName);
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception exc) when (exc is IOException || exc is UnauthorizedAccessException || exc is ArgumentException || exc is NotSupportedException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
        }
    }
}
