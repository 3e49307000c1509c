/*
 * Shows a wiring-instruction dialog for one WiringImage through the IWndGrayBackgroundChild
 * interface and turns the way the window closed into a nullable bool. GetInstance only stores the
 * image. The parameter and DlgManager are built when the interface ShowDialog is called with an
 * owner, so each call gets a fresh parameter carrying the image. The caller gets true for a cancel
 * close, false for back and null for any other close state. The value returned by the private
 * ShowDialog is not used there.
 */
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using MVShared.View.Controls;
using System.Windows;

namespace DlgManagerNS
{
    public class DlgRouterWiringImages : DlgStarterBase, IWndGrayBackgroundChild
    {

        private DlgRouterWiringImagesParameter _parameter;
        private WiringImage _wiringImage;


        public static IWndGrayBackgroundChild GetInstance(WiringImage wiringImage)
        {
            return new DlgRouterWiringImages(wiringImage);
        }

        private DlgRouterWiringImages(WiringImage wiringImage)
        {
            this._wiringImage = wiringImage;
        }

        private bool Init()
        {
            return this._dlgManager.Init();
        }


        private DlgRouterWiringImagesResult ShowDialog(WindowStartupLocation startupLocation)
        {
            this._dlgManager.ShowDialog(startupLocation);
            // dlgCnfRtrWlanResult starts as None in the parameter constructor.
            return this._parameter.dlgCnfRtrWlanResult;
        }

        bool? IWndGrayBackgroundChild.ShowDialog(Window owner)
        {
            this._parameter = new DlgRouterWiringImagesParameter();
            // The image must be on the parameter before DlgManager is created from it.
            this._parameter.WiringImage = this._wiringImage;

            this._dlgManager = new DlgManagerNS.Main.DlgManager(owner, this._parameter);

            this.Init();
             this.ShowDialog(WindowStartupLocation.CenterScreen);
            this.Cleanup();


            // The close state is read from the manager's ResultContainer after Cleanup has run.
            // For example, cancel gives true and back gives false.
            if (this._dlgManager.ResultContainer.ClosedState == MVShared.MView.Helper.WizCloseState.cancel)
            {
                return true;
            }
            else if (this._dlgManager.ResultContainer.ClosedState == MVShared.MView.Helper.WizCloseState.back)
            {
                return false;
            }
            else
            {
                return null;
            }


        }
    }

    public class DlgRouterWiringImagesParameter : DlgManagerParameter
    {

        public WiringImage WiringImage { get; set; }
        public DlgRouterWiringImagesResult dlgCnfRtrWlanResult { get; set; }

        public DlgRouterWiringImagesParameter()
            : base()
        {
            this._startMode = DlgManagerStartMode.DlgRouterWiringImages;
            this._windowTitle = "Verkabelungsanleitung";
            this._buttonBarVisibility = Visibility.Visible;
            this.dlgCnfRtrWlanResult = DlgRouterWiringImagesResult.None;
            // None is only the default. The interface ShowDialog replaces it with the stored
            // image.
            this.WiringImage = WiringImage.None;


            // Manual sizing makes the fixed 900 by 525 size apply when the window is shown.
            this.SizeToContent = SizeToContent.Manual;
            this.Width = 900;
            this.Height = 525;

        }
    }
}
