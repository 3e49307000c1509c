/*
 * Drives the page shown after a Homeplug update succeeded. On activation it allows only Back and
 * shows the bottom abort button. It then drops the just-updated device from the shared
 * Device2UpdateSelector by its MAC address, clears CurrentUpdatingDevice, and shows the control
 * for updating further adapters only if the selector still returns a next device. When the user
 * cancels while devices remain, it asks whether to update them and, on yes, jumps back to the
 * Homeplug info page. The other lifecycle overrides only forward to the base PageCalled helpers.
 */
using System.Windows;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.Shared.Model;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.PageHomePlugSuccess
{
    public class VMLPageHomePlugSuccess : VMLPageBaseEx<VMPageHomePlugSuccess, WizFWUpdateParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.PageMWBOnly_Back);
            _PM.OnRealizeBottomButton(NavigBottomBtnID.BtnBottom4Abort, new NavigBottomParameter("Beenden", Visibility.Visible, true, false, true));
            // This must run before the availability check below, or the device just updated would
            // still count as pending; CurrentUpdatingDevice must be non-null here, since its
            // MacAddress is read before it is cleared.
            base.param.Device2UpdateSelector.RemoveUpdatedDevice(base.param.CurrentUpdatingDevice.MacAddress);
            base.param.CurrentUpdatingDevice = null;
            if (IsUpdateableHomeplugAvailable())
            {
                base.vm.CCTUpdateOtherHomeplugs.Visibility.Value = Visibility.Visible;
            }
            else
            {
                base.vm.CCTUpdateOtherHomeplugs.Visibility.Value = Visibility.Collapsed;
            }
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
            // On Yes, this switches to the info page and returns false instead of the base cancel
            // result; on No, or when no device is left, the base handler decides.
            if (IsUpdateableHomeplugAvailable())
            {
                ITAHMAppModelMain appModel = System.Windows.Application.Current as ITAHMAppModelMain;
                MessageBoxResult messageBoxResult = appModel.MessageBox(SafeOwner(), "Netzmanager", "Es sind noch weitere Speedport Powerline Adapter vorhanden. Möchten Sie diese jetzt aktualisieren?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    _PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugInfo, false, true);
                    return false;
                }
            }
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

        /// <summary>
        /// True when the selector still returns a device to update; a null from
        /// GetNextDevice2Update means none remain.
        /// </summary>
        internal bool IsUpdateableHomeplugAvailable()
        {
            return base.param.Device2UpdateSelector.GetNextDevice2Update() != null;
        }
    }
}
