/*
 * View model for the router wiring images page. It owns three command targets whose Executed
 * handlers forward to the logic method of the same name. The logic object is fetched through
 * GetVML on each access. It also holds an image slot for the view to bind to, which starts out
 * empty. Parameters are read through the same logic object as DlgRouterWiringImagesParameter.
 */
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.BaseClasses;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgRouterWiringImages
{
    public class VMPageDlgRouterWiringImages : VMPageBase
    {
        /// <summary>
        /// Calls GetVML on every access instead of keeping a field, so each handler reaches
        /// whatever logic object the base holds at that moment.
        /// </summary>
        public VMLPageDlgRouterWiringImages vml
        {
            get { return GetVML<VMLPageDlgRouterWiringImages>(); }
        }
        /// <summary>
        /// Resolves vml first and then asks it for the parameter, so it needs a logic object to be
        /// present.
        /// </summary>
        public DlgRouterWiringImagesParameter param { get { return vml.GetParam<DlgRouterWiringImagesParameter>(); } }

        public CustomCommandTarget CCTContinue { get; set; }
        public CustomCommandTarget CCTClose { get; set; }
        public CustomCommandTarget CCTSavePicture { get; set; }

        // Öffentliche Properties für die Controller
        public MViewType<BitmapImage> RouterWiringImage { get; set; }

        // Konstruktor
        public VMPageDlgRouterWiringImages()
        {
            ///////////////////////////////////////////////////////////////////
            // COMMANDS

            CCTContinue = new CustomCommandTarget();
            // The handlers are attached here in the constructor; each one ignores both the sender
            // and the command parameter.
            CCTContinue.Executed += new CustomMenuItemEventHandler(CCTContinue_Executed);

            CCTClose = new CustomCommandTarget();
            CCTClose.Executed += new CustomMenuItemEventHandler(CCTClose_Executed);

            CCTSavePicture = new CustomCommandTarget();
            CCTSavePicture.Executed += new CustomMenuItemEventHandler(CCTSavePicture_Executed);

            ///////////////////////////////////////////////////////////////////
            // Controller
            RouterWiringImage = new MViewType<BitmapImage>(null);
        }

        /// <summary>
        /// Passes the save request straight to the logic object, which does the actual work.
        /// </summary>
        private void CCTSavePicture_Executed(object sender, object parameter)
        {
            vml.CCTSavePicture_Executed();
        }

        private void CCTContinue_Executed(object sender, object parameter)
        {
            vml.CCTContinue_Executed();
        }

        private void CCTClose_Executed(object sender, object parameter)
        {
            vml.CCTClose_Executed();  
        }
    }
}
