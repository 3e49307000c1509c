/*
 * Holds one edit-network-device dialog's inputs and results, shared between the starter and the
 * dialog manager. The constructor fixes the start mode, title, visible button bar, a 300 by 240
 * size and neutral result values; NetworkDevice and the Result properties are filled in later.
 */
using System.Windows;
using DlgManagerNS.Shared.MView;
using MVShared.MView;

namespace DlgManagerNS
{
    public class DlgEditNetworkDeviceParameter : DlgManagerParameter
    {
        #region Member


        /// <summary>
        /// Hier rein wird das geklickte NetzwerkDevice übernommen
        /// </summary>
        public VMDNetworkDevice NetworkDevice { get; set; }

        public string ResultDescription { get; set; }
        public int ResultUserInfoIconIndex { get; set; }

        public bool ResultUserChangedValue { get; set; }


        public DlgEditNetworkDeviceResult dlgEditNetworkDeviceResult { get; set; }

        #endregion

        #region Constructors

        public DlgEditNetworkDeviceParameter()
            : base()
        {
            _startMode = DlgManagerStartMode.DlgEditNetworkDevice;

            _windowTitle = "Netzmanager";
            _buttonBarVisibility = Visibility.Visible;
            // Starts as None, so a dialog that ends without setting OK or Cancel reports None.
            dlgEditNetworkDeviceResult = DlgEditNetworkDeviceResult.None;

            Width = 300;
            Height = 240;

            ResultUserChangedValue = false;
            
        }

        #endregion

    }


    
}
