/*
 * Implements ITOTR64Device over the Module.TOTR64Device_ functions instead of the TOTR64Device3_
 * ones. Each method passes its arguments plus DeviceHandle through and returns the native result
 * as is, with the same fixed codes as LegacyRouterDevice.
 */
namespace RouterConfigs
{
	using System;

	using Welvetro.RtrAgent;

	internal sealed class TotR64RouterDevice : ITOTR64Device
	{
		public IntPtr DeviceHandle;

		public TotR64RouterDevice()
		{
		}

		/// <summary>
		/// Writes the handle into DeviceHandle through ref; the other calls reuse that value, so
		/// call this before them.
		/// </summary>
		public int Init(bool traceOn)
		{
			return Module.TOTR64Device_Init(ref DeviceHandle, traceOn);
		}

		public int ERROR_SUCCESS()
		{
			return 0;
		}

		public int ERROR_FILE_NOT_FOUND()
		{
			return 2;
		}

		public int ERROR_INVALID_INDEX()
		{
			return 1413;
		}

		public int FindRouterEx(string gatewayIP, int duration)
		{
			return Module.TOTR64Device_FindRouterEx(gatewayIP, duration, DeviceHandle);
		}

		public int FindRouterExEx(string gatewayIP, string adapterIP, int duration)
		{
			return Module.TOTR64Device_FindRouterExEx(gatewayIP, adapterIP, duration, DeviceHandle);
		}

		public int GetSSDPData(int iRtrNo, int iType, ref IntPtr lpBuf, ref int iSize)
		{
			return Module.TOTR64Device_GetSSDPData(iRtrNo, iType, ref lpBuf, ref iSize, DeviceHandle);
		}

		public int GetServiceList(int iRtrNo, ref IntPtr pServiceList, ref int dwServiceListLen, ref IntPtr pPort, ref int dwlenIPwPort)
		{
			return Module.TOTR64Device_GetServiceList(iRtrNo, ref pServiceList, ref dwServiceListLen, ref pPort, ref dwlenIPwPort, DeviceHandle);
		}

		public int Cleanup()
		{
			return Module.TOTR64Device_Cleanup(DeviceHandle);
		}

		public int Break()
		{
			return Module.TOTR64Device_Break(DeviceHandle);
		}
	}
}
