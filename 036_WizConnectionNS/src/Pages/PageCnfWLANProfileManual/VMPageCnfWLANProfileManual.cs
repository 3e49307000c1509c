/*
 * Provides the notification presets and the view model for the page where a WLAN profile is
 * entered by hand. WLANProfileManualDialogueNotifications holds static NewErrorDescription presets
 * built on NoError, each giving settings for the notification text (read from the language
 * resources for page 9), its image and the highlight flags of the SSID, key and encryption fields.
 * VMPageCnfWLANProfileManual exposes the bindable page state, sets an encryption hint and the key
 * field's visibility whenever the selected encryption type changes, and sends a device-properties
 * command to the page logic. Its Error property starts as NoError and is switched between presets
 * from outside, for example by wrongSSIDInput and MatchingInput. In design time the constructor
 * fills sample data for the view designer.
 */
using MCommon.Helper;
using MCommon.Utils;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using WizConnectionNS.Shared.MView;
using Visibility = System.Windows.Visibility;
using DatabindingHelper = MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Pages.PageCnfWLANProfileManual
{
    public class WLANProfileManualDialogueNotifications
    {
        /// <summary>
        /// Page ID passed with every language resource lookup; the lookups run while the static
        /// fields initialize, so WizConnectionVMStatic.ViewModelFactory must be ready when this
        /// class is first used.
        /// </summary>
        private static System.Nullable<System.Int32> _pageID = 9;

        private static object GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(_pageID, key);
        }

        // Dialogues
        public static NewErrorDescription NoError = new NewErrorDescription(null, "",
            new ErrorSetting("notification", null),
            new ErrorSetting("notification_image", null),
            new ErrorSetting("Encryption_brush", false),
            new ErrorSetting("key_brush", false),
            new ErrorSetting("SSID_brush", false));

        /// <summary>
        /// The presets for a missing key, a missing SSID, an SSID that was not found and a wrong
        /// router encryption each set an error text, highlight the matching field and use the
        /// attention image.
        /// </summary>
        public static NewErrorDescription NoKey = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_NoKey")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription NoSSID = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification", GetRDEntry("Error_NoSSID")),
            new ErrorSetting("SSID_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription SSIDNotFound = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification", GetRDEntry("Error_SSIDNotFound")),
            new ErrorSetting("SSID_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        /// <summary>
        /// Unlike the other SSID presets, this one uses the information image and sets no SSID
        /// highlight.
        /// </summary>
        public static NewErrorDescription WrongSSIDInput = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification", GetRDEntry("Error_WrongSSIDInput")),
            new ErrorSetting("notification_image", ImagesEnum.Information48));
        
        public static NewErrorDescription RouterWrongEncryption = new NewErrorDescription(NoError, "Encryption",
            new ErrorSetting("notification", GetRDEntry("Error_RouterWrongEncryption")),
            new ErrorSetting("Encryption_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        //Hints and Warnings
		public static NewErrorDescription SSIDMaxChars = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification_image", ImagesEnum.Information48),
            new ErrorSetting("notification", GetRDEntry("SSIDMaxChars"))
		);

        /// <summary>
        /// Resets only the notification text to null.
        /// </summary>
        public static NewErrorDescription CleanupNotification = new NewErrorDescription(NoError, "",
            new ErrorSetting("notification", null)
        ); 
    }

    public class VMPageCnfWLANProfileManual : VMPageBaseEx<VMLPageCnfWLANProfileManual, WizConnectionParameter>
    {
        // Databinding
        public MVShared.MView.DatabindingHelper.MViewType<NewErrorDescription> Error { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<string> RouterUsedEncryption { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<string> RouterUsedSSID { get; set; }

        public VMDPageCnfWLANProfileManual VMDPageCnfWLANProfileManual { get; set; }

        public MVShared.MView.DatabindingHelper.MViewType<string> Title { get; set; }   


        public MVShared.MView.DatabindingHelper.MViewType<Visibility> VisibilityNotTR64Router { get; set; }

        public ObservableCollection<VMDWlanEncType> EncTypeList { get; set; }
        public ObservableCollection<VMDWlanInterface> WLanDevList { get; set; }

        public MVShared.MView.DatabindingHelper.MViewType<VMDWlanEncType> EncTypeSel { get; set; }

        public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }

        public MVShared.MView.DatabindingHelper.MViewType<Visibility> NetzwerkschluesselVisibility { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<string> EncrytionHint { get; set; }

        public VMPageCnfWLANProfileManual()
        {
            // Placeholder title until a real value is assigned.
            Title = new DatabindingHelper.MViewType<string>("Placeholder");
            NetzwerkschluesselVisibility = new MVShared.MView.DatabindingHelper.MViewType<Visibility>(Visibility.Visible);

            EncTypeList = new ObservableCollection<VMDWlanEncType>();
            WLanDevList = new ObservableCollection<VMDWlanInterface>();

            EncrytionHint = new DatabindingHelper.MViewType<string>("");
            // The handler is attached before ForcePropertyUpdate, so any notification that call
            // raises already reaches EncTypeSel_PropertyChanged and sets hint and key visibility
            // for the initial empty VMDWlanEncType.
            EncTypeSel = new MViewType<VMDWlanEncType>(new VMDWlanEncType());
            EncTypeSel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EncTypeSel_PropertyChanged);
            EncTypeSel.ForcePropertyUpdate();

            //command bindings
            this.BindingCMDDeviceProperties = new CommandBinding(CMDDeviceProperties);
            this.BindingCMDDeviceProperties.Executed += new ExecutedRoutedEventHandler(BindingCMDDeviceProperties_Executed);
            
            // The router encryption starts as the name of WEP_OPEN, and the router SSID starts
            // empty.
            RouterUsedEncryption = new MViewType<string>(WlanHelper.WLanBssidFlatEncType.WEP_OPEN.ToString());
            RouterUsedSSID = new MViewType<string>(String.Empty);

            //Initialize Notification
            Error = new DatabindingHelper.MViewType<NewErrorDescription>(WLANProfileManualDialogueNotifications.NoError);

            // Runs only in design time to give the view designer sample encryption types, devices,
            // a key and an error preset; at run time the lists start empty and
            // VMDPageCnfWLANProfileManual and PasswordBoxDB are not set here.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
                VMDWlanEncType t1 = new VMDWlanEncType();
                t1.EncType = WlanHelper.WLanBssidFlatEncType.WEP_64_OR_WEP_128;
                EncTypeList.Add(t1);
                t1 = new VMDWlanEncType();
                t1.EncType = WlanHelper.WLanBssidFlatEncType.WPA_PSK_TKIP;
                EncTypeList.Add(t1);
                t1 = new VMDWlanEncType();
                t1.EncType = WlanHelper.WLanBssidFlatEncType.WPA2_PSK_AES;
                EncTypeList.Add(t1);

                VMDWlanInterface dev1 = new VMDWlanInterface();
                dev1.InterfaceDescription.Value = "Sample WLAN USB Stick";
                dev1.InterfaceGuid.Value = System.Guid.NewGuid();
                dev1.WLanIfaceState.Value = VMWlanInterfaceState.InterfaceConnected;
                WLanDevList.Add(dev1);

                dev1 = new VMDWlanInterface();
                dev1.InterfaceDescription.Value = "Intel Centrino WLAN";
                dev1.InterfaceGuid.Value = System.Guid.NewGuid();
                dev1.WLanIfaceState.Value = VMWlanInterfaceState.InterfaceConnected;
                WLanDevList.Add(dev1);

                VMDPageCnfWLANProfileManual = new VMDPageCnfWLANProfileManual();
                VMDPageCnfWLANProfileManual.Netzwerkschluessel = "123456789012"; // Add fixed value (Works only in Designtime)
                PasswordBoxDB = VMDPageCnfWLANProfileManual.InOutSecret;

                Error.Value = WLANProfileManualDialogueNotifications.RouterWrongEncryption;
            }
        }
        
        /// <summary>
        /// Maps the selected encryption type to a German hint, for example WPA2_PSK_AES gives the
        /// highest-security text with the 8-character minimum. Only WEP_OPEN hides the key field;
        /// Hidden keeps its layout space, unlike Collapsed. Types not named in the switch leave the
        /// hint unchanged.
        /// </summary>
        private void EncTypeSel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (EncTypeSel == null || EncTypeSel.Value == null)
            {
                return;
            }

            WlanHelper.WLanBssidFlatEncType selTyp = EncTypeSel.Value.EncType;

            switch (selTyp)
            {
                case WlanHelper.WLanBssidFlatEncType.WEP_OPEN:
                    {
                        this.EncrytionHint.Value = "keine Sicherheit";
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WEP_64_OR_WEP_128:
                    {
                        this.EncrytionHint.Value = "Mittlere Sicherheit mit WEP";
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WPA_PSK_TKIP:
                    {
                        this.EncrytionHint.Value = "Hohe Sicherheit mit WPA (min. 8 Zeichen)";
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.WPA2_PSK_AES:
                    {
                        this.EncrytionHint.Value = "Höchste Sicherheit mit WPA2 (min. 8 Zeichen)";
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.Unaccounted:
                    {
                        this.EncrytionHint.Value = "";
                        break;
                    }
                case WlanHelper.WLanBssidFlatEncType.NotYetDefined:
                    {
                        this.EncrytionHint.Value = "";
                        break;
                    }
            }             

            if (this.EncTypeSel.Value.EncType == WlanHelper.WLanBssidFlatEncType.WEP_OPEN)
            {
                this.NetzwerkschluesselVisibility.Value = Visibility.Hidden;
            }
            else
            {
                this.NetzwerkschluesselVisibility.Value = Visibility.Visible;
            }
        }
                       
        #region CommandBinding
        /// <summary>
        /// The VMCommand for DeviceProperties.
        /// </summary>
        public static readonly RoutedCommand CMDDeviceProperties = new RoutedCommand("CMDDeviceProperties", typeof(VMPageCnfWLANProfileManual));
        
        /// <summary>
        /// The VMCommand for DeviceProperties.
        /// </summary>
        public CommandBinding BindingCMDDeviceProperties { get; private set; }
        /// <summary>
        /// Passes the WLAN device selected on the page to the page logic's ShowDevicePropoerties.
        /// </summary>
        private void BindingCMDDeviceProperties_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.vml.ShowDevicePropoerties(this.VMDPageCnfWLANProfileManual.WLanDevSel.Value);
        }

        #endregion

        /// <summary>
        /// Besides setting the preset, it also calls ForcePropertyUpdate, so bound views are told
        /// to read Error again.
        /// </summary>
        public void wrongSSIDInput()
        {
                Error.Value = WLANProfileManualDialogueNotifications.WrongSSIDInput;
                Error.ForcePropertyUpdate();
        }

        public void MatchingInput()
        {
                Error.Value = WLANProfileManualDialogueNotifications.NoError;
                Error.ForcePropertyUpdate();
        }
    }
}
