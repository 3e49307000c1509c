/*
 * Validates HomePlug scan start parameters and runs the scan on a worker thread. On start,
 * HomePlugScanContext checks for a bridge adapter, a HomePlug adapter and an initialized callback,
 * then stores the adapters. It also caches ARP details from the bridge adapter: its first IPv4
 * address, its first subnet and its default gateway's MAC. HomePlugThreadScanner repeats the
 * adapter checks, stores the adapters with the disconnect-status flag and calls
 * ScanForHomePlugDevices. It runs HandleFinalCleanup on every exit path.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MInfraIS2;
using MInfraIS2Agents.Scan;
using MInfraIS2Agents.ARPLib;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
namespace HomePlugScanAgent
{
    /// <summary>
    /// Adds HomePlug device and result notifications to the base scanner signals; StartScan casts
    /// the start parameters' signals object to this type.
    /// </summary>
    internal interface IHomePlugScanSignals : MInfraIS2Agents.Scan.IThreadScannerSignals
    {
        void OnHomePlugDeviceFound(HomePlugDevice d);

        void OnHomePlugResultReceived(HomePlugResult r);
    }
    

    internal sealed partial class HomePlugThreadScanner : ThreadScannerBase
    {
        protected override int StartScan(ThreadScannerStartParams startParams)
        {
            SystemErrorCodes code = SystemErrorCodes.ERROR_SUCCESS;

            try
            {
                HomePlugStartParams startparams = startParams as HomePlugStartParams;
                // Because of the as cast, a signals object that does not implement
                // IHomePlugScanSignals leaves ScannerSignals null instead of throwing.
                this.ScannerSignals = startparams.ScannerSignals as IHomePlugScanSignals;

                // A missing adapter returns ERROR_INVALID_PARAMETER before any scanning, and the
                // finally block still runs HandleFinalCleanup on these early returns.
                if(null == startparams.cmoBridge)
                {
                    WriteLineAndFlush("Bridge adapter is null, no configuration information");
                    code = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                    return (int)code;
                }

                m_CMIOB_BridgeAdapter = startparams.cmoBridge;

                if(null == startparams.cmiobHomeAdapter)
                {
                    WriteLineAndFlush("Home Plug adapter is null, no configuration information");
                    code = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                    return (int)code;
                }

                m_CMIOB_HomePlugAdapter = startparams.cmiobHomeAdapter;

                m_IgnoreDisconnectedStatus = startparams.ignoreDisconnectStatus;


                code = ScanForHomePlugDevices();

                // When IsSuccessCode accepts the scan result, the code is replaced by
                // GetLastErrorCode, so the final value comes from that call.
                if (IsSuccessCode(ref code, ResourceLookup.GetString(1374)))
                    code = GetLastErrorCode();

            }
            catch (ArgumentException ae)
            {
                WriteLineAndFlush("Invalid argument as start parameters " + ae.ToString());
                code = SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            catch (Exception e)
            {
                HandleExceptionMessage(e, "Exception in scanning");
                // Any other exception returns the current Win32 last error rather than a fixed
                // code.
                code = Win32Error.GetLastError();
            }
            finally
            {
                HandleFinalCleanup();
            }

            return (int)code;
        }
    }

    internal sealed partial class HomePlugScanContext : ScanContextBase<HomePlugThreadScanner, HomePlugStartParams, IAgentHomePlugCallback>, IHomePlugScanSignals
    {

        /// <summary>
        /// Resume only checks that both adapters are present; it neither stores them nor refreshes
        /// the ARP values that OnStart caches.
        /// </summary>
        protected override AgentReturn OnResume(HomePlugStartParams startParams)
        {
            if(null == startParams.cmoBridge)
            {
                WriteLine("Bridge adapter is null, no configuration information");
                return AgentReturn.ERR_INVALID_PARAM;
            }

            if(null == startParams.cmiobHomeAdapter)
            {
                WriteLine("Home Plug adapter is null, no configuration information");
                return AgentReturn.ERR_INVALID_PARAM;
            }

            return AgentReturn.OK;
        }


        protected override AgentReturn OnStart(HomePlugStartParams startParams)
        {
            if(null == startParams.cmoBridge)
            {
                WriteLine("Bridge adapter is null, no configuration information");
                return AgentReturn.ERR_INVALID_PARAM;
            }

            if(null == startParams.cmiobHomeAdapter)
            {
                WriteLine("Home Plug adapter is null, no configuration information");
                return AgentReturn.ERR_INVALID_PARAM;
            }

            // The callback must exist and report IsInited before any state is stored; otherwise
            // ERR_NO_CALLBACK_INIT is returned and the adapter fields stay unchanged.
            if (null == m_Callback)
                return AgentReturn.ERR_NO_CALLBACK_INIT;

            else if (!m_Callback.IsInited())
                return AgentReturn.ERR_NO_CALLBACK_INIT;


            m_CMIOB_BridgeAdapter = startParams.cmoBridge;
            m_CMIOB_HomePlugAdapter = startParams.cmiobHomeAdapter;


            /// Get first CMIOB ARP pointed adapter
            CMIOB_Adapter adapter = null;
            adapter = m_SearchObjects.FindCMIOB_Adapter(m_CMIOB_BridgeAdapter);
            // Only the first IPv4 address and subnet are cached; a missing adapter or empty arrays
            // leave the earlier cached values in place.
            if(null != adapter && null != adapter.IPAddressv4 && 0 < adapter.IPAddressv4.Length)
            {
                m_CachedARP_destinationIPAddress = adapter.IPAddressv4[0];
            }

            if(null != adapter && null != adapter.IPSubnetv4)
            {
                if(0 < adapter.IPSubnetv4.Length)
                    m_CachedARP_destinationIPSubnet = adapter.IPSubnetv4[0];
            }

            if(null != adapter && null != adapter.DefaultIPGatewayIPv4 && 0 < adapter.DefaultIPGatewayIPv4.Length)
            {
                IPAddress defaultGatewayIPAddress = null;
                if(IPAddress.TryParse(adapter.DefaultIPGatewayIPv4[0], out defaultGatewayIPAddress))
                {
                    // The MAC cache is cleared once the gateway string parses. It therefore stays
                    // null when the gateway is IPAddress.Any or the ARP reply gives a null MAC. An
                    // unparsable gateway keeps the previous MAC.
                    m_CachedARP_MAC_Address = null;
                    if(!defaultGatewayIPAddress.Equals(IPAddress.Any))
                    {
                        MACAddress mac = HelperSendArp.SendSingleArpRequest(defaultGatewayIPAddress);
                        if(!mac.IsNull())
                        {
                            m_CachedARP_MAC_Address = mac.ToString();
                        }
                    }
                }

            }

            // The cached destination adapter id is reset to null on every successful start.
            m_CachedARP_destinationAdapterId = null;

            return AgentReturn.OK;
        }


        protected override void OnGetAlive()
        {
            // Each alive check logs the callback's statistics; without a callback nothing is
            // written.
            if (null != m_Callback)
                WriteLine(m_Callback.GetStatistics());
        }
    }
}
