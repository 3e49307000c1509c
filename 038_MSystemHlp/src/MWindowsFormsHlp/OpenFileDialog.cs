namespace MWindowsFormsHlp
{
    /// <summary>
    /// The Windows "open" dialog.
    /// </summary>
    public static class OpenFileDialog
    {
        /// <summary>
        /// Shows the dialog starting at initialDirectory (null: the last one used) with fileName
        /// proposed; true and the chosen path in fileName when the user confirmed.
        /// </summary>
        public static bool Show(string title, string initialDirectory, ref string fileName, string filter)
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
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                fileName = dlg.FileName;
                return true;
            }
        }
    }
}
