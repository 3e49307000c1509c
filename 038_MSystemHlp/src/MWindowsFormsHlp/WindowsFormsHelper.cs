namespace MWindowsFormsHlp
{
    /// <summary>
    /// Windows Forms dialogs for WPF callers.
    /// </summary>
    public static class WindowsFormsHelper
    {
        /// <summary>
        /// The "save as" dialog; false and a null file when the user cancelled.
        /// </summary>
        public static bool SaveFileDialog(string title, string initialDirectory, out string fileName, string filter)
        {
            fileName = null;
            return MWindowsFormsHlp.SaveFileDialog.Show(title, initialDirectory, ref fileName, filter);
        }
    }
}
