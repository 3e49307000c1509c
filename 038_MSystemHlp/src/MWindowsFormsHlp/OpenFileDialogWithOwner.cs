using System;
using System.Windows;
using System.Windows.Interop;

namespace MWindowsFormsHlp
{
    /// <summary>
    /// The Windows "open" dialog over a WPF owner window (025's settings page; the plain form is OpenFileDialog).
    /// </summary>
    public static class OpenFileDialogWithOwner
    {
        /// <summary>
        /// Shows the dialog over owner (null: no owner) starting at initialDirectory with fileName
        /// proposed; true and the chosen path in fileName when the user confirmed.
        /// </summary>
        public static bool Show(Window owner, string filter, string initialDirectory, ref string fileName, string title)
        {
            using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.Title = title;
                dlg.Filter = filter;
                dlg.CheckFileExists = true;
                if (!string.IsNullOrEmpty(initialDirectory))
                    dlg.InitialDirectory = initialDirectory;
                if (!string.IsNullOrEmpty(fileName))
                    dlg.FileName = fileName;
                System.Windows.Forms.DialogResult result;
                IntPtr handle = owner == null ? IntPtr.Zero : new WindowInteropHelper(owner).Handle;
                if (handle != IntPtr.Zero)
                    result = dlg.ShowDialog(new OwnerWindow(handle));
                else
                    result = dlg.ShowDialog();
                if (result != System.Windows.Forms.DialogResult.OK)
                    return false;
                fileName = dlg.FileName;
                return true;
            }
        }

        private class OwnerWindow : System.Windows.Forms.IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
