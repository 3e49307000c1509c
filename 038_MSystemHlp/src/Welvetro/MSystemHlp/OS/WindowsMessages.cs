using System;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>Window messages registered by name (RegisterWindowMessage), shared with other processes.</summary>
    public static class WindowsMessages
    {
        /// <summary>Name of the message the deskband sends when it (re)appears, e.g. after an Explorer restart.</summary>
        public const string NMDeskbandHelloMessageName = "Netzmanager_DeskbandHello";

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint RegisterWindowMessage(string lpString);

        public static SystemErrorCodes RegisterNMDeskbandHelloMessage(ref WndMsg msg)
        {
            return Register(NMDeskbandHelloMessageName, ref msg);
        }

        public static SystemErrorCodes Register(string name, ref WndMsg msg)
        {
            try
            {
                uint id = RegisterWindowMessage(name);
                if (id == 0) return (SystemErrorCodes)Marshal.GetLastWin32Error();
                msg.Id = id;
                msg.Name = name;
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
        }
    }
}
