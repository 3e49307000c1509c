using System;
using System.Collections.Generic;
using System.Windows;
using MCommon;
using MCommon.Helper;
using Visibility = Welvetro.MInfraIS2.Info.Visibility;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MWindowsFormsHlp;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageWLANHSList
{
    /// <summary>
    /// Page logic of the WLAN list: it lists the networks the service sees and hands the chosen
    /// one (or a network entered by hand or imported from a router WLAN profile file) to the page
    /// manager, which opens the matching set-up page.
    /// </summary>
    public class VMLPageWLANHSList : VMLPageBaseEx<VMPageWLANHSList, WizConnectionParameter>
    {
        private readonly Dictionary<VMDWLanBssid, CMIOB_WLanBssid> _bssids = new Dictionary<VMDWLanBssid, CMIOB_WLanBssid>();

        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);
            PageStackTitle = GetResourceString("StackTitle");
            param.pageWLANHSListConnWLANManual = false;
            FillList();
            return base.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// The visible networks of the service's BSSID list, strongest first.
        /// </summary>
        private void FillList()
        {
            vm.WLANList.Clear();
            _bssids.Clear();
            vm.SelectedWLAN.Value = null;
            ITAHMAppModelMain app = Application.Current as ITAHMAppModelMain;
            MInfraISClientInfoMain mis = app != null ? app.GetMInfraISClientInfoMain() : null;
            CMIOB_WLanBssid[] bssids = mis != null ? mis.GetWLanBssidObjects() : null;
            if (bssids == null)
            {
                return;
            }
            List<VMDWLanBssid> items = new List<VMDWLanBssid>();
            foreach (CMIOB_WLanBssid bssid in bssids)
            {
                if (bssid.isSignaled && bssid.Visibility == Visibility.vis_Visible)
                {
                    VMDWLanBssid item = new VMDWLanBssid();
                    item.FillFromCMIOB_WLanBssid(bssid);
                    items.Add(item);
                    _bssids[item] = bssid;
                }
            }
            items.Sort((a, b) => b.Rssi.CompareTo(a.Rssi));
            foreach (VMDWLanBssid item in items)
            {
                vm.WLANList.Add(item);
            }
        }

        /// <summary>
        /// WPS is offered for a network that supports it, when this wizard has the WPS pages.
        /// </summary>
        internal bool WPSOffered(VMDWLanBssid item)
        {
            return item != null && item.IsWPSAvailable && param._startMode != WizConnectionStartMode.CnfWlanHSList;
        }

        /// <summary>
        /// Hands the chosen network to the page manager's data; false without a choice.
        /// </summary>
        internal bool TakeSelection()
        {
            VMDWLanBssid item = vm.SelectedWLAN.Value;
            CMIOB_WLanBssid bssid;
            if (item == null || !_bssids.TryGetValue(item, out bssid))
            {
                return false;
            }
            VMDPageWLANHSList data = param.VMDPageWLANHSList;
            data.NonBroadcast = bssid.SsidUnknown;
            data.Ssid = bssid.SsidUnknown ? string.Empty : bssid.Ssid;
            data.ProfileExists = item.ProfileExists;
            data.ProfileName = item.ProfileExists ? bssid.ProfileName : data.Ssid;
            data.DeviceGuidString = bssid.AdapterGuid.ToString();
            data.EncType = item.EncType;
            data.IsHotSpot = bssid.IsHotspot;
            data.HotspotAuth = bssid.HotspotAuth;
            data.UseWPS = WPSOffered(item) && vm.UseWPS.Value;
            data.WPSDeviceParam = data.UseWPS ? new WPSDeviceParameter(bssid.Ssid, bssid.DeviceID, bssid.AdapterGuid) : null;
            param.pageWLANHSListConnWLANManual = false;
            return true;
        }

        /// <summary>
        /// Enter a network by hand.
        /// </summary>
        internal void OnCMDConnWLANManual()
        {
            param.ImportedWlanRouterXMLProfile = null;
            param.pageWLANHSListConnWLANManual = true;
            _PM.OnRealizePageCMDDirectNavig(this);
        }

        /// <summary>
        /// Take a network from a router WLAN profile file; the manual page opens filled with it.
        /// </summary>
        internal void OnCMDConnWLANImport()
        {
            string filePath = string.Empty;
            if (!OpenFileDialog.Show("Verbindungsassistent WLAN-Daten importieren",
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal), ref filePath,
                    "Speedport Router Wlan Profile (*.bin)|*.bin|Alles (*.*)|*.*")
                || string.IsNullOrEmpty(filePath))
            {
                return;
            }
            WlanObleNorProfile profile;
            SystemErrorCodes errorCode = WlanApiHelper.WlanGetObleNorProfile(filePath, out profile);
            if (errorCode != SystemErrorCodes.ERROR_SUCCESS || profile == null)
            {
                DlgManagerNS.MessageBox.Show(SafeOwner(), "Verbindungsassistent",
                    string.Format("Das WLAN-Datenprofil konnte nicht importiert werden.\n\n(Fehlercode {0})", errorCode),
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }
            param.ImportedWlanRouterXMLProfile = profile;
            param.pageWLANHSListConnWLANManual = true;
            _PM.OnRealizePageCMDDirectNavig(this);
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

        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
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
            if (!param.pageWLANHSListConnWLANManual && !TakeSelection())
            {
                return false;
            }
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
    }
}
