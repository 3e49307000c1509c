/*
 * Opens the create-own-share dialog modally and returns the result the dialog leaves in its
 * parameter object. The constructor creates the parameter first and passes it to DlgManager, so
 * the dialog and this starter hold the same instance. Show runs Init, ShowDialog and Cleanup in
 * that order, then returns Result, which stays None unless the dialog sets it.
 */
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using MVShared.View.Controls;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgCreateOwnShare : DlgStarterBase
    {

        private DlgCreateOwnShareParameter _parameter;

        public DlgCreateOwnShare(Window owner)
        {
            this._parameter = new DlgCreateOwnShareParameter();
            this._dlgManager = new DlgManagerNS.Main.DlgManager(owner, _parameter);
        }

        public bool Init()
        {
            return this._dlgManager.Init();
        }


        protected CreateOwnShareResult ShowDialog()
        {
            this._dlgManager.ShowDialog();
            // Result is read only after the modal ShowDialog returns, from the parameter object
            // that was handed to DlgManager.
            return this._parameter.Result;
        }

        public static CreateOwnShareResult Show(Window owner)
        {
            CreateOwnShareResult result = CreateOwnShareResult.None;

            DlgCreateOwnShare dlg = new DlgCreateOwnShare(owner);

            dlg.Init();
            result = dlg.ShowDialog();
            dlg.Cleanup();

            return result;
        }
    }

    public class DlgCreateOwnShareParameter : DlgManagerParameter
    {

        public CreateOwnShareResult Result { get; set; }

        public DlgCreateOwnShareParameter() : base()
        {
            // DlgManager.Init later copies _windowTitle and _buttonBarVisibility into its
            // view-model.
            this._startMode = DlgManagerStartMode.DlgCreateOwnShare;
            this._buttonBarVisibility = Visibility.Visible;
            this._windowTitle = "Netzmanager";
            this.Result = CreateOwnShareResult.None;


            // With Manual sizing, SetWndHeightWidthFromparameter applies the fixed 500 by 500 size
            // rather than sizing the window to its content.
            this.SizeToContent = SizeToContent.Manual;
            this.Width = 500;
            this.Height = 500;


        }
    }
}
