/*
 * Opens the hot-spot settings dialog modally and hands back its outcome. The constructor creates
 * one parameter object and passes it to a DlgManager. The title and header written by
 * SetInformation, and the Result read after ShowDialog, all travel through that same object. Show
 * runs Init, shows the dialog only if Init succeeded, and calls Cleanup in both cases.
 */
using DlgManagerNS.Shared.Model;
using System.Windows;
using DlgManagerNS.Main;

namespace DlgManagerNS
{
    public class DlgHotSpotSettings : DlgStarterBase
    {
        private DlgHotSpotSettingsParameter _parameter;

        public DlgHotSpotSettings(Window owner)
        {
            _parameter = new DlgHotSpotSettingsParameter();
            _dlgManager = new DlgManagerNS.Main.DlgManager(owner, _parameter);
        }

        public bool Init()
        {
            return _dlgManager.Init();
        }

        protected DlgHotSpotSettingsResult ShowDialog()
        {
            _dlgManager.ShowDialog();
            return _parameter.Result;
        }

        public static DlgHotSpotSettingsResult Show(Window owner)
        {
            DlgHotSpotSettingsResult ret = DlgHotSpotSettingsResult.None;

            DlgHotSpotSettings dialog = new DlgHotSpotSettings(owner);
            if (dialog.Init())
            {
                ret = dialog.ShowDialog();
            }

            dialog.Cleanup();

            return ret;
        }

        public void SetInformation(string title, string header)
        {
            _parameter._windowTitle = title;
            _parameter.Header = header;
        }
    }
}
