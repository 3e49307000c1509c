/*
 * Starts the edit-network-device dialog and hands its outcome back to the caller. The constructor
 * stores the clicked device in a new DlgEditNetworkDeviceParameter and passes that same object to
 * a DlgManager. ShowDialog runs the manager and then reads the result from that parameter. The
 * getters read the remaining results from it once the dialog is over.
 */
using DlgManagerNS.Main;
using System.Windows;
using DlgManagerNS.Shared.Model;
using DlgManagerNS.Shared.MView;
using MVShared.MView;
using DlgManagerNS;

namespace DlgManagerNS
{
    public class DlgEditNetworkDevice : DlgStarterBase
    {
        #region Members

        private DlgEditNetworkDeviceParameter _parameter;

        #endregion

        #region Constructor


        public DlgEditNetworkDevice(Window owner,
                                    VMDNetworkDevice clickedNetworkDevice)
        {
            _parameter = new DlgEditNetworkDeviceParameter();

            //Das geklickte NetzwerkDevice setzen
            SetNetworkDevice(clickedNetworkDevice);

            // The parameter is built and given the device before DlgManager is created, so the
            // manager receives it already filled; _dlgManager is not declared here and comes from
            // DlgStarterBase.
            _dlgManager = new DlgManager(owner, _parameter); 
        }

        public bool Init()
        {
            return _dlgManager.Init();
        }


        public DlgEditNetworkDeviceResult ShowDialog()
        {
            // Jetzt den Fenster-Manager laufen lassen. Er zeichnet den Dialog 
            // und die Seiten bis er wieder verlassen wird.
            _dlgManager.ShowDialog();

            // Read only after the manager returns; it stays None unless the dialog wrote another
            // value into the parameter.
            return _parameter.dlgEditNetworkDeviceResult;
        }


        private void SetNetworkDevice(VMDNetworkDevice clickedNetworkDevice)
        {
            _parameter.NetworkDevice = clickedNetworkDevice;
        }

        public string GetResultDescription()
        {

            if (_parameter != null)
            {
                return _parameter.ResultDescription;
            }

            return null;
        }

        public int GetResultUserInfoIconIndex()
        {

            if (_parameter != null)
            {
                return _parameter.ResultUserInfoIconIndex;
            }

            return 0;
        }

        public bool GetUserChangedValue()
        {
           // The flag starts false in the parameter's constructor, so this stays false unless the
           // dialog sets it.
           return  _parameter != null && _parameter.ResultUserChangedValue;
        }


        #endregion
    }
}
