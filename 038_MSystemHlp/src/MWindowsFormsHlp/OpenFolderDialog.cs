namespace MWindowsFormsHlp
{
    /// <summary>
    /// The Windows folder chooser.
    /// </summary>
    public static class OpenFolderDialog
    {
        /// <summary>
        /// Starts at path when it is set; true and the chosen folder in path when the user
        /// confirmed.
        /// </summary>
        public static bool Show(ref string path)
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(path))
                    dlg.SelectedPath = path;
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                path = dlg.SelectedPath;
                return true;
            }
        }
    }
}
