using System;
using System.Linq;
using MVShared.MView;
using DlgManagerNS.Shared.View.Helper;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Pages.PageDlgEditNetworkDevice;
using MVShared.View.Helper;
using MVShared.View.Controls;
using MVShared.View.ValueConverter;

namespace DlgManagerNS.Pages.PageDlgEditNetworkDevice
{
    /// <summary>
    /// Logic of Page
    /// </summary>
    public class VMLPageDlgEditNetworkDevice : VMLPageBase
    {
        /// <summary>
        /// Returns the current Page Parameter
        /// </summary>
        public DlgEditNetworkDeviceParameter param { get { return GetParam<DlgEditNetworkDeviceParameter>(); } }

        /// <summary>
        /// Returns the current Page ViewModel
        /// </summary>
        public VMPageDlgEditNetworkDevice vm { get { return base.GetVM<VMPageDlgEditNetworkDevice>(); } }

        /// <summary>
        /// indicates wether the default image (selected from network device type (or special device property)
        /// has been applied or not.
        /// A value of 'true' indicates the the default image has been applied.
        /// (this property maybe not needed since the user can change the default applied combobox selection)
        /// </summary>
        public bool IconResetedToDefault { get; set; }

        /// <summary>
        /// Icon to preselect: the device's stored icon if it has one, otherwise the default for its
        /// type.
        /// </summary>
        private NetworkDeviceUserInfoIcon _iconToSetFromNetworkDevice;

        /// <summary>
        /// is called immediately after the page has been created
        /// </summary>
        public override void OnInitPage()
        {
            // Base initialisation runs before the page manager is told about the page.
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// determines the icon to be applied, if the
        /// device is not resetted to default,
        /// for network device type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isFritzBox"></param>
        /// <returns></returns>
        public NetworkDeviceUserInfoIcon GetUserInfoIconFromNetworkDeviceType(MVNetworkDeviceType type, bool isFritzBox)
        {
            // Default icon per device type: Cable depends on the second parameter, and when that
            // is true Cable shares the icon of BaseStation and Repeater; Dial gets PCDial; every
            // other type gets Question.
            if (type == MVNetworkDeviceType.Cable)
            {
                if (isFritzBox == true)
                {
                    return NetworkDeviceUserInfoIcon.FritzBox;
                }
                else
                {
                    return NetworkDeviceUserInfoIcon.PCCable;
                }
            }
            if (type == MVNetworkDeviceType.BaseStation ||
                type == MVNetworkDeviceType.Repeater)
            {
                return NetworkDeviceUserInfoIcon.FritzBox;
            }
            if (type == MVNetworkDeviceType.Dial)
            {
                return NetworkDeviceUserInfoIcon.PCDial;
            }
            return NetworkDeviceUserInfoIcon.Question;
        }

        /// <summary>
        /// will be called if this page came visible
        /// </summary>
        /// <returns></returns>
        public override bool OnSetActive()
        {
            // Without a parameter or device, the fields keep their defaults and only the page
            // manager is notified.
            if (param != null && param.NetworkDevice != null)
            {
                vm.Description.Value = param.NetworkDevice.Description;
                vm.Name.Value = ConverterNetworkDevice2NameAndIP.NetworkDevice2NameOrIP(param.NetworkDevice);

                // For these device kinds the image cannot be changed, so the change control is
                // collapsed.
                if (param.NetworkDevice.Type == MVNetworkDeviceType.Repeater ||
                    param.NetworkDevice.Type == MVNetworkDeviceType.Speedport ||
                    param.NetworkDevice.Type == MVNetworkDeviceType.SpeedphoneAndOther ||
                    param.NetworkDevice.IsSpeedportW100Repeater == true ||
                    param.NetworkDevice.IsLGNAS == true  ||
                    param.NetworkDevice.IsSpeedphone700 == true ||
                    param.NetworkDevice.IsSpeedportLTERouter == true ||
                    param.NetworkDevice.IsSpeedportLTE2_Router == true)
                {
                    vm.ChangeImageVisibility.Value = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    vm.ChangeImageVisibility.Value = System.Windows.Visibility.Visible;
                }

                // A stored index other than Undefined means a chosen icon, so reset is offered;
                // Undefined means the type default applies and reset is hidden.
                if (param.NetworkDevice.UserInfoIconIndex != (int)NetworkDeviceUserInfoIcon.Undefined)
                {
                    vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Visible;
                    _iconToSetFromNetworkDevice = (NetworkDeviceUserInfoIcon)param.NetworkDevice.UserInfoIconIndex;
                }
                else
                {
                    vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Hidden;
                    _iconToSetFromNetworkDevice = GetUserInfoIconFromNetworkDeviceType(param.NetworkDevice.Type,
                        param.NetworkDevice.IsFritzBox);
                }
                // Selects the first combo item with a matching index; if none matches, the
                // selection stays as it was.
                foreach (ComboBoxImageItemWithNetworkDeviceUserInfoIcon comboBoxItem in vm.CBImageItems)
                {
                    if (comboBoxItem.UserInfoIconIndex == (int)_iconToSetFromNetworkDevice)
                    {
                        vm.SelectedItemSearchComboBox.Value = comboBoxItem;
                        break;
                    }
                }

                if (param.NetworkDevice.UserInfoIconIndex != (int)NetworkDeviceUserInfoIcon.Undefined)
                {
                    vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Visible;
                }

                // Placeholder shown when the converter yields neither a name nor an IP.
                if (vm.Name.Value == null)
                {
                    vm.Name.Value = "Kein Name";
                }
            }

            return base.PageCalledOnSetActive(this);
        }

        
        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// will be called if this page is going invisible
        /// and another page wants to be visible
        /// </summary>
        /// <returns></returns>
        public override bool OnKillActive()
        {
            // Writes the results into the parameter for the caller; ResultUserChangedValue is true
            // only if the icon or the description changed.
            bool changed = false;

            // check combo box selection
            if (vm.SelectedItemSearchComboBox != null && vm.SelectedItemSearchComboBox.Value != null)
            {
            
                // A reset stores Undefined so the device follows its type default, and it counts
                // as a change even if the stored index already was Undefined.
                if (IconResetedToDefault == true)
                {
                    param.ResultUserInfoIconIndex = (int)NetworkDeviceUserInfoIcon.Undefined;
                    changed = true;
                }
                else
                {
                    // Picking the stored icon again keeps its index and is not a change.
                    if (vm.SelectedItemSearchComboBox.Value.UserInfoIconIndex == param.NetworkDevice.UserInfoIconIndex)
                    {
                        // no change happened
                        if (param.NetworkDevice != null)
                        {
                            param.ResultUserInfoIconIndex = param.NetworkDevice.UserInfoIconIndex;
                        }
                    }
                    else
                    {
                        // default icon set hard
                        if (param.NetworkDevice != null &&                        
                            vm.SelectedItemSearchComboBox.Value.UserInfoIconIndex ==
                            (int)GetUserInfoIconFromNetworkDeviceType(param.NetworkDevice.Type,
                            param.NetworkDevice.IsFritzBox))
                        {
                            // Picking the type default by hand is stored like a reset. Example: a
                            // Dial device with a custom icon where the user picks PCDial stores
                            // Undefined, and changed becomes true.
                            param.ResultUserInfoIconIndex = (int)NetworkDeviceUserInfoIcon.Undefined;
                        }
                        else
                        {
                            // any (non default) item selected
                            param.ResultUserInfoIconIndex = vm.SelectedItemSearchComboBox.Value.UserInfoIconIndex;
                        }
                        changed = true;
                    }
                }
            }

            if (param.NetworkDevice != null)
            {
                // Case-sensitive, culture-sensitive comparison; two nulls compare equal, and a
                // null against text counts as different.
                if (String.Compare(vm.Description.Value, param.NetworkDevice.Description) != 0)
                {
                    param.ResultDescription = vm.Description.Value;
                    changed = true;
                }
                else
                {
                    param.ResultDescription = param.NetworkDevice.Description;
                }

            }

            // With no combo selection and no device, this stays false.
            param.ResultUserChangedValue = changed;

            return base.PageCalledOnKillActive(this);
        }        

        /// <summary>
        /// will be called if this page will not be visible anymore
        /// </summary>
        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// will be called if this page must finally be removed and destroyed
        /// </summary>
        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }


        /// <summary>
        ///  returns whether the page has been modified (do automatically)
        /// </summary>
        /// <returns></returns>
        public override bool OnQueryIsModified()
        {
            return base.PageCalledOnQueryIsModified(this); ;
        }

        /// <summary>
        /// returns whether the cancelation can be processed or wether it
        /// has been canceled
        /// </summary>
        /// <returns>false: page could not be canceled (e.g. page is empty)</returns>
        public override bool OnQueryCancel()
        {
            return base.PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            base.PageCalledOnCancel(this);
        }

        /// <summary>
        /// is called when the user clicks the Apply button
        /// </summary>
        /// <returns></returns>
        public override bool OnApply()
        {
            return base.PageCalledOnApply(this);
        }

        /// <summary>
        /// must be called when user presses the OK button
        /// </summary>
        public override void OnOK()
        {
            base.PageCalledOnOK(this);
        }

        /// <summary>
        /// is called when the user presses the Next button
        /// </summary>
        /// <returns></returns>
        public override bool OnNext()
        {
            return base.PageCalledOnNext(this);
        }

        /// <summary>
        /// must be caalled when user presses the Back button
        /// </summary>
        /// <returns></returns>
        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }

        /// <summary>
        /// must be called when the user presses the Obligatory
        /// Finish button
        /// </summary>
        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }

        /// <summary>
        /// do not rename this routine (used in binding)
        /// </summary>
        internal void ResetImageToDefault()
        {
            // Sets the flag read by OnKillActive, then selects the type default; the reset button
            // is hidden because the default is now shown.
            if (param != null && param.NetworkDevice != null)
            {
                IconResetedToDefault = true;
                NetworkDeviceUserInfoIcon itemImage = GetUserInfoIconFromNetworkDeviceType(param.NetworkDevice.Type,
                    param.NetworkDevice.IsFritzBox);
                vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Hidden;
                foreach (ComboBoxImageItemWithNetworkDeviceUserInfoIcon comboBoxItem in vm.CBImageItems)
                {
                    if (comboBoxItem.UserInfoIconIndex == (int)itemImage)
                    {
                        vm.SelectedItemSearchComboBox.Value = comboBoxItem;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// do not rename this routine (used in binding)
        /// </summary>
        internal void ChangeResetToDefaultVisibility()
        {
            // Any selection change clears a pending reset, so a later manual pick wins over an
            // earlier reset.
            IconResetedToDefault = false;
            
            // Reset is hidden only when the selection equals the type default; it is visible for
            // any other selection, including none.
            if (param != null && param.NetworkDevice != null &&
                vm != null && vm.SelectedItemSearchComboBox != null &&
                vm.SelectedItemSearchComboBox.Value != null &&
                vm.SelectedItemSearchComboBox.Value.UserInfoIconIndex ==
                (int)GetUserInfoIconFromNetworkDeviceType(param.NetworkDevice.Type,
                param.NetworkDevice.IsFritzBox))
            {
                vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Hidden;
            }
            else
            {
                vm.ResetImageToDefaultVisibility.Value = System.Windows.Visibility.Visible;    
            }
        }
    }
}
