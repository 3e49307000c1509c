using System;
using System.Runtime.InteropServices;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Defines the TR64 device interface for router management and discovery operations.
    /// </summary>
    public interface ITOTR64Device
    {
        /// <summary>
        /// Initializes the TR64 device with optional tracing.
        /// </summary>
        /// <param name="traceOn">True to enable trace logging, false otherwise.</param>
        /// <returns>Error code indicating success or failure.</returns>
        int Init([MarshalAs(UnmanagedType.U1)] bool traceOn);

        /// <summary>
        /// Returns the success error code constant.
        /// </summary>
        /// <returns>Success error code value.</returns>
        int ERROR_SUCCESS();

        /// <summary>
        /// Returns the file not found error code constant.
        /// </summary>
        /// <returns>File not found error code value.</returns>
        int ERROR_FILE_NOT_FOUND();

        /// <summary>
        /// Returns the invalid index error code constant.
        /// </summary>
        /// <returns>Invalid index error code value.</returns>
        int ERROR_INVALID_INDEX();

        /// <summary>
        /// Finds a TR64 router at the specified gateway IP address.
        /// </summary>
        /// <param name="gatewayIP">The gateway IP address to scan.</param>
        /// <param name="duration">The scan duration in seconds.</param>
        /// <returns>Error code indicating success or failure.</returns>
        int FindRouterEx(string gatewayIP, int duration);

        /// <summary>
        /// Finds a TR64 router using specific network adapter.
        /// </summary>
        /// <param name="gatewayIP">The gateway IP address to scan.</param>
        /// <param name="adapterIP">The IP address of the network adapter to use.</param>
        /// <param name="duration">The scan duration in seconds.</param>
        /// <returns>Error code indicating success or failure.</returns>
        int FindRouterExEx(string gatewayIP, string adapterIP, int duration);

        /// <summary>
        /// Retrieves SSDP discovery data for a specific router.
        /// </summary>
        /// <param name="iRtrNo">Router index number.</param>
        /// <param name="iType">Type of SSDP data to retrieve.</param>
        /// <param name="lpBuf">Buffer pointer for received data.</param>
        /// <param name="iSize">Buffer size, updated with actual data size.</param>
        /// <returns>Error code indicating success or failure.</returns>
        int GetSSDPData(int iRtrNo, int iType, ref IntPtr lpBuf, ref int iSize);

        /// <summary>
        /// Retrieves the list of discovered TR64 services.
        /// </summary>
        /// <param name="iRtrNo">Router index number.</param>
        /// <param name="pServiceList">Pointer to receive service list.</param>
        /// <param name="dwServiceListLen">Length of service list.</param>
        /// <param name="pPort">Pointer to receive port information.</param>
        /// <param name="dwlenIPwPort">Length of IP with port data.</param>
        /// <returns>Error code indicating success or failure.</returns>
        int GetServiceList(int iRtrNo, ref IntPtr pServiceList, ref int dwServiceListLen, 
            ref IntPtr pPort, ref int dwlenIPwPort);

        /// <summary>
        /// Cleans up resources and shuts down the TR64 device.
        /// </summary>
        /// <returns>Error code indicating success or failure.</returns>
        int Cleanup();

        /// <summary>
        /// Breaks all active operations and stops processing.
        /// </summary>
        /// <returns>Error code indicating success or failure.</returns>
        int Break();
    }

    /// <summary>
    /// Defines router type identification values for TR64 devices.
    /// </summary>
    public enum MTOCFG_ROUTERTYP
    {
        /// <summary>
        /// Unknown router type.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// SP500_V router type.
        /// </summary>
        SP500_V = 1,

        /// <summary>
        /// SPW500_V router type.
        /// </summary>
        SPW500_V = 2,

        /// <summary>
        /// SPW501_V router type.
        /// </summary>
        SPW501_V = 3,

        /// <summary>
        /// SPW700_V router type.
        /// </summary>
        SPW700_V = 4,

        /// <summary>
        /// SPW701_V router type.
        /// </summary>
        SPW701_V = 5,

        /// <summary>
        /// SPW900_V router type.
        /// </summary>
        SPW900_V = 6,

        /// <summary>
        /// SPW901_V router type.
        /// </summary>
        SPW901_V = 7,

        /// <summary>
        /// TR64_500_V router type.
        /// </summary>
        TR64_500_V = 8,

        /// <summary>
        /// TR64_W500_V router type.
        /// </summary>
        TR64_W500_V = 9,

        /// <summary>
        /// TR64_W501_V router type.
        /// </summary>
        TR64_W501_V = 10,

        /// <summary>
        /// TR64_W700_V router type.
        /// </summary>
        TR64_W700_V = 11,

        /// <summary>
        /// TR64_W701_V router type.
        /// </summary>
        TR64_W701_V = 12,

        /// <summary>
        /// TR64_W900_V router type.
        /// </summary>
        TR64_W900_V = 13,

        /// <summary>
        /// TR64_W901_V router type.
        /// </summary>
        TR64_W901_V = 14,

        /// <summary>
        /// TR64_W502_VTA router type.
        /// </summary>
        TR64_W502_VTA = 15,

        /// <summary>
        /// TR64_W502_VTB router type.
        /// </summary>
        TR64_W502_VTB = 16,

        /// <summary>
        /// TR64_W502_VTC router type.
        /// </summary>
        TR64_W502_VTC = 17,

        /// <summary>
        /// TR64_W720_V router type.
        /// </summary>
        TR64_W720_V = 18,

        /// <summary>
        /// TR64_AVM_7170 router type.
        /// </summary>
        TR64_AVM_7170 = 19,

        /// <summary>
        /// TR64_W920_V router type.
        /// </summary>
        TR64_W920_V = 20,

        /// <summary>
        /// TR64_W721_V router type.
        /// </summary>
        TR64_W721_V = 21,

        /// <summary>
        /// TR64_W503_VTA router type.
        /// </summary>
        TR64_W503_VTA = 22,

        /// <summary>
        /// TR64_W303_VTA router type.
        /// </summary>
        TR64_W303_VTA = 23,

        /// <summary>
        /// TR64_W503_VTB router type.
        /// </summary>
        TR64_W503_VTB = 24,

        /// <summary>
        /// TR64_W303_VTB router type.
        /// </summary>
        TR64_W303_VTB = 25,

        /// <summary>
        /// TR64_W722_V router type.
        /// </summary>
        TR64_W722_V = 26,

        /// <summary>
        /// TR64_W503_VTC router type.
        /// </summary>
        TR64_W503_VTC = 27,

        /// <summary>
        /// TR64_W722_VTA router type.
        /// </summary>
        TR64_W722_VTA = 28,

        /// <summary>
        /// TR64_W722_VTB router type.
        /// </summary>
        TR64_W722_VTB = 29,

        /// <summary>
        /// TR64_W504_VTA router type.
        /// </summary>
        TR64_W504_VTA = 30,

        /// <summary>
        /// TR64_W504_VTB router type.
        /// </summary>
        TR64_W504_VTB = 31,

        /// <summary>
        /// TR64_W723_VTA router type.
        /// </summary>
        TR64_W723_VTA = 32,

        /// <summary>
        /// TR64_W723_VTB router type.
        /// </summary>
        TR64_W723_VTB = 33,

        /// <summary>
        /// TR64_W921_V router type.
        /// </summary>
        TR64_W921_V = 34,

        /// <summary>
        /// SPW502_VTA router type.
        /// </summary>
        SPW502_VTA = 100,

        /// <summary>
        /// SPW502_VTB router type.
        /// </summary>
        SPW502_VTB = 101,

        /// <summary>
        /// SPW502_VTC router type.
        /// </summary>
        SPW502_VTC = 102,

        /// <summary>
        /// SPW720_V router type - maximum for web UI.
        /// </summary>
        SPW720_V = 103,

        /// <summary>
        /// Maximum WebUI identifier.
        /// </summary>
        SP_WEBUI_MAX = 103,

        /// <summary>
        /// OCTRL statistics page identifier.
        /// </summary>
        OCTRL_STATPAGE = 1000,

        /// <summary>
        /// Maximum router type identifier.
        /// </summary>
        MAX = 1001
    }

}
