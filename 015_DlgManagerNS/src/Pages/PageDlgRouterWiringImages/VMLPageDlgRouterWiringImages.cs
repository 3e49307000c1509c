/*
 * Logic for a page that shows a router wiring picture chosen by the page parameter. It lets the
 * user save the picture as PNG or close the wizard. OnSetActive maps the WiringImage value to an
 * image resource in the MVShared assembly and hands the loaded bitmap to the view model, and the
 * save command reads that same bitmap back. Saving asks for a target path, encodes the bitmap as a
 * single PNG frame and reports success as a bool. The remaining page calls forward to the base
 * PageCalled methods.
 */
using System;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MVShared.MView.Helper;
using System.Windows.Media.Imaging;
using System.Windows;
using MWindowsFormsHlp;
using System.IO;

namespace DlgManagerNS.Pages.PageDlgRouterWiringImages
{
    public class VMLPageDlgRouterWiringImages : VMLPageBase
    {
        #region Accessors
        public DlgRouterWiringImagesParameter param { get { return base.GetParam<DlgRouterWiringImagesParameter>(); } }
        public VMPageDlgRouterWiringImages vm { get { return base.GetVM<VMPageDlgRouterWiringImages>(); } }
        #endregion
        #region PageCalls
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }
        public override bool OnSetActive()
        {
            WiringImage winImg = param.WiringImage;
            string winImgPath = null;
            // Each WiringImage value has its own pack URI, and the WLAN variants use separate
            // images.
            switch (winImg)
            {
                case WiringImage.IP:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringIP.png";
                    break;
                case WiringImage.Standard:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringStandard.png";
                    break;
                case WiringImage.Universal:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringUniversal.png";
                    break;
                case WiringImage.IPWLAN:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringIPWLAN.png";
                    break;
                case WiringImage.StandardWLAN:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringStandardWLAN.png";
                    break;
                case WiringImage.UniversalWLAN:
                    winImgPath = "pack://application:,,,/MVShared;Component/View/Resources/Images/RouterWiringUniversalWLAN.png";
                    break;
                default:
                    break;
            }

            BitmapImage bmi = new BitmapImage(new Uri(winImgPath));

            // The bitmap stays in the view model, both for display and as the source for saving.
            vm.RouterWiringImage.Value = bmi;

            return PageCalledOnSetActive(this);
        }
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }
        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }
        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }
        public override void OnOK()
        {
            PageCalledOnOK(this);
        }
        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }
        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }
        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
        #endregion
        #region Methods
        internal void CCTSavePicture_Executed()
        {
            // Saves whichever image the page currently shows.
            SaveImageToFile(vm.RouterWiringImage.Value);
        }
        internal void CCTContinue_Executed()
        {
            // Continue closes the wizard with state Cancel, and Close closes it with state Close.
            // Both go through CloseWizWithCleanup.
            _PM.CloseWizWithCleanup(WizCloseState.Cancel);
        }
        internal void CCTClose_Executed()
        {
            _PM.CloseWizWithCleanup(WizCloseState.Close);
        }
        #endregion
        #region Private
        private string GetFilePath()
        {
            string retFile = null;

            // Shows a save dialog filtered to *.png. It returns the chosen path, or null when the
            // dialog is not confirmed.
            bool opckDlgOk = WindowsFormsHelper.SaveFileDialog("Netzmanager Verkabelungshilfe speichern", null, out retFile,
                "Bild (*.png) |*.png"
                );

            if(opckDlgOk)
            {
                return retFile;
            }
            else
            {
                return null;
            }
        }

        private void ShowSaveImageErrorMessage(Window owner)
        {    
            MessageBox.Show(owner, "Netzmanager",
                "Das Speichern der Verkabelungshilfe-Grafik ist fehlgeschlagen.",
                MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        private bool SaveImageToFile(BitmapImage bmi)
        {
            // Returns false without asking for a path when there is no image. It also returns
            // false when the user cancels the dialog.
            if (bmi == null) return false;

            string targetfile = GetFilePath();
            if (targetfile == null) return false;

            // Re-encodes the bitmap as a one-frame PNG whatever its source format.
            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(bmi));

            FileStream streamOut = null;
            try
            {
                // FileMode.Create overwrites an existing file of the same name.
                streamOut = new FileStream(targetfile, FileMode.Create);
                png.Save(streamOut);
            }
            catch (Exception)
            {
                // Any open or write error is reported only as false, and the finally block still
                // closes the stream.
                return false;
            }
            finally
            {
                if (streamOut != null) { streamOut.Close(); }
            }
            return true;
        }
        #endregion
    }
}
