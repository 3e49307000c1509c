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
    }
}
