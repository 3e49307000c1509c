using System;
using System.Runtime.InteropServices;

namespace MCommon
{
    /// <summary>
    /// Opens topics of a compiled help file (.chm) with the Windows HTML Help viewer (hhctrl.ocx).
    /// </summary>
    public class CHMHelp
    {
        [DllImport("hhctrl.ocx", CharSet = CharSet.Unicode, EntryPoint = "HtmlHelpW")]
        static extern IntPtr HtmlHelp(IntPtr hwndCaller, string pszFile, HTMLHelpCommand uCommand, UIntPtr dwData);

        /// <summary>
        /// False when the viewer cannot show the topic (or does not exist on this system).
        /// </summary>
        public bool ShowHelp(IntPtr hWndParent, string helpFile, uint topicId)
        {
            try
            {
                return HtmlHelp(hWndParent, helpFile, HTMLHelpCommand.HH_HELP_CONTEXT, new UIntPtr(topicId)) != IntPtr.Zero;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return false;
            }
        }
    }
}
