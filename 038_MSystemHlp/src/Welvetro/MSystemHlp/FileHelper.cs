using System;
using System.IO;
using System.Text;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp
{
    /// <summary>Text files.</summary>
    public static class FileHelper
    {
        /// <summary>Writes (or appends) the text in UTF-8; the Win32 code of a failure.</summary>
        public static SystemErrorCodes StringToFile(string fileName, string text, bool append)
        {
            if (string.IsNullOrEmpty(fileName)) return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            try
            {
                using (var writer = new StreamWriter(fileName, append, Encoding.UTF8))
                {
                    writer.Write(text ?? string.Empty);
                }
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
            catch (DirectoryNotFoundException)
            {
                return SystemErrorCodes.ERROR_PATH_NOT_FOUND;
            }
            catch (IOException)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }
    }
}
