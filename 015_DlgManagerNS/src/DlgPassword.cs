/*
 * Shows a modal password prompt. A DlgPasswordParameter carries the title and header into a
 * Main.DlgManager, and carries Result and Password back out. Callers normally use the static Show,
 * which runs SetInformation, Init, ShowDialog and Cleanup in that order.
 */
using DlgManagerNS.Shared.Model;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgPassword : DlgStarterBase
    {
        DlgPasswordParameter _parameter;
        public DlgPassword(Window owner)
        {
            _parameter = new DlgPasswordParameter();
            _dlgManager = new Main.DlgManager(owner, _parameter);
        }

        public bool Init()
        {
            return _dlgManager.Init();
        }

        protected DlgPasswordResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            return _parameter.Result;
        }

        /// <summary>
        /// Returns None and an empty pwd when Init fails. The dialog is then never shown, but
        /// Cleanup still runs.
        /// </summary>
        public static DlgPasswordResult Show(Window owner, string title, string header, out string pwd)
        {
            DlgPasswordResult res = DlgPasswordResult.None;

            DlgPassword dlg = new DlgPassword(owner);
            dlg.SetInformation(title, header);
            pwd = string.Empty;

            if (dlg.Init())
            {
                res = dlg.ShowDialog();
                pwd = dlg._parameter.Password;
            }
            dlg.Cleanup();

            return res;
        }

        public void SetInformation(string title, string header)
        {
            _parameter._windowTitle = title;
            _parameter.Header = header;
        }
    }
}
