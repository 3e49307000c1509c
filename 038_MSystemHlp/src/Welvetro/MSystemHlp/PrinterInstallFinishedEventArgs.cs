using System;

namespace Welvetro.MSystemHlp
{
    /// <summary>A network printer was installed.</summary>
    public class PrinterInstallFinishedEventArgs : EventArgs
    {
        public string PrinterPath { get; private set; }

        public PrinterInstallFinishedEventArgs(string printerPath)
        {
            PrinterPath = printerPath;
        }
    }
}
