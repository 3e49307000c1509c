using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>
    /// The calling thread's last Win32 error as a SystemErrorCodes value, and its system text.
    /// </summary>
    public static class Win32Error
    {
        public static SystemErrorCodes GetLastError()
        {
            return (SystemErrorCodes)Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// The system's message for the code; withCode appends the number, e.g. "... (87)".
        /// </summary>
        public static string GetErrorMsg(SystemErrorCodes code, bool withCode)
        {
            string msg = new Win32Exception((int)code).Message;
            return withCode ? msg + " (" + (int)code + ")" : msg;
        }
    }
}
