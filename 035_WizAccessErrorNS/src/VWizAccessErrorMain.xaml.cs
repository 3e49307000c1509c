using MVShared.MView;
using MVShared.View.Helper;

namespace WizAccessErrorNS
{
    /// <summary>
    /// Main window of the access-error wizard: the content pages in frmContent, the bottom
    /// navigation in frmNaviBottom.
    /// </summary>
    public partial class VWizAccessErrorMain : MVShared.View.BaseClasses.VMainBase
    {
        VPages _vPages;
        VNavigBottomFact _vNavigBottom;

        public VWizAccessErrorMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The page factories are registered with their frames before base.Init activates the
        /// first pages.
        /// </summary>
        public override bool Init()
        {
            _vPages = new VPages();
            _vNavigBottom = new VNavigBottomFact();
            _framePageFactoryDict.Add(this.frmContent, _vPages);
            _framePageFactoryDict.Add(this.frmNaviBottom, _vNavigBottom);
            return base.Init();
        }

        /// <summary>
        /// The view model's close request (the wizard ended) closes the window.
        /// </summary>
        protected override void OnBaseChangeWindowState(object sender, CustomEventArgs<WindowControlID> e)
        {
            e.ErrorCode = 1;
            if (e.ID == WindowControlID.CloseWindow)
            {
                e.ErrorCode = 0;
                this._allowWindowClose = true;
                if (!this._isWindowClosing)
                {
                    this.Close();
                }
            }
        }
    }
}
