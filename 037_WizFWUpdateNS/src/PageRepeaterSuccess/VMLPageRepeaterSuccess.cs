/*
 * Drives the page shown after a repeater update succeeded. On activation it removes the current
 * device from the shared parameter's Device2UpdateSelector and clears the current device. It shows
 * the option to update another repeater only if the selector still returns a next device. On
 * cancel it offers the same choice in a yes/no dialog, and on yes it jumps back to the repeater
 * information page. The other lifecycle overrides only forward to the page manager.
 */
using System.CodeDom;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
namespace WizFWUpdateNS.PageRepeaterSuccess
{
	public class VMLPageRepeaterSuccess: VMLPageBaseEx<VMPageRepeaterSuccess, WizFWUpdateParameter>
	{
        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Sets the wizard buttons to 0 and, through the page manager, gives the bottom back
            // button the text "Beenden".
            _PM.SetWizardButtons(0);
            _PM.OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.BackBtnID, new MVShared.MView.Helper.NavigBottomParameter("Beenden", Visibility.Visible, true, false, true));
            // The MAC address must be read before CurrentUpdatingDevice is set to null on the next
            // line. Swapping the two lines would throw a NullReferenceException.
            param.Device2UpdateSelector.RemoveUpdatedDevice(this.param.CurrentUpdatingDevice.MacAddress);
            this.param.CurrentUpdatingDevice = null;


            // The check runs after RemoveUpdatedDevice, so its result reflects the selector after
            // that removal.
            if (IsUpdateableRepeaterAvailable())
                vm.CCTUpdateOtherRepeater.Visibility.Value = Visibility.Visible;
            else
                vm.CCTUpdateOtherRepeater.Visibility.Value = Visibility.Collapsed;



            return base.PageCalledOnSetActive(this);
        }


        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }


        public override bool OnKillActive()
        {
            return base.PageCalledOnKillActive(this);
        }


        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }


        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

        //IVMLPage-Methods
        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            // Returning false vetoes the cancel, and the wizard stays open on the information
            // page. When there is no further repeater, or the user answers No, the manager's
            // answer is returned.
            if (IsUpdateableRepeaterAvailable())
            {
                MVShared.Model.ITAHMAppModelMain model = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;
                MessageBoxResult res = model.MessageBox(this.SafeOwner(), "Netzmanager", "Es sind noch weitere Speedport W100 Repeater vorhanden. Möchten Sie diese jetzt aktualisieren?", MessageBoxButton.YesNo,System.Windows.MessageBoxImage.Question);

                if (res == MessageBoxResult.Yes)
                {
                    _PM.SetActivePage((int)Shared.View.Helper.PageIDWizFWUpdate.PageRepeaterInformation);
                    return false;
                }
            }
            return base.PageCalledOnQueryCancel(this);
        }


        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }


        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }


        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }


        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }


        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }


        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }


        /// <summary>
        /// True when GetNextDevice2Update returns any device. Used both for the option's visibility
        /// and for the cancel prompt.
        /// </summary>
        internal bool IsUpdateableRepeaterAvailable()
        {
            return (this.param.Device2UpdateSelector.GetNextDevice2Update() != null);
        }
    }
}
