using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Welvetro.MSystemHlp
{
    /// <summary>
    /// Printing helpers.
    /// </summary>
    public static class PrinterHelper
    {
        /// <summary>
        /// Prints a text on the default printer as a print job with this name, the title on top of
        /// the first page and the text line by line, over as many pages as it needs. Returns false
        /// when there is no printer or printing failed.
        /// </summary>
        public static bool PrintText(string jobName, string text, string title)
        {
            string[] lines = (text ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            int nextLine = 0;
            bool titlePrinted = false;
            try
            {
                using (PrintDocument document = new PrintDocument())
                using (Font font = new Font(FontFamily.GenericMonospace, 10f))
                using (Font titleFont = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold))
                {
                    if (!document.PrinterSettings.IsValid)
                    {
                        return false;
                    }
                    document.DocumentName = jobName ?? string.Empty;
                    document.PrintPage += (sender, e) =>
                    {
                        RectangleF area = e.MarginBounds;
                        float y = area.Top;
                        if (!titlePrinted && !string.IsNullOrEmpty(title))
                        {
                            e.Graphics.DrawString(title, titleFont, Brushes.Black, area.Left, y);
                            y += titleFont.GetHeight(e.Graphics) * 2;
                        }
                        titlePrinted = true;
                        float lineHeight = font.GetHeight(e.Graphics);
                        while (nextLine < lines.Length && y + lineHeight <= area.Bottom)
                        {
                            e.Graphics.DrawString(lines[nextLine], font, Brushes.Black, area.Left, y);
                            y += lineHeight;
                            nextLine++;
                        }
                        e.HasMorePages = nextLine < lines.Length;
                    };
                    document.Print();
                }
                return true;
            }
            catch (Exception exc) when (exc is InvalidPrinterException || exc is System.ComponentModel.Win32Exception || exc is ArgumentException)
            {
                OutputHelper.WriteLine("PrinterHelper.PrintText: {0}", exc.Message);
                return false;
            }
        }

        /// <summary>Raised when a network printer was installed (ConnectToPrinterDlg).</summary>
        public static readonly GenericEventHandlerList<PrinterInstallFinishedEventArgs> PrinterInstallFinishedEvent = new GenericEventHandlerList<PrinterInstallFinishedEventArgs>();

        [System.Runtime.InteropServices.DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDefaultPrinter(System.Text.StringBuilder buffer, ref int size);

        [System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint = "SetDefaultPrinterW", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern bool SetDefaultPrinterNative(string name);

        [System.Runtime.InteropServices.DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern bool AddPrinterConnection(string name);

        /// <summary>True when a printer of this name or path (\\server\printer) is installed; name4APIs gets its installed name.</summary>
        public static bool IsPrinterInstalled(string path, ref string name4APIs)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                foreach (string installed in PrinterSettings.InstalledPrinters)
                {
                    if (string.Equals(installed, path, StringComparison.OrdinalIgnoreCase))
                    {
                        name4APIs = installed;
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                OutputHelper.WriteLine("PrinterHelper.IsPrinterInstalled: {0}", exc.Message);
            }
            return false;
        }

        /// <summary>True when a printer of this name is installed on this computer (not a connection to another computer's printer).</summary>
        public static bool IsLocalPrinter(string name, ref string name4APIs)
        {
            if (string.IsNullOrEmpty(name) || name.StartsWith(@"\\")) return false;
            return IsPrinterInstalled(name, ref name4APIs);
        }

        public static OS.SystemErrorCodes GetDefaultPrinter(ref string name)
        {
            try
            {
                int size = 0;
                GetDefaultPrinter(null, ref size);
                if (size == 0) return (OS.SystemErrorCodes)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                var buffer = new System.Text.StringBuilder(size);
                if (!GetDefaultPrinter(buffer, ref size)) return (OS.SystemErrorCodes)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                name = buffer.ToString();
                return OS.SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception)
            {
                return OS.SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
        }

        public static OS.SystemErrorCodes SetDefaultPrinter(string name)
        {
            try
            {
                return SetDefaultPrinterNative(name) ? OS.SystemErrorCodes.ERROR_SUCCESS : (OS.SystemErrorCodes)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            }
            catch (Exception)
            {
                return OS.SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
        }

        /// <summary>Installs the network printer at path (a connection); on success PrinterInstallFinishedEvent is raised.</summary>
        public static OS.SystemErrorCodes ConnectToPrinterDlg(IntPtr owner, string path)
        {
            if (string.IsNullOrEmpty(path)) return OS.SystemErrorCodes.ERROR_INVALID_PARAMETER;
            try
            {
                if (!AddPrinterConnection(path)) return (OS.SystemErrorCodes)System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            }
            catch (Exception)
            {
                return OS.SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
            PrinterInstallFinishedEvent.RaiseGenericEvent(null, new PrinterInstallFinishedEventArgs(path));
            return OS.SystemErrorCodes.ERROR_SUCCESS;
        }

        /// <summary>Opens the Windows print queue of the printer.</summary>
        public static OS.SystemErrorCodes PrintJobQueueDlg(IntPtr owner, string printerName)
        {
            if (string.IsNullOrEmpty(printerName)) return OS.SystemErrorCodes.ERROR_INVALID_PARAMETER;
            try
            {
                System.Diagnostics.Process.Start("rundll32.exe", "printui.dll,PrintUIEntry /o /n \"" + printerName + "\"");
                return OS.SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception)
            {
                return OS.SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            }
        }
    }
}
