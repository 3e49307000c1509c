/*
 * Combines two child page logics, one for sharing a device and one for sharing a folder path,
 * behind a single page, and passes every call it receives on to both of them. The view model,
 * parameter and page manager are pushed down to the children, so all three objects read the same
 * state through their vm and param properties. Lifecycle calls reach the path child first, then
 * the device child, then this page's own PageCalled helper. Only that helper's result is returned
 * to the caller.
 */
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    public class VMLPageDlgCreateOwnShare : VMLPageBase
    {
        public VMLPageDlgCreateOwnShareDevice VMLShareDevice
        {
            get;
            set;
        }

        public VMLPageDlgCreateOwnSharePath VMLSharePath
        {
            get;
            set;
        }


        public DlgCreateOwnShareParameter param
        {
            get
            {
                return GetParam<DlgCreateOwnShareParameter>();
            }
        }

        public VMPageDlgCreateOwnShare vm
        {
            get
            {
                return GetVM<VMPageDlgCreateOwnShare>();
            }
        }

        /// <summary>
        /// Both children exist from construction on, so the forwarding methods below can call them
        /// without null checks. Their view model, parameter and page manager still arrive later
        /// through SetVM, SetParam and SetPM.
        /// </summary>
        public VMLPageDlgCreateOwnShare()
        {
            VMLSharePath = new VMLPageDlgCreateOwnSharePath();
            VMLShareDevice = new VMLPageDlgCreateOwnShareDevice();
        }

        /// <summary>
        /// Children receive the view model before the base class does, so once this returns, vm
        /// resolves to the same VMPageDlgCreateOwnShare in all three objects.
        /// </summary>
        public override void SetVM(VMPageBase vmParam)
        {
            // Setzen des vm für alle Childs
            VMLShareDevice.SetVM(vmParam);
            VMLSharePath.SetVM(vmParam);

            // Setzen des vm für die aktuelle Page
            base.SetVM(vmParam);
        }

        /// <summary>
        /// Same order as SetVM: children first, then this page, so param returns the same
        /// DlgCreateOwnShareParameter everywhere.
        /// </summary>
        public override void SetParam(ParameterBase param)
        {
            // Setzen des param für alle Childs
            VMLShareDevice.SetParam(param);
            VMLSharePath.SetParam(param);

            // Setzen des param für die aktuelle Page
            base.SetParam(param);
        }

        /// <summary>
        /// Must run before either child creates a share or lists devices, because those methods
        /// take the owner window for their progress dialogs from _PM.wndOwnable. The children are
        /// reached through VMLPage2ManagWrapper to set their _PM field.
        /// </summary>
        internal void SetPM(VMLPageManagBase vMLPageManagBase)
        {
            // Setzen des PM für alle Childs
            base._PM = vMLPageManagBase;
            ((VMLPage2ManagWrapper)VMLShareDevice)._PM = vMLPageManagBase;
            ((VMLPage2ManagWrapper)VMLSharePath)._PM = vMLPageManagBase;
        }

        /// <summary>
        /// Unlike the other handlers, the base initialization runs before the children are
        /// initialized.
        /// </summary>
        public override void OnInitPage()
        {
            // Standardverhalten der Basisklasse aufrufen
            base.OnInitPage();

            VMLSharePath.OnInitPage();
            VMLShareDevice.OnInitPage();

            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// The children's return values are not combined, so activation depends only on
        /// PageCalledOnSetActive.
        /// </summary>
        public override bool OnSetActive()
        {
            VMLSharePath.OnSetActive();
            VMLShareDevice.OnSetActive();
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            VMLSharePath.OnShowPage();
            VMLShareDevice.OnShowPage();
            PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Deactivating makes the device child empty its device list. As with the other bool
        /// handlers, only this page's helper decides the outcome.
        /// </summary>
        public override bool OnKillActive()
        {
            VMLSharePath.OnKillActive();
            VMLShareDevice.OnKillActive();
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            VMLSharePath.OnHidePage();
            VMLShareDevice.OnHidePage();
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            VMLSharePath.OnCleanupPage();
            VMLShareDevice.OnCleanupPage();
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            VMLSharePath.OnQueryIsModified();
            VMLShareDevice.OnQueryIsModified();
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            VMLSharePath.OnQueryCancel();
            VMLShareDevice.OnQueryCancel();
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            VMLSharePath.OnCancel();
            VMLShareDevice.OnCancel();
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            VMLSharePath.OnApply();
            VMLShareDevice.OnApply();
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            VMLSharePath.OnOK();
            VMLShareDevice.OnOK();
            PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            VMLSharePath.OnNext();
            VMLShareDevice.OnNext();
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            VMLSharePath.OnBack();
            VMLShareDevice.OnBack();
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            VMLSharePath.OnFinish();
            VMLShareDevice.OnFinish();
            return PageCalledOnFinish(this);
        }

        /// <summary>
        /// Loaded goes to the children and then to the base implementation rather than to a
        /// PageCalled helper.
        /// </summary>
        public override void OnLoaded()
        {
            VMLSharePath.OnLoaded();
            VMLShareDevice.OnLoaded();

            base.OnLoaded();
        }
    }


}
